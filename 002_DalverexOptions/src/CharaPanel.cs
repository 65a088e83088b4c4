/*
 * Shows and edits one character's voice settings: a volume slider in five-percent steps, an on/off
 * checkbox and a test-play button, all bound to a VolumeInfomation passed in by the owner.
 * LoadContent copies the stored values into the controls, and UnloadContent copies them back.
 * Between those calls, moving the slider or toggling the checkbox writes straight into the same
 * object and calls Config.Volatile.OnVoiceInfoChanged. The bOnLoad flag silences those handlers
 * while LoadContent sets the controls itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
    public class CharaPanel : UserControl
    {
        private IContainer components;
        private ColorDialog colorDialog1;
        private ToolTip toolTip1;
        public Label charaChip;
        private Label label1;
        private Label label5;
        public CheckBox cbxVoiceNoMute;
        public TrackBar trbVolume;
        public Button colorBox;
        public Label lblPercent;
        public GroupBox CharaGroup;
        private Button btnTest;

        private string charName;
        private VolumeInfomation volumeInfo;
        private VolumeInfomation defaultInfo;
        /// <summary>
        /// True while LoadContent or UnloadContent runs; the change handlers return early when it
        /// is set, so filling the controls neither writes into volumeInfo nor raises
        /// OnVoiceInfoChanged.
        /// </summary>
        private bool bOnLoad;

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
            this.CharaGroup = new GroupBox();
            this.btnTest = new Button();
            this.colorBox = new Button();
            this.charaChip = new Label();
            this.lblPercent = new Label();
            this.label1 = new Label();
            this.label5 = new Label();
            this.cbxVoiceNoMute = new CheckBox();
            this.trbVolume = new TrackBar();
            this.CharaGroup.SuspendLayout();
            ((ISupportInitialize)(this.trbVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            // 
            // CharaGroup
            // 
            this.CharaGroup.BackColor = Color.Transparent;
            this.CharaGroup.Controls.Add(this.btnTest);
            this.CharaGroup.Controls.Add(this.colorBox);
            this.CharaGroup.Controls.Add(this.charaChip);
            this.CharaGroup.Controls.Add(this.lblPercent);
            this.CharaGroup.Controls.Add(this.label1);
            this.CharaGroup.Controls.Add(this.label5);
            this.CharaGroup.Controls.Add(this.cbxVoiceNoMute);
            this.CharaGroup.Controls.Add(this.trbVolume);
            this.CharaGroup.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.CharaGroup.Location = new Point(4, 4);
            this.CharaGroup.Name = "CharaGroup";
            this.CharaGroup.Size = new Size(474, 60);
            this.CharaGroup.TabIndex = 2;
            this.CharaGroup.TabStop = false;
            this.CharaGroup.Text = "すみれ(&S)";
            // 
            // btnTest
            // 
            this.btnTest.AutoSize = true;
            this.btnTest.Location = new Point(335, 31);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new Size(82, 23);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "テスト再生(&T)";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new EventHandler(this.btnTest_Click);
            // 
            // colorBox
            // 
            this.colorBox.BackColor = Color.LightCoral;
            this.colorBox.Location = new Point(426, 35);
            this.colorBox.Name = "colorBox";
            this.colorBox.Size = new Size(40, 18);
            this.colorBox.TabIndex = 7;
            this.colorBox.UseVisualStyleBackColor = false;
            this.colorBox.Visible = false;
            // 
            // charaChip
            // 
            this.charaChip.Location = new Point(12, 15);
            this.charaChip.Name = "charaChip";
            this.charaChip.Size = new Size(40, 40);
            this.charaChip.TabIndex = 6;
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new Point(300, 27);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new Size(29, 12);
            this.lblPercent.TabIndex = 5;
            this.lblPercent.Text = "100%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(413, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "文字色(&F)";
            this.label1.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(60, 17);
            this.label5.Name = "label5";
            this.label5.Size = new Size(50, 24);
            this.label5.TabIndex = 0;
            this.label5.Text = "音声\nボリューム";
            // 
            // cbxVoiceNoMute
            // 
            this.cbxVoiceNoMute.AutoSize = true;
            this.cbxVoiceNoMute.Location = new Point(335, 13);
            this.cbxVoiceNoMute.Name = "cbxVoiceNoMute";
            this.cbxVoiceNoMute.Size = new Size(82, 16);
            this.cbxVoiceNoMute.TabIndex = 2;
            this.cbxVoiceNoMute.Text = "再生する(&S)";
            this.cbxVoiceNoMute.UseVisualStyleBackColor = true;
            this.cbxVoiceNoMute.CheckedChanged += new EventHandler(this.cbxVoiceNoMute_CheckedChanged);
            // 
            // trbVolume
            // 
            this.trbVolume.Location = new Point(122, 11);
            this.trbVolume.Maximum = 20;
            this.trbVolume.Name = "trbVolume";
            this.trbVolume.Size = new Size(185, 45);
            this.trbVolume.SmallChange = 5;
            this.trbVolume.TabIndex = 1;
            this.trbVolume.Value = 16;
            this.trbVolume.ValueChanged += new EventHandler(this.trbVolume_ValueChanged);
            // 
            // CharaPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.CharaGroup);
            this.ImeMode = ImeMode.Disable;
            this.Name = "CharaPanel";
            this.Size = new Size(481, 67);
            this.CharaGroup.ResumeLayout(false);
            this.CharaGroup.PerformLayout();
            ((ISupportInitialize)(this.trbVolume)).EndInit();
            this.ResumeLayout(false);
        }

        public CharaPanel(VolumeInfomation _volumeInfo, VolumeInfomation _defaultInfo)
        {
            volumeInfo = _volumeInfo;
            defaultInfo = _defaultInfo;
            // charName is read before InitializeComponent, and InitializeTexts has to come after
            // both, since it needs the name and the created controls.
            charName = volumeInfo.Name;
            InitializeComponent();
            InitializeTexts();
        }
        void InitializeTexts()
        {
            this.toolTip1.SetToolTip(this.colorBox, string.Format(Properties.Resources.ToolTip_ChangeCharTextColor, charName));
            this.toolTip1.SetToolTip(this.label5, string.Format(Properties.Resources.ToolTip_ChangeCharVolume, charName));
            this.toolTip1.SetToolTip(this.trbVolume, string.Format(Properties.Resources.ToolTip_ChangeCharVolume, charName));
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute, string.Format(Properties.Resources.ToolTip_MuteCharVolume, charName));

            // Replaces the designer's placeholder caption with the character's name.
            CharaGroup.Text = charName;
        }

        public void LoadContent()
        {
            bOnLoad = true;
            colorBox.BackColor = volumeInfo.Color;
            // The slider runs from 0 to 20 at 5 percent per step, and integer division rounds
            // down, so a stored 83 becomes 16 and shows as 80%; a stored value above 104 exceeds
            // 20, which TrackBar rejects with ArgumentOutOfRangeException.
            trbVolume.Value = volumeInfo.Volume / 5;
            lblPercent.Text = string.Format("{0}%", trbVolume.Value * 5);
            cbxVoiceNoMute.Checked = !volumeInfo.Muted;

            trbVolume_ValueChanged(this, EventArgs.Empty);
            bOnLoad = false;
        }

        public void UnloadContent()
        {
            bOnLoad = true;
            volumeInfo.Color = colorBox.BackColor;
            volumeInfo.Volume = trbVolume.Value * 5;
            volumeInfo.Muted = !cbxVoiceNoMute.Checked;
            bOnLoad = false;
        }

        private void colorBox_Click(object sender, EventArgs e)
        {
            Button control = sender as Button;
            colorDialog1.CustomColors = new int[] { 
                ToBGRA(control.BackColor),
                ToBGRA(Color.White), ToBGRA(Color.White), ToBGRA(Color.White),
                ToBGRA(defaultInfo.Color)
            };
            colorDialog1.Color = control.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                control.BackColor = colorDialog1.Color;
            }
        }

        private static int ToBGRA(Color col)
        {
            return (col.B << 16) | (col.G << 8) | col.R;
        }

        /// <summary>
        /// Shows the new percentage and stores it at once; for example, position 13 gives 65.
        /// </summary>
        private void trbVolume_ValueChanged(object sender, EventArgs e)
        {
            if (bOnLoad) return;
            lblPercent.Text = string.Format("{0}%", trbVolume.Value * 5);
            this.volumeInfo.Volume = trbVolume.Value * 5;
            Config.Volatile.OnVoiceInfoChanged();
        }

        private void cbxVoiceNoMute_CheckedChanged(object sender, EventArgs e)
        {
            if (bOnLoad) return;
            volumeInfo.Muted = !cbxVoiceNoMute.Checked;
            Config.Volatile.OnVoiceInfoChanged();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Sets only the character's name on Config.Volatile.TestPlay; no sound is played in
            // this class.
            Config.Volatile.TestPlay = charName;
        }
    }
}
