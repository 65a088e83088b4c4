namespace Dalverex.Options
{
    partial class FullscreenPage
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblResolution = new System.Windows.Forms.Label();
            this.lbxFullscreenSize = new System.Windows.Forms.ListBox();
            this.rdbFullscreenNoresize = new System.Windows.Forms.RadioButton();
            this.rdbFullscreenResize = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbxFullscreenOptions = new System.Windows.Forms.GroupBox();
            this.btnDescription = new System.Windows.Forms.Button();
            this.gbxWindowed = new System.Windows.Forms.GroupBox();
            this.cbxHidedFrame = new System.Windows.Forms.CheckBox();
            this.cbxTopMost = new System.Windows.Forms.CheckBox();
            this.cbxFixedWindow = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbxWindowedSize = new System.Windows.Forms.ListBox();
            this.nudWindowedHeight = new System.Windows.Forms.NumericUpDown();
            this.nudWindowedWidth = new System.Windows.Forms.NumericUpDown();
            this.lblWindowedWidth = new System.Windows.Forms.Label();
            this.lblWindowedHeight = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbxGameWindow = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rdbViewMaximized = new System.Windows.Forms.RadioButton();
            this.rdbViewFullscreen = new System.Windows.Forms.RadioButton();
            this.rdbViewWindowed = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.gbxFullscreenOptions.SuspendLayout();
            this.gbxWindowed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWindowedHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWindowedWidth)).BeginInit();
            this.gbxGameWindow.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblResolution
            // 
            this.lblResolution.AutoSize = true;
            this.lblResolution.Enabled = false;
            this.lblResolution.Location = new System.Drawing.Point(10, 24);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(140, 12);
            this.lblResolution.TabIndex = 0;
            this.lblResolution.Text = "フルスクリーン時の解像度(&R)";
            toolTip1.SetToolTip(this.lblResolution, "フルスクリーン表示時の解像度を選択します。");
            // 
            // lbxFullscreenSize
            // 
            this.lbxFullscreenSize.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbxFullscreenSize.FormattingEnabled = true;
            this.lbxFullscreenSize.ItemHeight = 12;
            this.lbxFullscreenSize.Items.AddRange(new object[] {
            "\u3000 640 × 480",
            "\u3000 720 × 480",
            "\u3000 720 × 576",
            "\u3000 800 × 600",
            "\u3000 848 × 480",
            "\u3000 1024 × 768",
            "\u3000 1152 × 864",
            "\u3000 1280 × 720",
            "\u3000 1280 × 768",
            "\u3000 1280 × 960",
            "\u3000 1280 × 1024",
            "\u3000 1360 × 768",
            "\u3000 1360 × 1024",
            "\u3000 1440 × 900",
            "\u3000 1680 × 1050",
            "\u3000 1920 × 1080"});
            this.lbxFullscreenSize.Location = new System.Drawing.Point(12, 39);
            this.lbxFullscreenSize.Name = "lbxFullscreenSize";
            this.lbxFullscreenSize.Size = new System.Drawing.Size(120, 100);
            this.lbxFullscreenSize.TabIndex = 1;
            toolTip1.SetToolTip(this.lbxFullscreenSize, "フルスクリーン表示時の解像度を選択します。");
            // 
            // rdbFullscreenNoresize
            // 
            this.rdbFullscreenNoresize.AutoSize = true;
            this.rdbFullscreenNoresize.Checked = true;
            this.rdbFullscreenNoresize.Location = new System.Drawing.Point(6, 24);
            this.rdbFullscreenNoresize.Name = "rdbFullscreenNoresize";
            this.rdbFullscreenNoresize.Size = new System.Drawing.Size(153, 16);
            this.rdbFullscreenNoresize.TabIndex = 0;
            this.rdbFullscreenNoresize.TabStop = true;
            this.rdbFullscreenNoresize.Text = "解像度を変更しない(推奨)";
            toolTip1.SetToolTip(this.rdbFullscreenNoresize, "モニタの解像度に関わりなく元のサイズでゲーム画面を表示します");
            this.rdbFullscreenNoresize.UseVisualStyleBackColor = true;
            this.rdbFullscreenNoresize.CheckedChanged += new System.EventHandler(this.rdbFullscreenNoresize_CheckedChanged);
            // 
            // rdbFullscreenResize
            // 
            this.rdbFullscreenResize.AutoSize = true;
            this.rdbFullscreenResize.Location = new System.Drawing.Point(6, 47);
            this.rdbFullscreenResize.Name = "rdbFullscreenResize";
            this.rdbFullscreenResize.Size = new System.Drawing.Size(153, 16);
            this.rdbFullscreenResize.TabIndex = 1;
            this.rdbFullscreenResize.Text = "指定した解像度に変更する";
            toolTip1.SetToolTip(this.rdbFullscreenResize, "フルスクリーン表示の際に指定した解像度に変更します。液晶ディスプレイの場合、機種によってアスペクト比が変更される場合がございます。");
            this.rdbFullscreenResize.UseVisualStyleBackColor = true;
            this.rdbFullscreenResize.CheckedChanged += new System.EventHandler(this.rdbFullscreenNoresize_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbxFullscreenOptions);
            this.groupBox1.Controls.Add(this.lbxFullscreenSize);
            this.groupBox1.Controls.Add(this.lblResolution);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(143, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(179, 241);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "フルスクリーン設定";
            // 
            // gbxFullscreenOptions
            // 
            this.gbxFullscreenOptions.Controls.Add(this.rdbFullscreenResize);
            this.gbxFullscreenOptions.Controls.Add(this.rdbFullscreenNoresize);
            this.gbxFullscreenOptions.Location = new System.Drawing.Point(6, 154);
            this.gbxFullscreenOptions.Name = "gbxFullscreenOptions";
            this.gbxFullscreenOptions.Size = new System.Drawing.Size(166, 75);
            this.gbxFullscreenOptions.TabIndex = 2;
            this.gbxFullscreenOptions.TabStop = false;
            this.gbxFullscreenOptions.Text = "表示の仕方(&B)";
            // 
            // btnDescription
            // 
            this.btnDescription.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnDescription.Location = new System.Drawing.Point(42, 135);
            this.btnDescription.Name = "btnDescription";
            this.btnDescription.Size = new System.Drawing.Size(71, 46);
            this.btnDescription.TabIndex = 2;
            this.btnDescription.Text = "※解像度について(&H)";
            toolTip1.SetToolTip(this.btnDescription, "ゲームを最適な表示でお楽しみいただくためにご覧ください");
            this.btnDescription.UseVisualStyleBackColor = true;
            this.btnDescription.Click += new System.EventHandler(this.btnDescription_Click);
            // 
            // gbxWindowed
            // 
            this.gbxWindowed.Controls.Add(this.cbxHidedFrame);
            this.gbxWindowed.Controls.Add(this.cbxTopMost);
            this.gbxWindowed.Controls.Add(this.cbxFixedWindow);
            this.gbxWindowed.Controls.Add(this.label1);
            this.gbxWindowed.Controls.Add(this.lbxWindowedSize);
            this.gbxWindowed.Controls.Add(this.nudWindowedHeight);
            this.gbxWindowed.Controls.Add(this.nudWindowedWidth);
            this.gbxWindowed.Controls.Add(this.lblWindowedWidth);
            this.gbxWindowed.Controls.Add(this.lblWindowedHeight);
            this.gbxWindowed.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gbxWindowed.Location = new System.Drawing.Point(328, 18);
            this.gbxWindowed.Name = "gbxWindowed";
            this.gbxWindowed.Size = new System.Drawing.Size(191, 256);
            this.gbxWindowed.TabIndex = 5;
            this.gbxWindowed.TabStop = false;
            this.gbxWindowed.Text = "ウィンドウ設定";
            // 
            // cbxHidedFrame
            // 
            this.cbxHidedFrame.AutoSize = true;
            this.cbxHidedFrame.Checked = true;
            this.cbxHidedFrame.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxHidedFrame.Location = new System.Drawing.Point(15, 223);
            this.cbxHidedFrame.Name = "cbxHidedFrame";
            this.cbxHidedFrame.Size = new System.Drawing.Size(147, 16);
            this.cbxHidedFrame.TabIndex = 8;
            this.cbxHidedFrame.Text = "ウィンドウ枠を消去する(&H)";
            toolTip1.SetToolTip(this.cbxHidedFrame, "ゲームウィンドウの枠を消去してゲームに集中しやすくします。\n現在この機能はテスト段階です。");
            this.cbxHidedFrame.UseVisualStyleBackColor = true;
            // 
            // cbxTopMost
            // 
            this.cbxTopMost.AutoSize = true;
            this.cbxTopMost.Checked = true;
            this.cbxTopMost.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxTopMost.Location = new System.Drawing.Point(15, 201);
            this.cbxTopMost.Name = "cbxTopMost";
            this.cbxTopMost.Size = new System.Drawing.Size(136, 16);
            this.cbxTopMost.TabIndex = 7;
            this.cbxTopMost.Text = "常に手前に表示する(&T)";
            toolTip1.SetToolTip(this.cbxTopMost, "ゲームウィンドウを他のアプリケーションよりも常に手前に表示します");
            this.cbxTopMost.UseVisualStyleBackColor = true;
            // 
            // cbxFixedWindow
            // 
            this.cbxFixedWindow.AutoSize = true;
            this.cbxFixedWindow.Checked = true;
            this.cbxFixedWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFixedWindow.Location = new System.Drawing.Point(15, 179);
            this.cbxFixedWindow.Name = "cbxFixedWindow";
            this.cbxFixedWindow.Size = new System.Drawing.Size(163, 16);
            this.cbxFixedWindow.TabIndex = 6;
            this.cbxFixedWindow.Text = "ウィンドウサイズを固定する(&K)";
            toolTip1.SetToolTip(this.cbxFixedWindow, "ゲームウィンドウのサイズをマウスのドラッグで変更できないようにします");
            this.cbxFixedWindow.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ウィンドウ表示時の大きさ(&S)";
            // 
            // lbxWindowedSize
            // 
            this.lbxWindowedSize.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbxWindowedSize.FormattingEnabled = true;
            this.lbxWindowedSize.ItemHeight = 12;
            this.lbxWindowedSize.Items.AddRange(new object[] {
            " 640 × 480",
            " 800 × 600",
            " 960 × 720",
            " 1000 × 750",
            " 1200 × 900",
            " 1400 × 1050",
            " 1600 × 1200",
            " カスタムサイズ"});
            this.lbxWindowedSize.Location = new System.Drawing.Point(16, 39);
            this.lbxWindowedSize.Name = "lbxWindowedSize";
            this.lbxWindowedSize.Size = new System.Drawing.Size(120, 100);
            this.lbxWindowedSize.TabIndex = 1;
            toolTip1.SetToolTip(this.lbxWindowedSize, "ウィンドウ表示時のゲームウィンドウの大きさを選択します。");
            this.lbxWindowedSize.SelectedIndexChanged += new System.EventHandler(this.lbxWindowedSize_SelectedIndexChanged);
            // 
            // nudWindowedHeight
            // 
            this.nudWindowedHeight.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.nudWindowedHeight.Location = new System.Drawing.Point(134, 149);
            this.nudWindowedHeight.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.nudWindowedHeight.Minimum = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.nudWindowedHeight.Name = "nudWindowedHeight";
            this.nudWindowedHeight.Size = new System.Drawing.Size(49, 19);
            this.nudWindowedHeight.TabIndex = 5;
            toolTip1.SetToolTip(this.nudWindowedHeight, "ウィンドウ表示時のゲーム画面の縦幅をピクセル数で設定します");
            this.nudWindowedHeight.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.nudWindowedHeight.ValueChanged += new System.EventHandler(this.nudWindowedHeight_ValueChanged);
            // 
            // nudWindowedWidth
            // 
            this.nudWindowedWidth.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.nudWindowedWidth.Location = new System.Drawing.Point(48, 149);
            this.nudWindowedWidth.Maximum = new decimal(new int[] {
            1600,
            0,
            0,
            0});
            this.nudWindowedWidth.Minimum = new decimal(new int[] {
            640,
            0,
            0,
            0});
            this.nudWindowedWidth.Name = "nudWindowedWidth";
            this.nudWindowedWidth.Size = new System.Drawing.Size(49, 19);
            this.nudWindowedWidth.TabIndex = 3;
            toolTip1.SetToolTip(this.nudWindowedWidth, "ウィンドウ表示時のゲーム画面の横幅をピクセル数で設定します");
            this.nudWindowedWidth.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.nudWindowedWidth.ValueChanged += new System.EventHandler(this.nudWindowedWidth_ValueChanged);
            // 
            // lblWindowedWidth
            // 
            this.lblWindowedWidth.AutoSize = true;
            this.lblWindowedWidth.Location = new System.Drawing.Point(15, 151);
            this.lblWindowedWidth.Name = "lblWindowedWidth";
            this.lblWindowedWidth.Size = new System.Drawing.Size(29, 12);
            this.lblWindowedWidth.TabIndex = 2;
            this.lblWindowedWidth.Text = "横幅";
            this.lblWindowedWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            toolTip1.SetToolTip(this.lblWindowedWidth, "ウィンドウ表示時のゲーム画面の横幅をピクセル数で設定します");
            // 
            // lblWindowedHeight
            // 
            this.lblWindowedHeight.AutoSize = true;
            this.lblWindowedHeight.Location = new System.Drawing.Point(101, 151);
            this.lblWindowedHeight.Name = "lblWindowedHeight";
            this.lblWindowedHeight.Size = new System.Drawing.Size(29, 12);
            this.lblWindowedHeight.TabIndex = 4;
            this.lblWindowedHeight.Text = "縦幅";
            this.lblWindowedHeight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            toolTip1.SetToolTip(this.lblWindowedHeight, "ウィンドウ表示時のゲーム画面の縦幅をピクセル数で設定します");
            // 
            // gbxGameWindow
            // 
            this.gbxGameWindow.Controls.Add(this.groupBox4);
            this.gbxGameWindow.Controls.Add(this.gbxWindowed);
            this.gbxGameWindow.Controls.Add(this.groupBox1);
            this.gbxGameWindow.Controls.Add(this.btnDescription);
            this.gbxGameWindow.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gbxGameWindow.Location = new System.Drawing.Point(4, 4);
            this.gbxGameWindow.Name = "gbxGameWindow";
            this.gbxGameWindow.Size = new System.Drawing.Size(525, 280);
            this.gbxGameWindow.TabIndex = 0;
            this.gbxGameWindow.TabStop = false;
            this.gbxGameWindow.Text = "ゲームウィンドウの表示方法";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rdbViewMaximized);
            this.groupBox4.Controls.Add(this.rdbViewFullscreen);
            this.groupBox4.Controls.Add(this.rdbViewWindowed);
            this.groupBox4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox4.Location = new System.Drawing.Point(6, 18);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(131, 100);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "起動時の表示モード";
            // 
            // rdbViewMaximized
            // 
            this.rdbViewMaximized.AutoSize = true;
            this.rdbViewMaximized.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdbViewMaximized.Location = new System.Drawing.Point(4, 44);
            this.rdbViewMaximized.Name = "rdbViewMaximized";
            this.rdbViewMaximized.Size = new System.Drawing.Size(100, 16);
            this.rdbViewMaximized.TabIndex = 2;
            this.rdbViewMaximized.Text = "最大化表示(&M)";
            this.rdbViewMaximized.UseVisualStyleBackColor = true;
            // 
            // rdbViewFullscreen
            // 
            this.rdbViewFullscreen.AutoSize = true;
            this.rdbViewFullscreen.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdbViewFullscreen.Location = new System.Drawing.Point(4, 66);
            this.rdbViewFullscreen.Name = "rdbViewFullscreen";
            this.rdbViewFullscreen.Size = new System.Drawing.Size(123, 16);
            this.rdbViewFullscreen.TabIndex = 1;
            this.rdbViewFullscreen.Text = "フルスクリーン表示(&F)";
            this.rdbViewFullscreen.UseVisualStyleBackColor = true;
            // 
            // rdbViewWindowed
            // 
            this.rdbViewWindowed.AutoSize = true;
            this.rdbViewWindowed.Checked = true;
            this.rdbViewWindowed.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdbViewWindowed.Location = new System.Drawing.Point(4, 22);
            this.rdbViewWindowed.Name = "rdbViewWindowed";
            this.rdbViewWindowed.Size = new System.Drawing.Size(107, 16);
            this.rdbViewWindowed.TabIndex = 0;
            this.rdbViewWindowed.TabStop = true;
            this.rdbViewWindowed.Text = "ウィンドウ表示(&W)";
            this.rdbViewWindowed.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 287);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(337, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "※ウィンドウの表示状態についてはフルスクリーン時には変更できません。";
            // 
            // FullscreenPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gbxGameWindow);
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "FullscreenPage";
            this.Size = new System.Drawing.Size(532, 321);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbxFullscreenOptions.ResumeLayout(false);
            this.gbxFullscreenOptions.PerformLayout();
            this.gbxWindowed.ResumeLayout(false);
            this.gbxWindowed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWindowedHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWindowedWidth)).EndInit();
            this.gbxGameWindow.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.ListBox lbxFullscreenSize;
        private System.Windows.Forms.RadioButton rdbFullscreenNoresize;
        private System.Windows.Forms.RadioButton rdbFullscreenResize;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbxFullscreenOptions;
        private System.Windows.Forms.GroupBox gbxWindowed;
        private System.Windows.Forms.CheckBox cbxFixedWindow;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbxWindowedSize;
        private System.Windows.Forms.NumericUpDown nudWindowedHeight;
        private System.Windows.Forms.NumericUpDown nudWindowedWidth;
        private System.Windows.Forms.Label lblWindowedWidth;
        private System.Windows.Forms.Label lblWindowedHeight;
        private System.Windows.Forms.GroupBox gbxGameWindow;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rdbViewMaximized;
        private System.Windows.Forms.RadioButton rdbViewFullscreen;
        private System.Windows.Forms.RadioButton rdbViewWindowed;
        private System.Windows.Forms.CheckBox cbxTopMost;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbxHidedFrame;
    }
}
