/*
 * Edits per-character voice settings for five entries of Config.Current.CharacterVoices: a text
 * color, a volume and a mute flag for each. LoadContent copies the stored values into the
 * controls, and UnloadContent writes the controls back into the same objects, so LoadContent must
 * run before the page is shown. Row n of controls (colorBox n, trbVolume n, cbxVoiceNoMute n) maps
 * to CharacterVoices[n-1]. Volume is shown as trackbar steps of 5 percent, and one shared click
 * handler edits any row's color through a single ColorDialog.
 */
namespace Dalverex.Options
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class VoicePage : UserControl
    {
        private System.Windows.Forms.Button colorBox1;
        private System.Windows.Forms.Button colorBox2;
        private System.Windows.Forms.Button colorBox3;
        private System.Windows.Forms.Button colorBox4;
        private System.Windows.Forms.Button colorBox5;
        private ColorDialog colorDialog1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Checked means the voice plays; the stored Muted flag is the inverse of this box.
        /// </summary>
        public CheckBox cbxVoiceNoMute1;
        public CheckBox cbxVoiceNoMute2;
        public CheckBox cbxVoiceNoMute3;
        public CheckBox cbxVoiceNoMute4;
        public CheckBox cbxVoiceNoMute5;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        public Label label16;
        public Label label17;
        public Label label18;
        public Label label19;
        private Label label1;
        public Label label20;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label7;
        private Label label8;
        private Label label10;
        private Label label11;
        private Label label13;
        private Label label14;
        private Label lblPercent1;
        private Label lblPercent2;
        private Label lblPercent3;
        private Label lblPercent4;
        private Label lblPercent5;
        /// <summary>
        /// Each trackbar runs from 0 to 20, and each step is 5 percent, so 20 means 100%.
        /// </summary>
        public TrackBar trbVolume1;
        public TrackBar trbVolume2;
        public TrackBar trbVolume3;
        public TrackBar trbVolume4;
        public TrackBar trbVolume5;
        private ToolTip toolTip1;

        public VoicePage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shared by all five color buttons; sender tells which row is being edited.
        /// </summary>
        private void colorBox_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // ColorDialog custom colors take 0x00BBGGRR ints. Slots 0–4 hold the rows' current
            // colors, slots 5–7 hold white, and slots 8–12 hold the Config.Default voices' colors.
            // This lets the user pick any row's or default color from the palette.
            this.colorDialog1.CustomColors = new int[] { ToBGRA(this.colorBox1.BackColor), ToBGRA(this.colorBox2.BackColor), ToBGRA(this.colorBox3.BackColor), ToBGRA(this.colorBox4.BackColor), ToBGRA(this.colorBox5.BackColor), ToBGRA(Color.White), ToBGRA(Color.White), ToBGRA(Color.White), ToBGRA(Config.Default.CharacterVoices[0].Color), ToBGRA(Config.Default.CharacterVoices[1].Color), ToBGRA(Config.Default.CharacterVoices[2].Color), ToBGRA(Config.Default.CharacterVoices[3].Color), ToBGRA(Config.Default.CharacterVoices[4].Color) };
            this.colorDialog1.Color = button.BackColor;
            // On Cancel the button keeps its old color, so nothing reaches the config until
            // UnloadContent.
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                button.BackColor = this.colorDialog1.Color;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.colorBox1 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.lblPercent1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxVoiceNoMute1 = new System.Windows.Forms.CheckBox();
            this.trbVolume1 = new System.Windows.Forms.TrackBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.colorBox2 = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.lblPercent2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxVoiceNoMute2 = new System.Windows.Forms.CheckBox();
            this.trbVolume2 = new System.Windows.Forms.TrackBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.colorBox3 = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.lblPercent3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbxVoiceNoMute3 = new System.Windows.Forms.CheckBox();
            this.trbVolume3 = new System.Windows.Forms.TrackBar();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.colorBox4 = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.lblPercent4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbxVoiceNoMute4 = new System.Windows.Forms.CheckBox();
            this.trbVolume4 = new System.Windows.Forms.TrackBar();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.colorBox5 = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.lblPercent5 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cbxVoiceNoMute5 = new System.Windows.Forms.CheckBox();
            this.trbVolume5 = new System.Windows.Forms.TrackBar();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.trbVolume1.BeginInit();
            this.groupBox3.SuspendLayout();
            this.trbVolume2.BeginInit();
            this.groupBox4.SuspendLayout();
            this.trbVolume3.BeginInit();
            this.groupBox5.SuspendLayout();
            this.trbVolume4.BeginInit();
            this.groupBox6.SuspendLayout();
            this.trbVolume5.BeginInit();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.Controls.Add(this.colorBox1);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.lblPercent1);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cbxVoiceNoMute1);
            this.groupBox2.Controls.Add(this.trbVolume1);
            this.groupBox2.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox2.Location = new Point(6, 0x12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x1da, 60);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "すみれ(&S)";
            this.colorBox1.BackColor = Color.Chocolate;
            this.colorBox1.Location = new Point(0x1aa, 0x23);
            this.colorBox1.Name = "colorBox1";
            this.colorBox1.Size = new Size(40, 0x12);
            this.colorBox1.TabIndex = 7;
            this.toolTip1.SetToolTip(this.colorBox1, "すみれの台詞の文字色を変更します");
            this.colorBox1.UseVisualStyleBackColor = false;
            this.colorBox1.Click += new EventHandler(this.colorBox_Click);
            this.label16.Image = Dalverex.Options.Properties.Resources.tb_1_sumire;
            this.label16.Location = new Point(12, 15);
            this.label16.Name = "label16";
            this.label16.Size = new Size(40, 40);
            this.label16.TabIndex = 6;
            this.lblPercent1.AutoSize = true;
            this.lblPercent1.Location = new Point(300, 0x1b);
            this.lblPercent1.Name = "lblPercent1";
            this.lblPercent1.Size = new Size(0x1d, 12);
            this.lblPercent1.TabIndex = 5;
            this.lblPercent1.Text = "100%";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x19d, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x38, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "文字色(&F)";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(60, 0x11);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x40, 0x18);
            this.label5.TabIndex = 0;
            this.label5.Text = "音声\nボリューム(&1)";
            this.toolTip1.SetToolTip(this.label5, "すみれの音声ボリュームを変更します。\nすみれの声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.cbxVoiceNoMute1.AutoSize = true;
            this.cbxVoiceNoMute1.Location = new Point(0x14d, 0x17);
            this.cbxVoiceNoMute1.Name = "cbxVoiceNoMute1";
            this.cbxVoiceNoMute1.Size = new Size(0x52, 0x10);
            this.cbxVoiceNoMute1.TabIndex = 2;
            this.cbxVoiceNoMute1.Text = "再生する(&S)";
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute1, "チェックを外すとすみれの音声を再生しなくなります");
            this.cbxVoiceNoMute1.UseVisualStyleBackColor = true;
            this.trbVolume1.Location = new Point(0x7a, 11);
            this.trbVolume1.Maximum = 20;
            this.trbVolume1.Name = "trbVolume1";
            this.trbVolume1.Size = new Size(0xb9, 0x2d);
            this.trbVolume1.SmallChange = 5;
            this.trbVolume1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.trbVolume1, "すみれの音声ボリュームを変更します。\nすみれの声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.trbVolume1.Value = 0x10;
            this.trbVolume1.ValueChanged += new EventHandler(this.trbVolume1_ValueChanged);
            this.groupBox3.Controls.Add(this.colorBox2);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.lblPercent2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.cbxVoiceNoMute2);
            this.groupBox3.Controls.Add(this.trbVolume2);
            this.groupBox3.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox3.Location = new Point(6, 0x54);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x1da, 60);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "マリア(&M)";
            this.colorBox2.BackColor = Color.Chocolate;
            this.colorBox2.Location = new Point(0x1aa, 0x23);
            this.colorBox2.Name = "colorBox2";
            this.colorBox2.Size = new Size(40, 0x12);
            this.colorBox2.TabIndex = 8;
            this.toolTip1.SetToolTip(this.colorBox2, "マリアの台詞の文字色を変更します");
            this.colorBox2.UseVisualStyleBackColor = false;
            this.colorBox2.Click += new EventHandler(this.colorBox_Click);
            this.label17.Image = Dalverex.Options.Properties.Resources.tb_2_maria;
            this.label17.Location = new Point(12, 15);
            this.label17.Name = "label17";
            this.label17.Size = new Size(40, 40);
            this.label17.TabIndex = 7;
            this.lblPercent2.AutoSize = true;
            this.lblPercent2.Location = new Point(300, 0x1b);
            this.lblPercent2.Name = "lblPercent2";
            this.lblPercent2.Size = new Size(0x1d, 12);
            this.lblPercent2.TabIndex = 6;
            this.lblPercent2.Text = "100%";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x19d, 0x10);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x38, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "文字色(&F)";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(60, 14);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x40, 0x18);
            this.label4.TabIndex = 0;
            this.label4.Text = "音声\nボリューム(&2)";
            this.toolTip1.SetToolTip(this.label4, "マリアの音声ボリュームを変更します。\nマリアの声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.cbxVoiceNoMute2.AutoSize = true;
            this.cbxVoiceNoMute2.Location = new Point(0x14d, 0x17);
            this.cbxVoiceNoMute2.Name = "cbxVoiceNoMute2";
            this.cbxVoiceNoMute2.Size = new Size(0x52, 0x10);
            this.cbxVoiceNoMute2.TabIndex = 2;
            this.cbxVoiceNoMute2.Text = "再生する(&S)";
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute2, "チェックを外すとマリアの音声を再生しなくなります");
            this.cbxVoiceNoMute2.UseVisualStyleBackColor = true;
            this.trbVolume2.Location = new Point(0x7a, 11);
            this.trbVolume2.Maximum = 20;
            this.trbVolume2.Name = "trbVolume2";
            this.trbVolume2.Size = new Size(0xb9, 0x2d);
            this.trbVolume2.SmallChange = 5;
            this.trbVolume2.TabIndex = 1;
            this.toolTip1.SetToolTip(this.trbVolume2, "マリアの音声ボリュームを変更します。\nマリアの声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.trbVolume2.Value = 0x10;
            this.trbVolume2.ValueChanged += new EventHandler(this.trbVolume2_ValueChanged);
            this.groupBox4.Controls.Add(this.colorBox3);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.lblPercent3);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.cbxVoiceNoMute3);
            this.groupBox4.Controls.Add(this.trbVolume3);
            this.groupBox4.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox4.Location = new Point(6, 150);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(0x1da, 60);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "香奈(&K)";
            this.colorBox3.BackColor = Color.Chocolate;
            this.colorBox3.Location = new Point(0x1aa, 0x24);
            this.colorBox3.Name = "colorBox3";
            this.colorBox3.Size = new Size(40, 0x12);
            this.colorBox3.TabIndex = 9;
            this.toolTip1.SetToolTip(this.colorBox3, "香奈の台詞の文字色を変更します");
            this.colorBox3.UseVisualStyleBackColor = false;
            this.colorBox3.Click += new EventHandler(this.colorBox_Click);
            this.label18.Image = Dalverex.Options.Properties.Resources.tb_3_kana;
            this.label18.Location = new Point(12, 15);
            this.label18.Name = "label18";
            this.label18.Size = new Size(40, 40);
            this.label18.TabIndex = 8;
            this.lblPercent3.AutoSize = true;
            this.lblPercent3.Location = new Point(300, 0x1a);
            this.lblPercent3.Name = "lblPercent3";
            this.lblPercent3.Size = new Size(0x1d, 12);
            this.lblPercent3.TabIndex = 6;
            this.lblPercent3.Text = "100%";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x19d, 20);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x38, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "文字色(&F)";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(60, 0x10);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x40, 0x18);
            this.label8.TabIndex = 0;
            this.label8.Text = "音声\nボリューム(&3)";
            this.toolTip1.SetToolTip(this.label8, "香奈の音声ボリュームを変更します。\n香奈の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.cbxVoiceNoMute3.AutoSize = true;
            this.cbxVoiceNoMute3.Location = new Point(0x14d, 0x17);
            this.cbxVoiceNoMute3.Name = "cbxVoiceNoMute3";
            this.cbxVoiceNoMute3.Size = new Size(0x52, 0x10);
            this.cbxVoiceNoMute3.TabIndex = 2;
            this.cbxVoiceNoMute3.Text = "再生する(&S)";
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute3, "チェックを外すと香奈の音声を再生しなくなります");
            this.cbxVoiceNoMute3.UseVisualStyleBackColor = true;
            this.trbVolume3.Location = new Point(0x7a, 10);
            this.trbVolume3.Maximum = 20;
            this.trbVolume3.Name = "trbVolume3";
            this.trbVolume3.Size = new Size(0xb9, 0x2d);
            this.trbVolume3.SmallChange = 5;
            this.trbVolume3.TabIndex = 1;
            this.toolTip1.SetToolTip(this.trbVolume3, "香奈の音声ボリュームを変更します。\n香奈の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.trbVolume3.Value = 0x10;
            this.trbVolume3.ValueChanged += new EventHandler(this.trbVolume3_ValueChanged);
            this.groupBox5.Controls.Add(this.colorBox4);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.lblPercent4);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.cbxVoiceNoMute4);
            this.groupBox5.Controls.Add(this.trbVolume4);
            this.groupBox5.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox5.Location = new Point(6, 0xd8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(0x1da, 60);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "唯(&Y)";
            this.colorBox4.BackColor = Color.Chocolate;
            this.colorBox4.Location = new Point(0x1aa, 0x20);
            this.colorBox4.Name = "colorBox4";
            this.colorBox4.Size = new Size(40, 0x12);
            this.colorBox4.TabIndex = 10;
            this.toolTip1.SetToolTip(this.colorBox4, "唯の台詞の文字色を変更します");
            this.colorBox4.UseVisualStyleBackColor = false;
            this.colorBox4.Click += new EventHandler(this.colorBox_Click);
            this.label19.Image = Dalverex.Options.Properties.Resources.tb_4_yui;
            this.label19.Location = new Point(12, 0x11);
            this.label19.Name = "label19";
            this.label19.Size = new Size(40, 40);
            this.label19.TabIndex = 9;
            this.lblPercent4.AutoSize = true;
            this.lblPercent4.Location = new Point(300, 0x1b);
            this.lblPercent4.Name = "lblPercent4";
            this.lblPercent4.Size = new Size(0x1d, 12);
            this.lblPercent4.TabIndex = 7;
            this.lblPercent4.Text = "100%";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(0x19d, 0x10);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x38, 12);
            this.label10.TabIndex = 3;
            this.label10.Text = "文字色(&F)";
            this.label11.AutoSize = true;
            this.label11.Location = new Point(60, 0x11);
            this.label11.Name = "label11";
            this.label11.Size = new Size(0x40, 0x18);
            this.label11.TabIndex = 0;
            this.label11.Text = "音声\nボリューム(&4)";
            this.toolTip1.SetToolTip(this.label11, "唯の音声ボリュームを変更します。\n唯の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.cbxVoiceNoMute4.AutoSize = true;
            this.cbxVoiceNoMute4.Location = new Point(0x14d, 0x17);
            this.cbxVoiceNoMute4.Name = "cbxVoiceNoMute4";
            this.cbxVoiceNoMute4.Size = new Size(0x52, 0x10);
            this.cbxVoiceNoMute4.TabIndex = 2;
            this.cbxVoiceNoMute4.Text = "再生する(&S)";
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute4, "チェックを外すと唯の音声を再生しなくなります");
            this.cbxVoiceNoMute4.UseVisualStyleBackColor = true;
            this.trbVolume4.Location = new Point(0x7a, 11);
            this.trbVolume4.Maximum = 20;
            this.trbVolume4.Name = "trbVolume4";
            this.trbVolume4.Size = new Size(0xb9, 0x2d);
            this.trbVolume4.SmallChange = 5;
            this.trbVolume4.TabIndex = 1;
            this.toolTip1.SetToolTip(this.trbVolume4, "唯の音声ボリュームを変更します。\n唯の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.trbVolume4.Value = 0x10;
            this.trbVolume4.ValueChanged += new EventHandler(this.trbVolume4_ValueChanged);
            this.groupBox6.Controls.Add(this.colorBox5);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.lblPercent5);
            this.groupBox6.Controls.Add(this.label13);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.cbxVoiceNoMute5);
            this.groupBox6.Controls.Add(this.trbVolume5);
            this.groupBox6.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox6.Location = new Point(6, 0x11a);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(0x1da, 60);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "涼子(&R)";
            this.colorBox5.BackColor = Color.Chocolate;
            this.colorBox5.Location = new Point(0x1aa, 0x1f);
            this.colorBox5.Name = "colorBox5";
            this.colorBox5.Size = new Size(40, 0x12);
            this.colorBox5.TabIndex = 11;
            this.toolTip1.SetToolTip(this.colorBox5, "涼子の台詞の文字色を変更します");
            this.colorBox5.UseVisualStyleBackColor = false;
            this.colorBox5.Click += new EventHandler(this.colorBox_Click);
            this.label20.Image = Dalverex.Options.Properties.Resources.tb_5_ryouko;
            this.label20.Location = new Point(12, 0x10);
            this.label20.Name = "label20";
            this.label20.Size = new Size(40, 40);
            this.label20.TabIndex = 10;
            this.lblPercent5.AutoSize = true;
            this.lblPercent5.Location = new Point(300, 0x1b);
            this.lblPercent5.Name = "lblPercent5";
            this.lblPercent5.Size = new Size(0x1d, 12);
            this.lblPercent5.TabIndex = 8;
            this.lblPercent5.Text = "100%";
            this.label13.AutoSize = true;
            this.label13.Location = new Point(0x19d, 0x10);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x38, 12);
            this.label13.TabIndex = 3;
            this.label13.Text = "文字色(&F)";
            this.label14.AutoSize = true;
            this.label14.Location = new Point(60, 0x11);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x40, 0x18);
            this.label14.TabIndex = 0;
            this.label14.Text = "音声\nボリューム(&5)";
            this.toolTip1.SetToolTip(this.label14, "涼子の音声ボリュームを変更します。\n涼子の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.cbxVoiceNoMute5.AutoSize = true;
            this.cbxVoiceNoMute5.Location = new Point(0x14d, 0x17);
            this.cbxVoiceNoMute5.Name = "cbxVoiceNoMute5";
            this.cbxVoiceNoMute5.Size = new Size(0x52, 0x10);
            this.cbxVoiceNoMute5.TabIndex = 2;
            this.cbxVoiceNoMute5.Text = "再生する(&S)";
            this.toolTip1.SetToolTip(this.cbxVoiceNoMute5, "チェックを外すと涼子の音声を再生しなくなります");
            this.cbxVoiceNoMute5.UseVisualStyleBackColor = true;
            this.trbVolume5.Location = new Point(0x7a, 11);
            this.trbVolume5.Maximum = 20;
            this.trbVolume5.Name = "trbVolume5";
            this.trbVolume5.Size = new Size(0xb9, 0x2d);
            this.trbVolume5.SmallChange = 5;
            this.trbVolume5.TabIndex = 1;
            this.toolTip1.SetToolTip(this.trbVolume5, "涼子の音声ボリュームを変更します。\n涼子の声だけ大きすぎる／小さすぎる場合のみご使用ください");
            this.trbVolume5.Value = 0x10;
            this.trbVolume5.ValueChanged += new EventHandler(this.trbVolume5_ValueChanged);
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Font = new Font("MS UI Gothic", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x80);
            this.groupBox1.Location = new Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1e4, 0x15c);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "キャラクター";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.Controls.Add(this.groupBox1);
            base.ImeMode = ImeMode.Disable;
            base.Name = "VoicePage";
            base.Size = new Size(0x1eb, 0x163);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.trbVolume1.EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.trbVolume2.EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.trbVolume3.EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.trbVolume4.EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.trbVolume5.EndInit();
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Must run before UnloadContent, or the config would be overwritten with the designer's
        /// placeholder values.
        /// </summary>
        public void LoadContent()
        {
            this.colorBox1.BackColor = Config.Current.CharacterVoices[0].Color;
            this.colorBox2.BackColor = Config.Current.CharacterVoices[1].Color;
            this.colorBox3.BackColor = Config.Current.CharacterVoices[2].Color;
            this.colorBox4.BackColor = Config.Current.CharacterVoices[3].Color;
            this.colorBox5.BackColor = Config.Current.CharacterVoices[4].Color;
            // Integer division turns a stored percentage into a trackbar step: Volume 83 becomes
            // step 16, which later saves back as 80. A stored value above 100 or below 0 gives a
            // step outside 0..20, which the TrackBar.Value setter rejects with an exception.
            this.trbVolume1.Value = Config.Current.CharacterVoices[0].Volume / 5;
            this.trbVolume2.Value = Config.Current.CharacterVoices[1].Volume / 5;
            this.trbVolume3.Value = Config.Current.CharacterVoices[2].Volume / 5;
            this.trbVolume4.Value = Config.Current.CharacterVoices[3].Volume / 5;
            this.trbVolume5.Value = Config.Current.CharacterVoices[4].Volume / 5;
            this.cbxVoiceNoMute1.Checked = !Config.Current.CharacterVoices[0].Muted;
            this.cbxVoiceNoMute2.Checked = !Config.Current.CharacterVoices[1].Muted;
            this.cbxVoiceNoMute3.Checked = !Config.Current.CharacterVoices[2].Muted;
            this.cbxVoiceNoMute4.Checked = !Config.Current.CharacterVoices[3].Muted;
            this.cbxVoiceNoMute5.Checked = !Config.Current.CharacterVoices[4].Muted;
            // Called by hand because setting Value to the value it already has raises no
            // ValueChanged event. For example, a stored 80 gives step 16, the designer's default,
            // so without these calls the percent labels would keep their designer text.
            this.trbVolume1_ValueChanged(this, EventArgs.Empty);
            this.trbVolume2_ValueChanged(this, EventArgs.Empty);
            this.trbVolume3_ValueChanged(this, EventArgs.Empty);
            this.trbVolume4_ValueChanged(this, EventArgs.Empty);
            this.trbVolume5_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each handler shows its row's step as a percentage: step 16 becomes "80%".
        /// </summary>
        private void trbVolume1_ValueChanged(object sender, EventArgs e)
        {
            this.lblPercent1.Text = string.Format("{0}%", this.trbVolume1.Value * 5);
        }

        private void trbVolume2_ValueChanged(object sender, EventArgs e)
        {
            this.lblPercent2.Text = string.Format("{0}%", this.trbVolume2.Value * 5);
        }

        private void trbVolume3_ValueChanged(object sender, EventArgs e)
        {
            this.lblPercent3.Text = string.Format("{0}%", this.trbVolume3.Value * 5);
        }

        private void trbVolume4_ValueChanged(object sender, EventArgs e)
        {
            this.lblPercent4.Text = string.Format("{0}%", this.trbVolume4.Value * 5);
        }

        private void trbVolume5_ValueChanged(object sender, EventArgs e)
        {
            this.lblPercent5.Text = string.Format("{0}%", this.trbVolume5.Value * 5);
        }

        /// <summary>
        /// Writes the controls back in place, with no validation. The saved volume is always a
        /// multiple of 5 from 0 to 100.
        /// </summary>
        public void UnloadContent()
        {
            Config.Current.CharacterVoices[0].Color = this.colorBox1.BackColor;
            Config.Current.CharacterVoices[1].Color = this.colorBox2.BackColor;
            Config.Current.CharacterVoices[2].Color = this.colorBox3.BackColor;
            Config.Current.CharacterVoices[3].Color = this.colorBox4.BackColor;
            Config.Current.CharacterVoices[4].Color = this.colorBox5.BackColor;
            Config.Current.CharacterVoices[0].Volume = this.trbVolume1.Value * 5;
            Config.Current.CharacterVoices[1].Volume = this.trbVolume2.Value * 5;
            Config.Current.CharacterVoices[2].Volume = this.trbVolume3.Value * 5;
            Config.Current.CharacterVoices[3].Volume = this.trbVolume4.Value * 5;
            Config.Current.CharacterVoices[4].Volume = this.trbVolume5.Value * 5;
            Config.Current.CharacterVoices[0].Muted = !this.cbxVoiceNoMute1.Checked;
            Config.Current.CharacterVoices[1].Muted = !this.cbxVoiceNoMute2.Checked;
            Config.Current.CharacterVoices[2].Muted = !this.cbxVoiceNoMute3.Checked;
            Config.Current.CharacterVoices[3].Muted = !this.cbxVoiceNoMute4.Checked;
            Config.Current.CharacterVoices[4].Muted = !this.cbxVoiceNoMute5.Checked;
        }

        /// <summary>
        /// Packs a Color into the 0x00BBGGRR layout that ColorDialog.CustomColors uses, dropping
        /// alpha.
        /// </summary>
        private static int ToBGRA(Color col)
        {
            // Color.Chocolate (R 210, G 105, B 30) packs to 0x1E69D2.
            return ((col.B << 0x10) | (col.G << 8)) | col.R;
        }
    }
}
