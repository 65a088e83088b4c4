/*
 * Hosts the option pages in one panel and switches between them from a list, showing one page and
 * hiding the rest. The constructor takes a snapshot of Config.Current, and LoadContent fills the
 * pages from it. OK copies every page back and marks the edit as committed before closing. Any
 * close without that commit gives soundPage its discard call and restores the snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	public class OptionForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pagePanel;
		private System.Windows.Forms.ListBox tabList;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private Dalverex.Options.IndexPage indexPage;
		private Dalverex.Options.FullscreenPage fullscreenPage;
		private Dalverex.Options.SoundPage soundPage;
		private Dalverex.Options.TextPage textPage;
		private Dalverex.Options.ConfirmPage confirmPage;
		private Dalverex.Options.RunningPage runningPage;
		private Dalverex.Options.MousePage mousePage;
		private System.Windows.Forms.ToolTip toolTip1;
		public System.Windows.Forms.Button btnDefault;
		private VoicePage voicePage;
		/// <summary>
		/// Set only by UnloadContent; FormClosing reads it to keep the edited settings or restore
		/// the snapshot.
		/// </summary>
		private bool bCommit;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pagePanel = new System.Windows.Forms.Panel();
			this.tabList = new System.Windows.Forms.ListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.indexPage = new IndexPage();
			this.fullscreenPage = new FullscreenPage();
			this.soundPage = new SoundPage();
			this.textPage = new TextPage();
			this.mousePage = new MousePage();
			this.confirmPage = new ConfirmPage();
			this.runningPage = new RunningPage();
			this.voicePage = new VoicePage();
			this.pagePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pagePanel
			// 
			this.pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pagePanel.AutoScroll = true;
			this.pagePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pagePanel.Controls.Add(this.voicePage);
			this.pagePanel.Controls.Add(this.indexPage);
			this.pagePanel.Controls.Add(this.fullscreenPage);
			this.pagePanel.Controls.Add(this.soundPage);
			this.pagePanel.Controls.Add(this.textPage);
			this.pagePanel.Controls.Add(this.mousePage);
			this.pagePanel.Controls.Add(this.confirmPage);
			this.pagePanel.Controls.Add(this.runningPage);
			this.pagePanel.Location = new System.Drawing.Point(103, 2);
			this.pagePanel.Name = "pagePanel";
			this.pagePanel.Size = new System.Drawing.Size(550, 406);
			this.pagePanel.TabIndex = 1;
			// 
			// tabList
			// 
			this.tabList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tabList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.tabList.Font = new System.Drawing.Font("MS UI Gothic", 10F);
			this.tabList.FormattingEnabled = true;
			this.tabList.ItemHeight = 24;
			this.tabList.Items.AddRange(new object[] {
            "インデックス",
            "ウィンドウ",
            "テキスト",
            "サウンド",
            "キャラクター",
            "マウス",
            "ゲームの動作"});
			this.tabList.Location = new System.Drawing.Point(1, 2);
			this.tabList.Name = "tabList";
			this.tabList.Size = new System.Drawing.Size(98, 268);
			this.tabList.TabIndex = 0;
			this.toolTip1.SetToolTip(this.tabList, "オプションを変更したい項目を選択します");
			this.tabList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabList_DrawItem);
			this.tabList.SelectedIndexChanged += new System.EventHandler(this.tabList_SelectedIndexChanged);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOk.Location = new System.Drawing.Point(387, 414);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(468, 414);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			this.toolTip1.SetToolTip(this.btnCancel, "設定を変更せずにダイアログを閉じます");
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnDefault
			// 
			this.btnDefault.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnDefault.Enabled = false;
			this.btnDefault.Location = new System.Drawing.Point(549, 414);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new System.Drawing.Size(75, 23);
			this.btnDefault.TabIndex = 4;
			this.btnDefault.Text = "デフォルト";
			this.toolTip1.SetToolTip(this.btnDefault, "製品出荷時の設定に戻します");
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// indexPage
			// 
			this.indexPage.AutoSize = true;
			this.indexPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.indexPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.indexPage.Location = new System.Drawing.Point(0, 0);
			this.indexPage.Margin = new System.Windows.Forms.Padding(4);
			this.indexPage.Name = "indexPage";
			this.indexPage.Size = new System.Drawing.Size(506, 333);
			this.indexPage.TabIndex = 0;
			// 
			// fullscreenPage
			// 
			this.fullscreenPage.AutoSize = true;
			this.fullscreenPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.fullscreenPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.fullscreenPage.Location = new System.Drawing.Point(0, 0);
			this.fullscreenPage.Margin = new System.Windows.Forms.Padding(4);
			this.fullscreenPage.Name = "fullscreenPage";
			this.fullscreenPage.Size = new System.Drawing.Size(532, 290);
			this.fullscreenPage.TabIndex = 0;
			// 
			// soundPage
			// 
			this.soundPage.AutoSize = true;
			this.soundPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.soundPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.soundPage.Location = new System.Drawing.Point(0, 0);
			this.soundPage.Margin = new System.Windows.Forms.Padding(4);
			this.soundPage.Name = "soundPage";
			this.soundPage.Size = new System.Drawing.Size(521, 349);
			this.soundPage.TabIndex = 0;
			// 
			// textPage
			// 
			this.textPage.AutoSize = true;
			this.textPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.textPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.textPage.Location = new System.Drawing.Point(0, 0);
			this.textPage.Margin = new System.Windows.Forms.Padding(4);
			this.textPage.Name = "textPage";
			this.textPage.Size = new System.Drawing.Size(517, 390);
			this.textPage.TabIndex = 1;
			// 
			// mousePage
			// 
			this.mousePage.AutoSize = true;
			this.mousePage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mousePage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.mousePage.Location = new System.Drawing.Point(0, 0);
			this.mousePage.Margin = new System.Windows.Forms.Padding(4);
			this.mousePage.Name = "mousePage";
			this.mousePage.Size = new System.Drawing.Size(507, 210);
			this.mousePage.TabIndex = 2;
			// 
			// confirmPage
			// 
			this.confirmPage.AutoSize = true;
			this.confirmPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.confirmPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.confirmPage.Location = new System.Drawing.Point(0, 0);
			this.confirmPage.Margin = new System.Windows.Forms.Padding(4);
			this.confirmPage.Name = "confirmPage";
			this.confirmPage.Size = new System.Drawing.Size(506, 197);
			this.confirmPage.TabIndex = 2;
			// 
			// runningPage
			// 
			this.runningPage.AutoSize = true;
			this.runningPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.runningPage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.runningPage.Location = new System.Drawing.Point(0, 0);
			this.runningPage.Margin = new System.Windows.Forms.Padding(4);
			this.runningPage.Name = "runningPage";
			this.runningPage.Size = new System.Drawing.Size(459, 330);
			this.runningPage.TabIndex = 2;
			// 
			// voicePage
			// 
			this.voicePage.AutoSize = true;
			this.voicePage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.voicePage.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.voicePage.Location = new System.Drawing.Point(0, -2);
			this.voicePage.Name = "voicePage";
			this.voicePage.Size = new System.Drawing.Size(487, 25);
			this.voicePage.TabIndex = 3;
			// 
			// OptionForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(654, 444);
			this.Controls.Add(this.btnDefault);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabList);
			this.Controls.Add(this.pagePanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionForm_FormClosing);
			this.pagePanel.ResumeLayout(false);
			this.pagePanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cast directly to and from tabList.SelectedIndex, so the list items must be ordered by
		/// the enum's numeric values.
		/// </summary>
		private OptionPage currentPage = OptionPage.FullscreenPage;
		public OptionPage CurrentPage
		{
			get { return this.currentPage; }
			set
			{
				this.currentPage = value;
				this.pagePanel.SuspendLayout();
				// A value that matches no case leaves this null, and the loop below then hides
				// every page.
				System.Windows.Forms.Control currentPageControl = null;
				switch(this.currentPage)
				{
					case Dalverex.Options.OptionPage.IndexPage:
						this.indexPage.Visible = true;
						currentPageControl = this.indexPage;
						break;
					case Dalverex.Options.OptionPage.FullscreenPage:
						this.fullscreenPage.Visible = true;
						currentPageControl = this.fullscreenPage;
						break;
					case Dalverex.Options.OptionPage.SoundPage:
						this.soundPage.Visible = true;
						currentPageControl = this.soundPage;
						break;
					case Dalverex.Options.OptionPage.VoicePage:
						this.voicePage.Visible = true;
						currentPageControl = this.voicePage;
						break;
					case Dalverex.Options.OptionPage.TextPage:
						this.textPage.Visible = true;
						currentPageControl = this.textPage;
						break;
					case Dalverex.Options.OptionPage.MousePage:
						this.mousePage.Visible = true;
						currentPageControl = this.mousePage;
						break;
					case Dalverex.Options.OptionPage.ConfirmPage:
						this.confirmPage.Visible = true;
						currentPageControl = this.confirmPage;
						break;
					case Dalverex.Options.OptionPage.RunningPage:
						this.runningPage.Visible = true;
						currentPageControl = this.runningPage;
						break;
				}
				foreach(System.Windows.Forms.Control c in this.pagePanel.Controls)
				{
					if(c != currentPageControl)
						c.Visible = false;
				}
				this.pagePanel.ResumeLayout();
				// Moves the list highlight when the page is set from code; coming from
				// tabList_SelectedIndexChanged, the index already has this value.
				this.tabList.SelectedIndex = (int)this.currentPage;
			}
		}

		public OptionForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Raises SelectedIndexChanged, which runs the CurrentPage setter and shows the page
			// for enum value 0.
			this.tabList.SelectedIndex = 0;

			// Taken before any page can change Config.Current, so that a closing without a commit
			// can restore it.
			Config.BackupCurrent();
		}

		private void tabList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.CurrentPage = (Dalverex.Options.OptionPage)this.tabList.SelectedIndex;
		}

		/// <summary>
		/// Fills every page except indexPage; the constructor does not call this.
		/// </summary>
		public void LoadContent()
		{
			this.fullscreenPage.LoadContent();
			this.soundPage.LoadContent();
			this.voicePage.LoadContent();
			this.textPage.LoadContent();
			this.mousePage.LoadContent();
			this.confirmPage.LoadContent();
			this.runningPage.LoadContent();
		}

		public void UnloadContent()
		{
			this.fullscreenPage.UnloadContent();
			// Passes true here and false on the discard path in FormClosing.
			this.soundPage.UnloadContent(true);
			this.voicePage.UnloadContent();
			this.textPage.UnloadContent();
			this.mousePage.UnloadContent();
			this.confirmPage.UnloadContent();
			this.runningPage.UnloadContent();

			this.bCommit = true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// UnloadContent must run before DialogResult and Close so that bCommit is already set
			// when FormClosing fires (Mono raises it as soon as DialogResult is set).
			this.UnloadContent();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OptionForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Reached with bCommit false by Cancel, Escape, the close box, or any close that
			// UnloadContent did not precede.
			if(!this.bCommit)
			{
				this.soundPage.UnloadContent(false);
				Config.RebackCurrent();
			}
		}

		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			// Puts the defaults into Config.Current, then reloads the pages so they show them;
			// bCommit is not set, so a later Cancel still restores the snapshot.
			Config.SetDefault2Current();
			Config.Initialize();
			this.LoadContent();
		}

		private void tabList_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// The list uses OwnerDrawFixed, so text is painted here; Index is -1 when there is no
			// item, and then only the background and focus rectangle are drawn.
			e.DrawBackground();
			if (e.Index > -1)
			{
				using(System.Drawing.Brush brush = new System.Drawing.SolidBrush(e.ForeColor))
				{
					string strDrawText = (string)this.tabList.Items[e.Index];
					System.Drawing.Rectangle rect = e.Bounds;
					// Insets the text 3 pixels right and 5 down inside each 24-pixel item.
					rect.Offset(3, 5);
					e.Graphics.DrawString(strDrawText, this.tabList.Font, brush, rect);
				}
			}
			e.DrawFocusRectangle();
		}
	}
}
