/*
 * Builds one CharaPanel for each entry of Config.Current.CharacterVoices, pairs it with the
 * same-index entry of Config.Default, stacks the panels down a group box and gives each its chip
 * image. LoadContent and UnloadContent pass the call on to every panel in order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
    public class VoicePage : UserControl
    {
        private IContainer components;
        private ColorDialog colorDialog1;
        private ToolTip toolTip1;
        private GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.colorDialog1 = new ColorDialog();
            this.toolTip1 = new ToolTip(this.components);
            this.groupBox1 = new GroupBox();
            this.SuspendLayout();
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(480, 18);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "キャラクター";
            // 
            // VoicePage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox1);
            this.ImeMode = ImeMode.Disable;
            this.Name = "VoicePage";
            this.Size = new Size(487, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Maps each character Name to the resource key of its chip image; a Name missing from this
        /// table makes the constructor throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> name2resource = new Dictionary<string, string>
        {
            { "アイラ", "tb_aika" },
            { "千佳", "tb_chika" },
            { "いずみ", "tb_izumi" },
            { "ジェニファー", "tb_lin" },
            { "純", "tb_jun" },
            { "佳苗", "tb_kanae" },
            { "ケイ", "tb_kei" },
            { "真貴", "tb_maki" },
            { "みおり", "tb_miori" },
            { "ナオ", "tb_nao" },
            { "なつめ", "tb_natsume" },
            { "桜花", "tb_ouka" },
            { "令美", "tb_reimi" },
            { "史鶴", "tb_shidsuru" },
            { "裕香", "tb_yuuka" },
        };

        public VoicePage()
        {
            InitializeComponent();
            // Returning here leaves charaPanels null, so LoadContent and UnloadContent need
            // Config.Current to have been set when the page was built.
            if (Config.Current == null) return;

            charaPanels = new CharaPanel[Config.Current.CharacterVoices.Length];
            // A copy of the group box size used as a running cursor: with the starting height of
            // 18 the first panel sits at y 13, and after a panel 67 high the next one sits at y
            // 80.
            Size groupBoxSize = groupBox1.Size;

            for (int i = 0; i < Config.Current.CharacterVoices.Length; ++i)
            {
                // Config.Default.CharacterVoices must have at least as many entries, in the same
                // order, because it is read with the same index.
                charaPanels[i] = new CharaPanel(Config.Current.CharacterVoices[i], Config.Default.CharacterVoices[i]);
                groupBox1.Controls.Add(charaPanels[i]);
                charaPanels[i].Location = new Point(1, groupBoxSize.Height - 5);

                string resName = name2resource[Config.Current.CharacterVoices[i].Name];
                // GetObject returns null for a key it lacks, which leaves the chip without an
                // image.
                Bitmap image = (Bitmap)Properties.Resources.ResourceManager.GetObject(resName);
                this.charaPanels[i].charaChip.Image = image;

                groupBoxSize.Height += charaPanels[i].Size.Height;
            }
        }

        private CharaPanel[] charaPanels;

        public void LoadContent()
        {
            foreach (var cp in charaPanels)
            {
                cp.LoadContent();
            }
        }

        // 画面内のコントロールから設定を保存する
        public void UnloadContent()
        {
            foreach (var cp in charaPanels)
            {
                cp.UnloadContent();
            }
        }
    }
}
