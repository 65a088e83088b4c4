namespace Dalverex.Options
{
    partial class BootConfigForm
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WindowStateGroup = new System.Windows.Forms.GroupBox();
            this.rdbMaximized = new System.Windows.Forms.RadioButton();
            this.rdbFullscreen = new System.Windows.Forms.RadioButton();
            this.rdbWindowed = new System.Windows.Forms.RadioButton();
            this.cbxUseHighQualityImage = new System.Windows.Forms.CheckBox();
            this.cbxNoUseTransition = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbFrameOthers = new System.Windows.Forms.RadioButton();
            this.rdbFrame60 = new System.Windows.Forms.RadioButton();
            this.rdbFrame30 = new System.Windows.Forms.RadioButton();
            this.btnBeginGame = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnShowOption = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pbxBanner = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbxHidedFrame = new System.Windows.Forms.CheckBox();
            this.WindowStateGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // WindowStateGroup
            // 
            this.WindowStateGroup.Controls.Add(this.rdbMaximized);
            this.WindowStateGroup.Controls.Add(this.rdbFullscreen);
            this.WindowStateGroup.Controls.Add(this.rdbWindowed);
            this.WindowStateGroup.Location = new System.Drawing.Point(8, 171);
            this.WindowStateGroup.Name = "WindowStateGroup";
            this.WindowStateGroup.Size = new System.Drawing.Size(129, 87);
            this.WindowStateGroup.TabIndex = 0;
            this.WindowStateGroup.TabStop = false;
            this.WindowStateGroup.Text = "ゲームの表示の仕方";
            // 
            // rdbMaximized
            // 
            this.rdbMaximized.AutoSize = true;
            this.rdbMaximized.Location = new System.Drawing.Point(17, 63);
            this.rdbMaximized.Name = "rdbMaximized";
            this.rdbMaximized.Size = new System.Drawing.Size(76, 16);
            this.rdbMaximized.TabIndex = 2;
            this.rdbMaximized.Text = "最大化(&M)";
            this.toolTip1.SetToolTip(this.rdbMaximized, "ゲームウィンドウを最大化表示の状態で起動します");
            this.rdbMaximized.UseVisualStyleBackColor = true;
            // 
            // rdbFullscreen
            // 
            this.rdbFullscreen.AutoSize = true;
            this.rdbFullscreen.Location = new System.Drawing.Point(17, 41);
            this.rdbFullscreen.Name = "rdbFullscreen";
            this.rdbFullscreen.Size = new System.Drawing.Size(99, 16);
            this.rdbFullscreen.TabIndex = 1;
            this.rdbFullscreen.Text = "フルスクリーン(&F)";
            this.toolTip1.SetToolTip(this.rdbFullscreen, "ゲームをフルスクリーン表示の状態で起動します");
            this.rdbFullscreen.UseVisualStyleBackColor = true;
            // 
            // rdbWindowed
            // 
            this.rdbWindowed.AutoSize = true;
            this.rdbWindowed.Checked = true;
            this.rdbWindowed.Location = new System.Drawing.Point(17, 19);
            this.rdbWindowed.Name = "rdbWindowed";
            this.rdbWindowed.Size = new System.Drawing.Size(83, 16);
            this.rdbWindowed.TabIndex = 0;
            this.rdbWindowed.TabStop = true;
            this.rdbWindowed.Text = "ウィンドウ(&W)";
            this.toolTip1.SetToolTip(this.rdbWindowed, "ゲームウィンドウをウィンドウ表示の状態で起動します");
            this.rdbWindowed.UseVisualStyleBackColor = true;
            // 
            // cbxUseHighQualityImage
            // 
            this.cbxUseHighQualityImage.AutoSize = true;
            this.cbxUseHighQualityImage.Location = new System.Drawing.Point(12, 264);
            this.cbxUseHighQualityImage.Name = "cbxUseHighQualityImage";
            this.cbxUseHighQualityImage.Size = new System.Drawing.Size(167, 16);
            this.cbxUseHighQualityImage.TabIndex = 1;
            this.cbxUseHighQualityImage.Text = "高解像度テクスチャを使用する";
            this.toolTip1.SetToolTip(this.cbxUseHighQualityImage, "解像度の大きいディスプレイ向けに高解像度の画像を使用します。\nVRAMを大きく消費しますので、\n正常に動作しない場合はチェックを外して" +
                    "ください。");
            this.cbxUseHighQualityImage.UseVisualStyleBackColor = true;
            // 
            // cbxNoUseTransition
            // 
            this.cbxNoUseTransition.AutoSize = true;
            this.cbxNoUseTransition.Location = new System.Drawing.Point(12, 286);
            this.cbxNoUseTransition.Name = "cbxNoUseTransition";
            this.cbxNoUseTransition.Size = new System.Drawing.Size(240, 16);
            this.cbxNoUseTransition.TabIndex = 2;
            this.cbxNoUseTransition.Text = "VRAMを大きく消費するエフェクトを簡略化する";
            this.toolTip1.SetToolTip(this.cbxNoUseTransition, "『高解像度テクスチャを使用する』のチェックを外してもなお\nDirectXのエラーが発生する場合はこのチェックボックスをONにしてくだ" +
                    "さい。");
            this.cbxNoUseTransition.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbFrameOthers);
            this.groupBox1.Controls.Add(this.rdbFrame60);
            this.groupBox1.Controls.Add(this.rdbFrame30);
            this.groupBox1.Location = new System.Drawing.Point(143, 171);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(112, 87);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "フレームレート(&R)";
            // 
            // rdbFrameOthers
            // 
            this.rdbFrameOthers.AutoSize = true;
            this.rdbFrameOthers.Location = new System.Drawing.Point(17, 63);
            this.rdbFrameOthers.Name = "rdbFrameOthers";
            this.rdbFrameOthers.Size = new System.Drawing.Size(85, 16);
            this.rdbFrameOthers.TabIndex = 2;
            this.rdbFrameOthers.Text = "その他のFPS";
            this.toolTip1.SetToolTip(this.rdbFrameOthers, "ゲームのFPSをオプションダイアログで指定した値で動作させます。");
            this.rdbFrameOthers.UseVisualStyleBackColor = true;
            // 
            // rdbFrame60
            // 
            this.rdbFrame60.AutoSize = true;
            this.rdbFrame60.Checked = true;
            this.rdbFrame60.Location = new System.Drawing.Point(17, 41);
            this.rdbFrame60.Name = "rdbFrame60";
            this.rdbFrame60.Size = new System.Drawing.Size(60, 16);
            this.rdbFrame60.TabIndex = 1;
            this.rdbFrame60.TabStop = true;
            this.rdbFrame60.Text = "&60 FPS";
            this.toolTip1.SetToolTip(this.rdbFrame60, "ゲームを60FPSで動作させます。通常の速度です。");
            this.rdbFrame60.UseVisualStyleBackColor = true;
            // 
            // rdbFrame30
            // 
            this.rdbFrame30.AutoSize = true;
            this.rdbFrame30.Location = new System.Drawing.Point(17, 19);
            this.rdbFrame30.Name = "rdbFrame30";
            this.rdbFrame30.Size = new System.Drawing.Size(60, 16);
            this.rdbFrame30.TabIndex = 0;
            this.rdbFrame30.Text = "&30 FPS";
            this.toolTip1.SetToolTip(this.rdbFrame30, "ゲームを半分の速度で動作させます。軽量になりますがアニメーションがややぎこちなくなります。");
            this.rdbFrame30.UseVisualStyleBackColor = true;
            // 
            // btnBeginGame
            // 
            this.btnBeginGame.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBeginGame.Location = new System.Drawing.Point(56, 308);
            this.btnBeginGame.Name = "btnBeginGame";
            this.btnBeginGame.Size = new System.Drawing.Size(146, 23);
            this.btnBeginGame.TabIndex = 4;
            this.btnBeginGame.Text = "ゲームを起動(&G)";
            this.btnBeginGame.UseVisualStyleBackColor = true;
            this.btnBeginGame.Click += new System.EventHandler(this.btnBeginGame_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(56, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(146, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnShowOption
            // 
            this.btnShowOption.Location = new System.Drawing.Point(56, 337);
            this.btnShowOption.Name = "btnShowOption";
            this.btnShowOption.Size = new System.Drawing.Size(146, 23);
            this.btnShowOption.TabIndex = 6;
            this.btnShowOption.Text = "オプション(&O)";
            this.btnShowOption.UseVisualStyleBackColor = true;
            this.btnShowOption.Click += new System.EventHandler(this.btnShowOption_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(56, 366);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(146, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "ユーザーフォルダを開く(&U)";
            this.toolTip1.SetToolTip(this.button1, "ユーザーデータが置かれたフォルダ（セーブフォルダ）を表示します。");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pbxBanner
            // 
            this.pbxBanner.Image = global::Dalverex.Options.Properties.Resources.launch;
            this.pbxBanner.Location = new System.Drawing.Point(11, 12);
            this.pbxBanner.Name = "pbxBanner";
            this.pbxBanner.Size = new System.Drawing.Size(240, 150);
            this.pbxBanner.TabIndex = 8;
            this.pbxBanner.TabStop = false;
            // 
            // cbxHidedFrame
            // 
            this.cbxHidedFrame.AutoSize = true;
            this.cbxHidedFrame.Location = new System.Drawing.Point(12, 308);
            this.cbxHidedFrame.Name = "cbxHidedFrame";
            this.cbxHidedFrame.Size = new System.Drawing.Size(164, 16);
            this.cbxHidedFrame.TabIndex = 9;
            this.cbxHidedFrame.Text = "ウィンドウ枠を規制不可にする";
            this.toolTip1.SetToolTip(this.cbxHidedFrame, "ゲームウィンドウの枠を非表示にします。");
            this.cbxHidedFrame.UseVisualStyleBackColor = true;
            this.cbxHidedFrame.Visible = false;
            // 
            // BootConfigForm
            // 
            this.AcceptButton = this.btnBeginGame;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(263, 425);
            this.Controls.Add(this.cbxHidedFrame);
            this.Controls.Add(this.pbxBanner);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnShowOption);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnBeginGame);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbxNoUseTransition);
            this.Controls.Add(this.cbxUseHighQualityImage);
            this.Controls.Add(this.WindowStateGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BootConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "起動ダイアログ";
            this.TopMost = true;
            this.WindowStateGroup.ResumeLayout(false);
            this.WindowStateGroup.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox WindowStateGroup;
        private System.Windows.Forms.RadioButton rdbWindowed;
        private System.Windows.Forms.RadioButton rdbMaximized;
        private System.Windows.Forms.RadioButton rdbFullscreen;
        private System.Windows.Forms.CheckBox cbxUseHighQualityImage;
        private System.Windows.Forms.CheckBox cbxNoUseTransition;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbFrame30;
        private System.Windows.Forms.RadioButton rdbFrame60;
        private System.Windows.Forms.Button btnBeginGame;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnShowOption;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pbxBanner;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton rdbFrameOthers;
        private System.Windows.Forms.CheckBox cbxHidedFrame;
    }
}
