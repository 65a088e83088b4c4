namespace Dalverex.Options
{
    partial class RunningPage
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox cbxUseDirect3D9Ex;
        private System.Windows.Forms.CheckBox cbxMuteSoundOnSuspend;
        private System.Windows.Forms.CheckBox cbxRejectScreensaver;
        private System.Windows.Forms.CheckBox cbxRejectSuspend;
        private System.Windows.Forms.Label lblDirect3D9Ex;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbxUsePseudFullscreen;
        private System.Windows.Forms.Label lblBaseFPS;
        private System.Windows.Forms.TrackBar trbBaseFPS;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbxUseDirect3D9Ex = new System.Windows.Forms.CheckBox();
            this.cbxRejectScreensaver = new System.Windows.Forms.CheckBox();
            this.cbxRejectSuspend = new System.Windows.Forms.CheckBox();
            this.cbxUsePseudFullscreen = new System.Windows.Forms.CheckBox();
            this.trbBaseFPS = new System.Windows.Forms.TrackBar();
            this.cbxNoMinimizeOnLostFocus = new System.Windows.Forms.CheckBox();
            this.cbxUseCompressedTexture = new System.Windows.Forms.CheckBox();
            this.cbxMuteSoundOnSuspend = new System.Windows.Forms.CheckBox();
            this.lblDirect3D9Ex = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblBaseFPS = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxAnimateEffect = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trbBaseFPS)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxUseDirect3D9Ex
            // 
            this.cbxUseDirect3D9Ex.AutoSize = true;
            this.cbxUseDirect3D9Ex.Checked = true;
            this.cbxUseDirect3D9Ex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxUseDirect3D9Ex.Location = new System.Drawing.Point(5, 18);
            this.cbxUseDirect3D9Ex.Name = "cbxUseDirect3D9Ex";
            this.cbxUseDirect3D9Ex.Size = new System.Drawing.Size(215, 16);
            this.cbxUseDirect3D9Ex.TabIndex = 0;
            this.cbxUseDirect3D9Ex.Text = "Direct3D9Exを使用する（要再起動）(&E)";
            this.toolTip1.SetToolTip(this.cbxUseDirect3D9Ex, "Direct3D9デバイスと比べ、消費するメモリが少なく、描画が安定します。\n動作が不安定、起動できないなどの場合にオフにしてください");
            this.cbxUseDirect3D9Ex.UseVisualStyleBackColor = true;
            // 
            // cbxRejectScreensaver
            // 
            this.cbxRejectScreensaver.AutoSize = true;
            this.cbxRejectScreensaver.Checked = true;
            this.cbxRejectScreensaver.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxRejectScreensaver.Enabled = false;
            this.cbxRejectScreensaver.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbxRejectScreensaver.Location = new System.Drawing.Point(11, 280);
            this.cbxRejectScreensaver.Name = "cbxRejectScreensaver";
            this.cbxRejectScreensaver.Size = new System.Drawing.Size(274, 16);
            this.cbxRejectScreensaver.TabIndex = 2;
            this.cbxRejectScreensaver.Text = "自動的にスクリーンセーバーが起動しないようにする(&S)";
            this.toolTip1.SetToolTip(this.cbxRejectScreensaver, "アプリケーションの実行中に\nスクリーンセーバーが起動しないようにします");
            this.cbxRejectScreensaver.UseVisualStyleBackColor = true;
            this.cbxRejectScreensaver.Visible = false;
            // 
            // cbxRejectSuspend
            // 
            this.cbxRejectSuspend.AutoSize = true;
            this.cbxRejectSuspend.Checked = true;
            this.cbxRejectSuspend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxRejectSuspend.Enabled = false;
            this.cbxRejectSuspend.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbxRejectSuspend.Location = new System.Drawing.Point(11, 302);
            this.cbxRejectSuspend.Name = "cbxRejectSuspend";
            this.cbxRejectSuspend.Size = new System.Drawing.Size(239, 16);
            this.cbxRejectSuspend.TabIndex = 3;
            this.cbxRejectSuspend.Text = "自動的にサスペンドが行われないようにする(&U)";
            this.toolTip1.SetToolTip(this.cbxRejectSuspend, "アプリケーションを実行中に\nPCがサスペンドしないようにします");
            this.cbxRejectSuspend.UseVisualStyleBackColor = true;
            this.cbxRejectSuspend.Visible = false;
            // 
            // cbxUsePseudFullscreen
            // 
            this.cbxUsePseudFullscreen.AutoSize = true;
            this.cbxUsePseudFullscreen.Location = new System.Drawing.Point(5, 52);
            this.cbxUsePseudFullscreen.Name = "cbxUsePseudFullscreen";
            this.cbxUsePseudFullscreen.Size = new System.Drawing.Size(262, 16);
            this.cbxUsePseudFullscreen.TabIndex = 4;
            this.cbxUsePseudFullscreen.Text = "Direct3Dのフルスクリーン・デバイスを使用しない(&G)";
            this.toolTip1.SetToolTip(this.cbxUsePseudFullscreen, "Direct3Dのフルスクリーン・デバイスを使用しないようにします。\n描画速度がウィンドウ表示と同程度になります");
            this.cbxUsePseudFullscreen.UseVisualStyleBackColor = true;
            // 
            // trbBaseFPS
            // 
            this.trbBaseFPS.LargeChange = 2;
            this.trbBaseFPS.Location = new System.Drawing.Point(18, 183);
            this.trbBaseFPS.Maximum = 4;
            this.trbBaseFPS.Name = "trbBaseFPS";
            this.trbBaseFPS.Size = new System.Drawing.Size(185, 45);
            this.trbBaseFPS.TabIndex = 7;
            this.trbBaseFPS.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.toolTip1.SetToolTip(this.trbBaseFPS, "FPSを変更します。値を小さくすると動作が軽くなりますが、\nアニメーションがぎこちなくなります");
            this.trbBaseFPS.Value = 4;
            this.trbBaseFPS.ValueChanged += new System.EventHandler(this.trbBaseFPS_ValueChanged);
            // 
            // cbxNoMinimizeOnLostFocus
            // 
            this.cbxNoMinimizeOnLostFocus.AutoSize = true;
            this.cbxNoMinimizeOnLostFocus.Location = new System.Drawing.Point(5, 86);
            this.cbxNoMinimizeOnLostFocus.Name = "cbxNoMinimizeOnLostFocus";
            this.cbxNoMinimizeOnLostFocus.Size = new System.Drawing.Size(278, 16);
            this.cbxNoMinimizeOnLostFocus.TabIndex = 9;
            this.cbxNoMinimizeOnLostFocus.Text = "フルスクリーン時にフォーカスを失っても最小化しない(&U)";
            this.toolTip1.SetToolTip(this.cbxNoMinimizeOnLostFocus, "フルスクリーン時に他のアプリケーションに\nフォーカスが移動した場合、\nゲームウィンドウを最小化するようにしていますが、\nこれを行わないようにします");
            this.cbxNoMinimizeOnLostFocus.UseVisualStyleBackColor = true;
            // 
            // cbxUseCompressedTexture
            // 
            this.cbxUseCompressedTexture.AutoSize = true;
            this.cbxUseCompressedTexture.Location = new System.Drawing.Point(5, 130);
            this.cbxUseCompressedTexture.Name = "cbxUseCompressedTexture";
            this.cbxUseCompressedTexture.Size = new System.Drawing.Size(159, 16);
            this.cbxUseCompressedTexture.TabIndex = 3;
            this.cbxUseCompressedTexture.Text = "圧縮テクスチャを使用する(&A)";
            this.toolTip1.SetToolTip(this.cbxUseCompressedTexture, "ビデオメモリの容量が限られている環境向けに、\nシステム画像として圧縮テクスチャを使用します。\n使用するビデオメモリの容量を節約できますが、\n画質が多少劣化します。");
            this.cbxUseCompressedTexture.UseVisualStyleBackColor = true;
            // 
            // cbxMuteSoundOnSuspend
            // 
            this.cbxMuteSoundOnSuspend.AutoSize = true;
            this.cbxMuteSoundOnSuspend.Checked = true;
            this.cbxMuteSoundOnSuspend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxMuteSoundOnSuspend.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cbxMuteSoundOnSuspend.Location = new System.Drawing.Point(11, 258);
            this.cbxMuteSoundOnSuspend.Name = "cbxMuteSoundOnSuspend";
            this.cbxMuteSoundOnSuspend.Size = new System.Drawing.Size(196, 16);
            this.cbxMuteSoundOnSuspend.TabIndex = 1;
            this.cbxMuteSoundOnSuspend.Text = "最小化時にサウンドをミュートする(&M)";
            this.cbxMuteSoundOnSuspend.UseVisualStyleBackColor = true;
            // 
            // lblDirect3D9Ex
            // 
            this.lblDirect3D9Ex.AutoSize = true;
            this.lblDirect3D9Ex.Location = new System.Drawing.Point(24, 37);
            this.lblDirect3D9Ex.Name = "lblDirect3D9Ex";
            this.lblDirect3D9Ex.Size = new System.Drawing.Size(137, 12);
            this.lblDirect3D9Ex.TabIndex = 1;
            this.lblDirect3D9Ex.Text = "※Windows Vista以降のみ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(398, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "※安定性が向上しウィンドウの操作がより快適になりますが、描画速度が低下します";
            // 
            // lblBaseFPS
            // 
            this.lblBaseFPS.AutoSize = true;
            this.lblBaseFPS.Location = new System.Drawing.Point(205, 209);
            this.lblBaseFPS.Name = "lblBaseFPS";
            this.lblBaseFPS.Size = new System.Drawing.Size(26, 12);
            this.lblBaseFPS.TabIndex = 8;
            this.lblBaseFPS.Text = "FPS";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 172);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(206, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "ゲーム画面を１秒あたりに描画する回数(&F)";
            // 
            // cbxAnimateEffect
            // 
            this.cbxAnimateEffect.AutoSize = true;
            this.cbxAnimateEffect.Location = new System.Drawing.Point(5, 108);
            this.cbxAnimateEffect.Name = "cbxAnimateEffect";
            this.cbxAnimateEffect.Size = new System.Drawing.Size(155, 16);
            this.cbxAnimateEffect.TabIndex = 2;
            this.cbxAnimateEffect.Text = "画面エフェクトを使用する(&T)";
            this.cbxAnimateEffect.UseVisualStyleBackColor = true;
            this.cbxAnimateEffect.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbxNoMinimizeOnLostFocus);
            this.groupBox1.Controls.Add(this.trbBaseFPS);
            this.groupBox1.Controls.Add(this.lblDirect3D9Ex);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbxUsePseudFullscreen);
            this.groupBox1.Controls.Add(this.lblBaseFPS);
            this.groupBox1.Controls.Add(this.cbxUseDirect3D9Ex);
            this.groupBox1.Controls.Add(this.cbxUseCompressedTexture);
            this.groupBox1.Controls.Add(this.cbxAnimateEffect);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(6, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(439, 234);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "画面の描画(&D)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.cbxMuteSoundOnSuspend);
            this.groupBox2.Controls.Add(this.cbxRejectSuspend);
            this.groupBox2.Controls.Add(this.cbxRejectScreensaver);
            this.groupBox2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(453, 324);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ゲームの動作";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(170, 131);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "※ビデオメモリ128MB以下向け";
            // 
            // RunningPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox2);
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Name = "RunningPage";
            this.Size = new System.Drawing.Size(514, 339);
            ((System.ComponentModel.ISupportInitialize)(this.trbBaseFPS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbxAnimateEffect;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbxNoMinimizeOnLostFocus;
        private System.Windows.Forms.CheckBox cbxUseCompressedTexture;
        private System.Windows.Forms.Label label1;
    }
}
