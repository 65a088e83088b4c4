/*
 * Shows a group of confirmation-message checkboxes and copies their state to and from
 * Config.Current. LoadContent puts each of the five stored settings into its checkbox, and
 * UnloadContent writes all five back. LoadContent therefore has to run first; otherwise the
 * checked state set in InitializeComponent overwrites the stored values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalverex.Options
{
	public class ConfirmPage : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.CheckBox cbxConfirmWithSaving;
		private System.Windows.Forms.CheckBox cbxConfirmWithLoading;
		private System.Windows.Forms.CheckBox cbxConfirmWithForceTextSkip;
		private System.Windows.Forms.CheckBox cbxConfirmWithTitleBack;
		private System.Windows.Forms.CheckBox cbxConfirmWithExitGame;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region システム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cbxConfirmWithSaving = new System.Windows.Forms.CheckBox();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.cbxConfirmWithLoading = new System.Windows.Forms.CheckBox();
			this.cbxConfirmWithForceTextSkip = new System.Windows.Forms.CheckBox();
			this.cbxConfirmWithTitleBack = new System.Windows.Forms.CheckBox();
			this.cbxConfirmWithExitGame = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbxConfirmWithSaving
			// 
			this.cbxConfirmWithSaving.AutoSize = true;
			this.cbxConfirmWithSaving.Checked = true;
			this.cbxConfirmWithSaving.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConfirmWithSaving.Enabled = false;
			this.cbxConfirmWithSaving.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbxConfirmWithSaving.Location = new System.Drawing.Point(6, 40);
			this.cbxConfirmWithSaving.Name = "cbxConfirmWithSaving";
			this.cbxConfirmWithSaving.Size = new System.Drawing.Size(210, 16);
			this.cbxConfirmWithSaving.TabIndex = 0;
			this.cbxConfirmWithSaving.Text = "セーブ時に確認メッセージを表示する(&S)";
			this.cbxConfirmWithSaving.UseVisualStyleBackColor = true;
			this.cbxConfirmWithSaving.Visible = false;
			// 
			// fontDialog1
			// 
			this.fontDialog1.AllowScriptChange = false;
			this.fontDialog1.AllowVerticalFonts = false;
			// No FixedPitchOnly: Mono's FontDialog throws on it, and this dialog is never shown.
			this.fontDialog1.Font = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.fontDialog1.FontMustExist = true;
			this.fontDialog1.ScriptsOnly = true;
			this.fontDialog1.ShowEffects = false;
			// 
			// cbxConfirmWithLoading
			// 
			this.cbxConfirmWithLoading.AutoSize = true;
			this.cbxConfirmWithLoading.Checked = true;
			this.cbxConfirmWithLoading.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConfirmWithLoading.Enabled = false;
			this.cbxConfirmWithLoading.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbxConfirmWithLoading.Location = new System.Drawing.Point(6, 62);
			this.cbxConfirmWithLoading.Name = "cbxConfirmWithLoading";
			this.cbxConfirmWithLoading.Size = new System.Drawing.Size(208, 16);
			this.cbxConfirmWithLoading.TabIndex = 1;
			this.cbxConfirmWithLoading.Text = "ロード時に確認メッセージを表示する(&L)";
			this.cbxConfirmWithLoading.UseVisualStyleBackColor = true;
			this.cbxConfirmWithLoading.Visible = false;
			// 
			// cbxConfirmWithForceTextSkip
			// 
			this.cbxConfirmWithForceTextSkip.AutoSize = true;
			this.cbxConfirmWithForceTextSkip.Checked = true;
			this.cbxConfirmWithForceTextSkip.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConfirmWithForceTextSkip.Enabled = false;
			this.cbxConfirmWithForceTextSkip.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbxConfirmWithForceTextSkip.Location = new System.Drawing.Point(6, 84);
			this.cbxConfirmWithForceTextSkip.Name = "cbxConfirmWithForceTextSkip";
			this.cbxConfirmWithForceTextSkip.Size = new System.Drawing.Size(273, 16);
			this.cbxConfirmWithForceTextSkip.TabIndex = 4;
			this.cbxConfirmWithForceTextSkip.Text = "未読スキップを行うときに確認メッセージを表示する(&F)";
			this.cbxConfirmWithForceTextSkip.UseVisualStyleBackColor = true;
			this.cbxConfirmWithForceTextSkip.Visible = false;
			// 
			// cbxConfirmWithTitleBack
			// 
			this.cbxConfirmWithTitleBack.AutoSize = true;
			this.cbxConfirmWithTitleBack.Checked = true;
			this.cbxConfirmWithTitleBack.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConfirmWithTitleBack.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbxConfirmWithTitleBack.Location = new System.Drawing.Point(6, 18);
			this.cbxConfirmWithTitleBack.Name = "cbxConfirmWithTitleBack";
			this.cbxConfirmWithTitleBack.Size = new System.Drawing.Size(251, 16);
			this.cbxConfirmWithTitleBack.TabIndex = 5;
			this.cbxConfirmWithTitleBack.Text = "タイトルに戻るときに確認メッセージを表示する(&T)";
			this.cbxConfirmWithTitleBack.UseVisualStyleBackColor = true;
			// 
			// cbxConfirmWithExitGame
			// 
			this.cbxConfirmWithExitGame.AutoSize = true;
			this.cbxConfirmWithExitGame.Checked = true;
			this.cbxConfirmWithExitGame.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxConfirmWithExitGame.Enabled = false;
			this.cbxConfirmWithExitGame.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.cbxConfirmWithExitGame.Location = new System.Drawing.Point(6, 106);
			this.cbxConfirmWithExitGame.Name = "cbxConfirmWithExitGame";
			this.cbxConfirmWithExitGame.Size = new System.Drawing.Size(268, 16);
			this.cbxConfirmWithExitGame.TabIndex = 6;
			this.cbxConfirmWithExitGame.Text = "ゲームを終了するときに確認メッセージを表示する(&X)";
			this.cbxConfirmWithExitGame.UseVisualStyleBackColor = true;
			this.cbxConfirmWithExitGame.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbxConfirmWithSaving);
			this.groupBox1.Controls.Add(this.cbxConfirmWithExitGame);
			this.groupBox1.Controls.Add(this.cbxConfirmWithForceTextSkip);
			this.groupBox1.Controls.Add(this.cbxConfirmWithLoading);
			this.groupBox1.Controls.Add(this.cbxConfirmWithTitleBack);
			this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(500, 191);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "確認メッセージ";
			// 
			// ConfirmPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox1);
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Name = "ConfirmPage";
			this.Size = new System.Drawing.Size(506, 197);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public ConfirmPage()
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();
		}

		public void LoadContent()
		{
			// Hidden, disabled boxes still receive their stored value here, so UnloadContent
			// writes that same value back to Config.Current.
			this.cbxConfirmWithSaving.Checked = Config.Current.ConfirmWithSaving;
			this.cbxConfirmWithLoading.Checked = Config.Current.ConfirmWithLoading;
			this.cbxConfirmWithForceTextSkip.Checked = Config.Current.ConfirmWithForceTextSkip;
			this.cbxConfirmWithTitleBack.Checked = Config.Current.ConfirmWithTitleBack;
			this.cbxConfirmWithExitGame.Checked = Config.Current.ConfirmWithExitGame;
		}

		/// <summary>
		/// Only cbxConfirmWithTitleBack is visible and enabled, so it is the only one of these five
		/// values the user can change on this page.
		/// </summary>
		public void UnloadContent()
		{
			Config.Current.ConfirmWithSaving = this.cbxConfirmWithSaving.Checked;
			Config.Current.ConfirmWithLoading = this.cbxConfirmWithLoading.Checked;
			Config.Current.ConfirmWithForceTextSkip = this.cbxConfirmWithForceTextSkip.Checked;
			Config.Current.ConfirmWithTitleBack = this.cbxConfirmWithTitleBack.Checked;
			Config.Current.ConfirmWithExitGame = this.cbxConfirmWithExitGame.Checked;
		}
	}
}
