namespace dalverex_sample
{
	partial class MainForm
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
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.userControl1 = new Dalverex.Forms.GameView();
			this.menuStrip1 = new Dalverex.Forms.AutoHideMenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quickSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quickLoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.backToTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showWindowedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showMaximizedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showFullscreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showFullscreen2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.windowSizeToolStripMenuItem = new Dalverex.Forms.ToolStripParentMenuItem();
			this.originalSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fixSizeToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.to640x480ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to800x600ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to960x720ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to1000x750ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to1200x900ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to1400x1050ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.to1600x1200ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.customSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fullscreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fixedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nearestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.viewTopMostToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sceneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.autoModeToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.skipModeToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.skipToNextSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.backToPrevSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.soundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bgmToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.soundEffectToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.voiceToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.textSpeedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.slowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.instantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.autoWaitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.littleShortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.normalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.littleLongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.longToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.skipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.historyToolStripMenuItem = new Dalverex.Forms.CheckBoxToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.readmeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.systemInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.callGCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendMailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewHPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.viewInstallFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewUserFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.openSupportToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.environmentWorkaroundsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.multiMonitorAutoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.multiMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.multiMonitorSelectPrimaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.multiMonitorAlwaysNoChangeResolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.changeResolutionMethodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.waitForVSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.banAutoMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.changeMethodForMouseWheelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.banGamePadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.versionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.timOpacity = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// userControl1
			// 
			this.userControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.userControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userControl1.Location = new System.Drawing.Point(0, 0);
			this.userControl1.Name = "userControl1";
			this.userControl1.Size = new System.Drawing.Size(640, 454);
			this.userControl1.TabIndex = 0;
			this.userControl1.MouseLeave += new System.EventHandler(this.userControl1_MouseLeave);
			this.userControl1.MouseEnter += new System.EventHandler(this.userControl1_MouseEnter);
			// 
			// menuStrip1
			// 
			this.menuStrip1.AutoHide = false;
			this.menuStrip1.AutoHideTime = 500;
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.sceneToolStripMenuItem,
				this.soundToolStripMenuItem,
				this.textToolStripMenuItem,
				this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(640, 26);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.MenuDeactivate += new System.EventHandler(this.menuStrip1_MenuDeactivate);
			this.menuStrip1.MenuActivate += new System.EventHandler(this.menuStrip1_MenuActivate);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.saveToolStripMenuItem,
				this.loadToolStripMenuItem,
				this.quickSaveToolStripMenuItem,
				this.quickLoadToolStripMenuItem,
				this.toolStripSeparator1,
				this.backToTitleToolStripMenuItem,
				this.toolStripSeparator2,
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			this.fileToolStripMenuItem.Text = "ファイル(&F)";
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.saveToolStripMenuItem.Text = "セーブ(&S)";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// loadToolStripMenuItem
			// 
			this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
			this.loadToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.loadToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.loadToolStripMenuItem.Text = "ロード(&L)";
			this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
			// 
			// quickSaveToolStripMenuItem
			// 
			this.quickSaveToolStripMenuItem.Name = "quickSaveToolStripMenuItem";
			this.quickSaveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.quickSaveToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.quickSaveToolStripMenuItem.Text = "クイックセーブ(&Q)";
			this.quickSaveToolStripMenuItem.Click += new System.EventHandler(this.quickSaveToolStripMenuItem_Click);
			// 
			// quickLoadToolStripMenuItem
			// 
			this.quickLoadToolStripMenuItem.Name = "quickLoadToolStripMenuItem";
			this.quickLoadToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.quickLoadToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.quickLoadToolStripMenuItem.Text = "クイックロード(&P)";
			this.quickLoadToolStripMenuItem.Click += new System.EventHandler(this.quickLoadToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(203, 6);
			// 
			// backToTitleToolStripMenuItem
			// 
			this.backToTitleToolStripMenuItem.Name = "backToTitleToolStripMenuItem";
			this.backToTitleToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.backToTitleToolStripMenuItem.Text = "タイトルに戻る(&T)";
			this.backToTitleToolStripMenuItem.Click += new System.EventHandler(this.backToTitleToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(203, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
			this.exitToolStripMenuItem.Text = "終了(&X)\u3000\u3000\u3000\u3000Alt+F4";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.showWindowedToolStripMenuItem,
				this.showMaximizedToolStripMenuItem,
				this.showFullscreenToolStripMenuItem,
				this.showFullscreen2ToolStripMenuItem,
				this.toolStripSeparator3,
				this.windowSizeToolStripMenuItem,
				this.fullscreenToolStripMenuItem,
				this.toolStripSeparator16,
				this.viewTopMostToolStripMenuItem,
				this.optionsToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(62, 22);
			this.viewToolStripMenuItem.Text = "表示(&V)";
			// 
			// showWindowedToolStripMenuItem
			// 
			this.showWindowedToolStripMenuItem.Checked = true;
			this.showWindowedToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showWindowedToolStripMenuItem.Name = "showWindowedToolStripMenuItem";
			this.showWindowedToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F9;
			this.showWindowedToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.showWindowedToolStripMenuItem.Text = "ウィンドウ表示(&W)";
			this.showWindowedToolStripMenuItem.ToolTipText = "ウィンドウ表示でゲームを動作させます";
			this.showWindowedToolStripMenuItem.Click += new System.EventHandler(this.windowedToolStripMenuItem_Click);
			// 
			// showMaximizedToolStripMenuItem
			// 
			this.showMaximizedToolStripMenuItem.Name = "showMaximizedToolStripMenuItem";
			this.showMaximizedToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
			this.showMaximizedToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.showMaximizedToolStripMenuItem.Text = "最大化表示(&M)";
			this.showMaximizedToolStripMenuItem.ToolTipText = "最大化表示でゲームを動作させます";
			this.showMaximizedToolStripMenuItem.Click += new System.EventHandler(this.maximizedToolStripMenuItem_Click);
			// 
			// showFullscreenToolStripMenuItem
			// 
			this.showFullscreenToolStripMenuItem.Image = Dalverex.Options.Properties.Resources.fullscreen;
			this.showFullscreenToolStripMenuItem.Name = "showFullscreenToolStripMenuItem";
			this.showFullscreenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
			this.showFullscreenToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.showFullscreenToolStripMenuItem.Text = "フルスクリーン表示(&F)";
			this.showFullscreenToolStripMenuItem.ToolTipText = "ディスプレイ全体にゲーム画面を表示させます。\n設定によっては解像度が変更される場合があります";
			this.showFullscreenToolStripMenuItem.Click += new System.EventHandler(this.fullscreenToolStripMenuItem_Click);
			// 
			// showFullscreen2ToolStripMenuItem
			// 
			this.showFullscreen2ToolStripMenuItem.Name = "showFullscreen2ToolStripMenuItem";
			this.showFullscreen2ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Enter;
			this.showFullscreen2ToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.showFullscreen2ToolStripMenuItem.Text = "showFullscreen2";
			this.showFullscreen2ToolStripMenuItem.Visible = false;
			this.showFullscreen2ToolStripMenuItem.Click += new System.EventHandler(this.fullscreenToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(233, 6);
			// 
			// windowSizeToolStripMenuItem
			// 
			this.windowSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.originalSizeToolStripMenuItem,
				this.fixSizeToolStripMenuItem,
				this.toolStripSeparator10,
				this.to640x480ToolStripMenuItem,
				this.to800x600ToolStripMenuItem,
				this.to960x720ToolStripMenuItem,
				this.to1000x750ToolStripMenuItem,
				this.to1200x900ToolStripMenuItem,
				this.to1400x1050ToolStripMenuItem,
				this.to1600x1200ToolStripMenuItem,
				this.toolStripSeparator12,
				this.customSizeToolStripMenuItem});
			this.windowSizeToolStripMenuItem.Name = "windowSizeToolStripMenuItem";
			this.windowSizeToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.windowSizeToolStripMenuItem.Text = "ウィンドウ表示時サイズ(&S)";
			// 
			// originalSizeToolStripMenuItem
			// 
			this.originalSizeToolStripMenuItem.Checked = true;
			this.originalSizeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.originalSizeToolStripMenuItem.Name = "originalSizeToolStripMenuItem";
			this.originalSizeToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.originalSizeToolStripMenuItem.Text = "標準：等倍サイズ 800x600(&D)";
			this.originalSizeToolStripMenuItem.ToolTipText = "製品出荷時の大きさでゲーム画面を表示します";
			this.originalSizeToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// fixSizeToolStripMenuItem
			// 
			this.fixSizeToolStripMenuItem.Name = "fixSizeToolStripMenuItem";
			this.fixSizeToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.fixSizeToolStripMenuItem.Text = "現在のサイズで固定する(&F)";
			this.fixSizeToolStripMenuItem.ToolTipText = "ウィンドウの枠をつまんで大きさを変更できないようにします";
			this.fixSizeToolStripMenuItem.Click += new System.EventHandler(this.fixSizeToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(241, 6);
			// 
			// to640x480ToolStripMenuItem
			// 
			this.to640x480ToolStripMenuItem.Name = "to640x480ToolStripMenuItem";
			this.to640x480ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to640x480ToolStripMenuItem.Text = "640 x 480(&0)";
			this.to640x480ToolStripMenuItem.ToolTipText = "800x600ではウィンドウが大きすぎる、または描画が重い場合はこちらを選択してください";
			this.to640x480ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to800x600ToolStripMenuItem
			// 
			this.to800x600ToolStripMenuItem.Enabled = false;
			this.to800x600ToolStripMenuItem.Name = "to800x600ToolStripMenuItem";
			this.to800x600ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to800x600ToolStripMenuItem.Text = "800 x 600(&1)";
			this.to800x600ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to960x720ToolStripMenuItem
			// 
			this.to960x720ToolStripMenuItem.Name = "to960x720ToolStripMenuItem";
			this.to960x720ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to960x720ToolStripMenuItem.Text = "960 x 720(&2)";
			this.to960x720ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to1000x750ToolStripMenuItem
			// 
			this.to1000x750ToolStripMenuItem.Name = "to1000x750ToolStripMenuItem";
			this.to1000x750ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to1000x750ToolStripMenuItem.Text = "1000 x 750(&3)";
			this.to1000x750ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to1200x900ToolStripMenuItem
			// 
			this.to1200x900ToolStripMenuItem.Name = "to1200x900ToolStripMenuItem";
			this.to1200x900ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to1200x900ToolStripMenuItem.Text = "1200 x 900(&4)";
			this.to1200x900ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to1400x1050ToolStripMenuItem
			// 
			this.to1400x1050ToolStripMenuItem.Name = "to1400x1050ToolStripMenuItem";
			this.to1400x1050ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to1400x1050ToolStripMenuItem.Text = "1400 x 1050(&5)";
			this.to1400x1050ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// to1600x1200ToolStripMenuItem
			// 
			this.to1600x1200ToolStripMenuItem.Name = "to1600x1200ToolStripMenuItem";
			this.to1600x1200ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.to1600x1200ToolStripMenuItem.Text = "1600 x 1200(&6)";
			this.to1600x1200ToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(241, 6);
			// 
			// customSizeToolStripMenuItem
			// 
			this.customSizeToolStripMenuItem.Name = "customSizeToolStripMenuItem";
			this.customSizeToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.customSizeToolStripMenuItem.Text = "カスタム(&C)";
			this.customSizeToolStripMenuItem.Click += new System.EventHandler(this.OnChangeGameSize_Click);
			// 
			// fullscreenToolStripMenuItem
			// 
			this.fullscreenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fixedToolStripMenuItem,
				this.nearestToolStripMenuItem});
			this.fullscreenToolStripMenuItem.Name = "fullscreenToolStripMenuItem";
			this.fullscreenToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.fullscreenToolStripMenuItem.Text = "フルスクリーン時解像度(&R)";
			// 
			// fixedToolStripMenuItem
			// 
			this.fixedToolStripMenuItem.Checked = true;
			this.fixedToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.fixedToolStripMenuItem.Name = "fixedToolStripMenuItem";
			this.fixedToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.fixedToolStripMenuItem.Text = "解像度を変えない(&O)";
			this.fixedToolStripMenuItem.Click += new System.EventHandler(this.fixedToolStripMenuItem_Click);
			// 
			// nearestToolStripMenuItem
			// 
			this.nearestToolStripMenuItem.Name = "nearestToolStripMenuItem";
			this.nearestToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.nearestToolStripMenuItem.Text = "指定した解像度に変更(&N)(800x600)";
			this.nearestToolStripMenuItem.Click += new System.EventHandler(this.nearestToolStripMenuItem_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(233, 6);
			// 
			// viewTopMostToolStripMenuItem
			// 
			this.viewTopMostToolStripMenuItem.Name = "viewTopMostToolStripMenuItem";
			this.viewTopMostToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.viewTopMostToolStripMenuItem.Text = "常に手前に表示する(&T)";
			this.viewTopMostToolStripMenuItem.Click += new System.EventHandler(this.viewTopMostToolStripMenuItem_Click);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Image = Dalverex.Options.Properties.Resources.Config;
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
			this.optionsToolStripMenuItem.Text = "オプション(&O)";
			// 
			// sceneToolStripMenuItem
			// 
			this.sceneToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.autoModeToolStripMenuItem,
				this.skipModeToolStripMenuItem,
				this.toolStripSeparator4,
				this.skipToNextSelectionToolStripMenuItem,
				this.backToPrevSelectionToolStripMenuItem});
			this.sceneToolStripMenuItem.Name = "sceneToolStripMenuItem";
			this.sceneToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.sceneToolStripMenuItem.Text = "ゲーム進行(&M)";
			// 
			// autoModeToolStripMenuItem
			// 
			this.autoModeToolStripMenuItem.Name = "autoModeToolStripMenuItem";
			this.autoModeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.autoModeToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.autoModeToolStripMenuItem.Text = "オートプレイ(&A)";
			this.autoModeToolStripMenuItem.Click += new System.EventHandler(this.autoModeToolStripMenuItem_Click);
			// 
			// skipModeToolStripMenuItem
			// 
			this.skipModeToolStripMenuItem.Name = "skipModeToolStripMenuItem";
			this.skipModeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
			this.skipModeToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.skipModeToolStripMenuItem.Text = "メッセージスキップ(&S)";
			this.skipModeToolStripMenuItem.Click += new System.EventHandler(this.skipModeToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(221, 6);
			this.toolStripSeparator4.Visible = false;
			// 
			// skipToNextSelectionToolStripMenuItem
			// 
			this.skipToNextSelectionToolStripMenuItem.Name = "skipToNextSelectionToolStripMenuItem";
			this.skipToNextSelectionToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.skipToNextSelectionToolStripMenuItem.Text = "次の選択肢に進む(&N)";
			this.skipToNextSelectionToolStripMenuItem.Visible = false;
			// 
			// backToPrevSelectionToolStripMenuItem
			// 
			this.backToPrevSelectionToolStripMenuItem.Name = "backToPrevSelectionToolStripMenuItem";
			this.backToPrevSelectionToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.backToPrevSelectionToolStripMenuItem.Text = "前の選択肢に戻る(&B)";
			this.backToPrevSelectionToolStripMenuItem.Visible = false;
			// 
			// soundToolStripMenuItem
			// 
			this.soundToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.bgmToolStripMenuItem,
				this.soundEffectToolStripMenuItem,
				this.voiceToolStripMenuItem});
			this.soundToolStripMenuItem.Name = "soundToolStripMenuItem";
			this.soundToolStripMenuItem.Size = new System.Drawing.Size(86, 22);
			this.soundToolStripMenuItem.Text = "サウンド(&S)";
			// 
			// bgmToolStripMenuItem
			// 
			this.bgmToolStripMenuItem.Checked = true;
			this.bgmToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bgmToolStripMenuItem.Name = "bgmToolStripMenuItem";
			this.bgmToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.bgmToolStripMenuItem.Text = "BGM(&B)";
			this.bgmToolStripMenuItem.Click += new System.EventHandler(this.bgmToolStripMenuItem_Click);
			// 
			// soundEffectToolStripMenuItem
			// 
			this.soundEffectToolStripMenuItem.Checked = true;
			this.soundEffectToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.soundEffectToolStripMenuItem.Name = "soundEffectToolStripMenuItem";
			this.soundEffectToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.soundEffectToolStripMenuItem.Text = "効果音(&E)";
			this.soundEffectToolStripMenuItem.Click += new System.EventHandler(this.soundEffectToolStripMenuItem_Click);
			// 
			// voiceToolStripMenuItem
			// 
			this.voiceToolStripMenuItem.Checked = true;
			this.voiceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.voiceToolStripMenuItem.Name = "voiceToolStripMenuItem";
			this.voiceToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
			this.voiceToolStripMenuItem.Text = "音声(&V)";
			this.voiceToolStripMenuItem.Click += new System.EventHandler(this.voiceToolStripMenuItem_Click);
			// 
			// textToolStripMenuItem
			// 
			this.textToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.textSpeedToolStripMenuItem,
				this.autoWaitToolStripMenuItem,
				this.toolStripSeparator9,
				this.skipToolStripMenuItem,
				this.changeFontToolStripMenuItem,
				this.toolStripSeparator15,
				this.historyToolStripMenuItem});
			this.textToolStripMenuItem.Name = "textToolStripMenuItem";
			this.textToolStripMenuItem.Size = new System.Drawing.Size(86, 22);
			this.textToolStripMenuItem.Text = "テキスト(&T)";
			// 
			// textSpeedToolStripMenuItem
			// 
			this.textSpeedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.slowToolStripMenuItem,
				this.normalToolStripMenuItem,
				this.fastToolStripMenuItem,
				this.instantToolStripMenuItem});
			this.textSpeedToolStripMenuItem.Name = "textSpeedToolStripMenuItem";
			this.textSpeedToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.textSpeedToolStripMenuItem.Text = "表示速度(&C)";
			// 
			// slowToolStripMenuItem
			// 
			this.slowToolStripMenuItem.Name = "slowToolStripMenuItem";
			this.slowToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.slowToolStripMenuItem.Text = "遅い(&1)";
			this.slowToolStripMenuItem.Click += new System.EventHandler(this.OnChangeTextSpeed_Click);
			// 
			// normalToolStripMenuItem
			// 
			this.normalToolStripMenuItem.Checked = true;
			this.normalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
			this.normalToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.normalToolStripMenuItem.Text = "普通(&2)";
			this.normalToolStripMenuItem.Click += new System.EventHandler(this.OnChangeTextSpeed_Click);
			// 
			// fastToolStripMenuItem
			// 
			this.fastToolStripMenuItem.Name = "fastToolStripMenuItem";
			this.fastToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.fastToolStripMenuItem.Text = "速い(&3)";
			this.fastToolStripMenuItem.Click += new System.EventHandler(this.OnChangeTextSpeed_Click);
			// 
			// instantToolStripMenuItem
			// 
			this.instantToolStripMenuItem.Name = "instantToolStripMenuItem";
			this.instantToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.instantToolStripMenuItem.Text = "瞬間(&4)";
			this.instantToolStripMenuItem.Click += new System.EventHandler(this.OnChangeTextSpeed_Click);
			// 
			// autoWaitToolStripMenuItem
			// 
			this.autoWaitToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.shortToolStripMenuItem,
				this.littleShortToolStripMenuItem,
				this.normalToolStripMenuItem1,
				this.littleLongToolStripMenuItem,
				this.longToolStripMenuItem});
			this.autoWaitToolStripMenuItem.Name = "autoWaitToolStripMenuItem";
			this.autoWaitToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.autoWaitToolStripMenuItem.Text = "オート待ち時間(&D)";
			// 
			// shortToolStripMenuItem
			// 
			this.shortToolStripMenuItem.Name = "shortToolStripMenuItem";
			this.shortToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.shortToolStripMenuItem.Text = "短い(&1)";
			this.shortToolStripMenuItem.Click += new System.EventHandler(this.OnChangeAutoPlaySpeed_Click);
			// 
			// littleShortToolStripMenuItem
			// 
			this.littleShortToolStripMenuItem.Name = "littleShortToolStripMenuItem";
			this.littleShortToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.littleShortToolStripMenuItem.Text = "やや短い(&2)";
			this.littleShortToolStripMenuItem.Click += new System.EventHandler(this.OnChangeAutoPlaySpeed_Click);
			// 
			// normalToolStripMenuItem1
			// 
			this.normalToolStripMenuItem1.Checked = true;
			this.normalToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.normalToolStripMenuItem1.Name = "normalToolStripMenuItem1";
			this.normalToolStripMenuItem1.Size = new System.Drawing.Size(141, 22);
			this.normalToolStripMenuItem1.Text = "普通(&3)";
			this.normalToolStripMenuItem1.Click += new System.EventHandler(this.OnChangeAutoPlaySpeed_Click);
			// 
			// littleLongToolStripMenuItem
			// 
			this.littleLongToolStripMenuItem.Name = "littleLongToolStripMenuItem";
			this.littleLongToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.littleLongToolStripMenuItem.Text = "やや長い(&4)";
			this.littleLongToolStripMenuItem.Click += new System.EventHandler(this.OnChangeAutoPlaySpeed_Click);
			// 
			// longToolStripMenuItem
			// 
			this.longToolStripMenuItem.Name = "longToolStripMenuItem";
			this.longToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.longToolStripMenuItem.Text = "長い(&5)";
			this.longToolStripMenuItem.Click += new System.EventHandler(this.OnChangeAutoPlaySpeed_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(198, 6);
			// 
			// skipToolStripMenuItem
			// 
			this.skipToolStripMenuItem.Name = "skipToolStripMenuItem";
			this.skipToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.skipToolStripMenuItem.Text = "未読台詞スキップ(&I)";
			this.skipToolStripMenuItem.Visible = false;
			// 
			// changeFontToolStripMenuItem
			// 
			this.changeFontToolStripMenuItem.Name = "changeFontToolStripMenuItem";
			this.changeFontToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.changeFontToolStripMenuItem.Text = "フォント変更(&F)";
			this.changeFontToolStripMenuItem.Click += new System.EventHandler(this.changeFontToolStripMenuItem_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(198, 6);
			// 
			// historyToolStripMenuItem
			// 
			this.historyToolStripMenuItem.Name = "historyToolStripMenuItem";
			this.historyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
			this.historyToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.historyToolStripMenuItem.Text = "テキスト履歴画面";
			this.historyToolStripMenuItem.Click += new System.EventHandler(this.historyToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.viewHelpToolStripMenuItem,
				this.readmeToolStripMenuItem,
				this.systemInfoToolStripMenuItem,
				this.callGCToolStripMenuItem,
				this.sendMailToolStripMenuItem,
				this.viewHPToolStripMenuItem,
				this.toolStripSeparator6,
				this.viewInstallFolderToolStripMenuItem,
				this.viewUserFolderToolStripMenuItem,
				this.toolStripSeparator7,
				this.openSupportToolToolStripMenuItem,
				this.environmentWorkaroundsToolStripMenuItem,
				this.toolStripSeparator8,
				this.versionsToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(75, 22);
			this.helpToolStripMenuItem.Text = "ヘルプ(&H)";
			// 
			// viewHelpToolStripMenuItem
			// 
			this.viewHelpToolStripMenuItem.Name = "viewHelpToolStripMenuItem";
			this.viewHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.viewHelpToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.viewHelpToolStripMenuItem.Text = "ヘルプを開く(&H)";
			this.viewHelpToolStripMenuItem.Click += new System.EventHandler(this.viewHelpToolStripMenuItem_Click);
			// 
			// readmeToolStripMenuItem
			// 
			this.readmeToolStripMenuItem.Name = "readmeToolStripMenuItem";
			this.readmeToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.readmeToolStripMenuItem.Text = "Readmeを開く(&R)";
			this.readmeToolStripMenuItem.Click += new System.EventHandler(this.readmeToolStripMenuItem_Click);
			// 
			// systemInfoToolStripMenuItem
			// 
			this.systemInfoToolStripMenuItem.Name = "systemInfoToolStripMenuItem";
			this.systemInfoToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.systemInfoToolStripMenuItem.Text = "詳細情報(&D)";
			this.systemInfoToolStripMenuItem.Click += new System.EventHandler(this.systemInfoToolStripMenuItem_Click);
			// 
			// callGCToolStripMenuItem
			// 
			this.callGCToolStripMenuItem.Name = "callGCToolStripMenuItem";
			this.callGCToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.callGCToolStripMenuItem.Text = "ガベージコレクションの呼び出し(&G)";
			this.callGCToolStripMenuItem.Visible = false;
			this.callGCToolStripMenuItem.Click += new System.EventHandler(this.callGCToolStripMenuItem_Click);
			// 
			// sendMailToolStripMenuItem
			// 
			this.sendMailToolStripMenuItem.Name = "sendMailToolStripMenuItem";
			this.sendMailToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.sendMailToolStripMenuItem.Text = "サポートメールを送る(&M)";
			this.sendMailToolStripMenuItem.Click += new System.EventHandler(this.sendMailToolStripMenuItem_Click);
			// 
			// viewHPToolStripMenuItem
			// 
			this.viewHPToolStripMenuItem.Name = "viewHPToolStripMenuItem";
			this.viewHPToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.viewHPToolStripMenuItem.Text = "WEBサイトを開く(&W)";
			this.viewHPToolStripMenuItem.Click += new System.EventHandler(this.viewHPToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(272, 6);
			// 
			// viewInstallFolderToolStripMenuItem
			// 
			this.viewInstallFolderToolStripMenuItem.Name = "viewInstallFolderToolStripMenuItem";
			this.viewInstallFolderToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.viewInstallFolderToolStripMenuItem.Text = "インストールフォルダを開く(&I)";
			this.viewInstallFolderToolStripMenuItem.Click += new System.EventHandler(this.viewInstallFolderToolStripMenuItem_Click);
			// 
			// viewUserFolderToolStripMenuItem
			// 
			this.viewUserFolderToolStripMenuItem.Name = "viewUserFolderToolStripMenuItem";
			this.viewUserFolderToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.viewUserFolderToolStripMenuItem.Text = "ユーザーフォルダを開く(&U)";
			this.viewUserFolderToolStripMenuItem.Click += new System.EventHandler(this.viewUserFolderToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(272, 6);
			this.toolStripSeparator7.Visible = false;
			// 
			// openSupportToolToolStripMenuItem
			// 
			this.openSupportToolToolStripMenuItem.Name = "openSupportToolToolStripMenuItem";
			this.openSupportToolToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.openSupportToolToolStripMenuItem.Text = "サポートツールを起動(&S)";
			this.openSupportToolToolStripMenuItem.Visible = false;
			// 
			// environmentWorkaroundsToolStripMenuItem
			// 
			this.environmentWorkaroundsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.multiMonitorAutoToolStripMenuItem,
				this.multiMonitorToolStripMenuItem,
				this.multiMonitorSelectPrimaryToolStripMenuItem,
				this.multiMonitorAlwaysNoChangeResolutionToolStripMenuItem,
				this.toolStripSeparator13,
				this.changeResolutionMethodToolStripMenuItem,
				this.waitForVSyncToolStripMenuItem,
				this.toolStripSeparator14,
				this.banAutoMouseToolStripMenuItem,
				this.changeMethodForMouseWheelToolStripMenuItem,
				this.banGamePadToolStripMenuItem});
			this.environmentWorkaroundsToolStripMenuItem.Name = "environmentWorkaroundsToolStripMenuItem";
			this.environmentWorkaroundsToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.environmentWorkaroundsToolStripMenuItem.Text = "環境依存の不具合回避(&T)";
			this.environmentWorkaroundsToolStripMenuItem.Visible = false;
			// 
			// multiMonitorAutoToolStripMenuItem
			// 
			this.multiMonitorAutoToolStripMenuItem.Name = "multiMonitorAutoToolStripMenuItem";
			this.multiMonitorAutoToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.multiMonitorAutoToolStripMenuItem.Text = "[複数モニタ全画面] 自動設定";
			// 
			// multiMonitorToolStripMenuItem
			// 
			this.multiMonitorToolStripMenuItem.Name = "multiMonitorToolStripMenuItem";
			this.multiMonitorToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.multiMonitorToolStripMenuItem.Text = "[複数モニタ全画面] 常にプライマリを使用";
			// 
			// multiMonitorSelectPrimaryToolStripMenuItem
			// 
			this.multiMonitorSelectPrimaryToolStripMenuItem.Name = "multiMonitorSelectPrimaryToolStripMenuItem";
			this.multiMonitorSelectPrimaryToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.multiMonitorSelectPrimaryToolStripMenuItem.Text = "[複数モニタ全画面] プライマリかどうかで選択";
			// 
			// multiMonitorAlwaysNoChangeResolutionToolStripMenuItem
			// 
			this.multiMonitorAlwaysNoChangeResolutionToolStripMenuItem.Name = "multiMonitorAlwaysNoChangeResolutionToolStripMenuItem";
			this.multiMonitorAlwaysNoChangeResolutionToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.multiMonitorAlwaysNoChangeResolutionToolStripMenuItem.Text = "[複数モニタ全画面] 常に擬似最大化表示";
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(327, 6);
			// 
			// changeResolutionMethodToolStripMenuItem
			// 
			this.changeResolutionMethodToolStripMenuItem.Name = "changeResolutionMethodToolStripMenuItem";
			this.changeResolutionMethodToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.changeResolutionMethodToolStripMenuItem.Text = "解像度切り替えの方法を変更";
			// 
			// waitForVSyncToolStripMenuItem
			// 
			this.waitForVSyncToolStripMenuItem.Name = "waitForVSyncToolStripMenuItem";
			this.waitForVSyncToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.waitForVSyncToolStripMenuItem.Text = "画面更新に垂直同期を待つ";
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(327, 6);
			// 
			// banAutoMouseToolStripMenuItem
			// 
			this.banAutoMouseToolStripMenuItem.Name = "banAutoMouseToolStripMenuItem";
			this.banAutoMouseToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.banAutoMouseToolStripMenuItem.Text = "マウスカーソルの自動移動を禁止";
			// 
			// changeMethodForMouseWheelToolStripMenuItem
			// 
			this.changeMethodForMouseWheelToolStripMenuItem.Name = "changeMethodForMouseWheelToolStripMenuItem";
			this.changeMethodForMouseWheelToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.changeMethodForMouseWheelToolStripMenuItem.Text = "マウスホイールの取得方法を変更";
			// 
			// banGamePadToolStripMenuItem
			// 
			this.banGamePadToolStripMenuItem.Name = "banGamePadToolStripMenuItem";
			this.banGamePadToolStripMenuItem.Size = new System.Drawing.Size(330, 22);
			this.banGamePadToolStripMenuItem.Text = "ゲームパッドの使用禁止";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(272, 6);
			// 
			// versionsToolStripMenuItem
			// 
			this.versionsToolStripMenuItem.Name = "versionsToolStripMenuItem";
			this.versionsToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
			this.versionsToolStripMenuItem.Text = "バージョン情報(&V)";
			this.versionsToolStripMenuItem.Click += new System.EventHandler(this.versionsToolStripMenuItem_Click);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.DimGray;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.userControl1);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(640, 454);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(640, 480);
			this.toolStripContainer1.TabIndex = 1;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
			// 
			// fontDialog1
			// 
			this.fontDialog1.AllowScriptChange = false;
			this.fontDialog1.AllowVerticalFonts = false;
			this.fontDialog1.Font = new System.Drawing.Font("HG丸ｺﾞｼｯｸM-PRO", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.fontDialog1.FontMustExist = true;
			this.fontDialog1.MaxSize = 22;
			this.fontDialog1.MinSize = 22;
			this.fontDialog1.ScriptsOnly = true;
			this.fontDialog1.ShowEffects = false;
			// 
			// timOpacity
			// 
			this.timOpacity.Tick += new System.EventHandler(this.timOpacity_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.toolStripContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "Form1 ";
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
			this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
			this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
			this.ClientSizeChanged += new System.EventHandler(this.MainForm_ClientSizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem quickSaveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem quickLoadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backToTitleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showWindowedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showMaximizedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showFullscreenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem originalSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to640x480ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to800x600ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to960x720ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to1000x750ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to1200x900ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to1400x1050ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem to1600x1200ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem customSizeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fullscreenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fixedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nearestToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sceneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem skipToNextSelectionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backToPrevSelectionToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem soundToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem textSpeedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem slowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fastToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem autoWaitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem skipToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeFontToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shortToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem littleShortToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem littleLongToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem longToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewHelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem readmeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem systemInfoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewHPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewInstallFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewUserFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openSupportToolToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem environmentWorkaroundsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem multiMonitorAutoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem multiMonitorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem multiMonitorSelectPrimaryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem multiMonitorAlwaysNoChangeResolutionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeResolutionMethodToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem waitForVSyncToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem banAutoMouseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem changeMethodForMouseWheelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem banGamePadToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem versionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private Dalverex.Forms.CheckBoxToolStripMenuItem historyToolStripMenuItem;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		internal Dalverex.Forms.GameView userControl1;
		internal Dalverex.Forms.AutoHideMenuStrip menuStrip1;
		private System.Windows.Forms.ToolTip toolTip1;
		private Dalverex.Forms.CheckBoxToolStripMenuItem fixSizeToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem bgmToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem soundEffectToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem voiceToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private Dalverex.Forms.ToolStripParentMenuItem windowSizeToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem viewTopMostToolStripMenuItem;
		public System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem autoModeToolStripMenuItem;
		private Dalverex.Forms.CheckBoxToolStripMenuItem skipModeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showFullscreen2ToolStripMenuItem;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ToolStripMenuItem sendMailToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem callGCToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem instantToolStripMenuItem;
		private System.Windows.Forms.Timer timOpacity;
	}
}
