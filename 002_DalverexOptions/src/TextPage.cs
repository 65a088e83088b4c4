/*
 * An options page that edits text settings in Config.Current: the game font, skip and auto-play
 * flags, message frame opacity and two text waits. LoadContent copies the config into the
 * controls, dividing numeric values down to track bar steps, and UnloadContent writes the controls
 * back, multiplying the steps up again. Between those calls, the ValueChanged handlers refresh the
 * readout labels and the preview background. The font button checks the chosen font against
 * Config.Base.FontList.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	public class TextPage : UserControl
	{
		private IContainer components;

		private GroupBox groupBox1;

		private TrackBar trbMessageFrameOpacity;

		private Label label2;

		private Label label1;

		private Label label3;

		private ToolTip toolTip1;

		private Label lblFontTest;

		private Button btnChangeFont;

		private FontDialog fontDialog1;

		private Label lblFontName;

		private Label label4;

		private TrackBar trbTextWait;

		private GroupBox groupBox2;

		private Label label5;

		private TrackBar trbAutoPlayWaitForPage;

		private Label label6;

		private TrackBar trbAutoPlayWaitForLetter;

		private CheckBox cbxNoUseHighQualityText;

		private CheckBox cbxUseSimpleTextWithSac;

		private CheckBox cbxStopAutoPlayWithSelection;

		private GroupBox groupBox3;

		private CheckBox cbxStopTextSkipWithSelection;

		private CheckBox cbxForceTextSkip;

		private CheckBox cbxUseSimpleTextOnSkipping;

		private Label lblTextWait;

		private Label lblAutoPlayTextWait;

		private Label lblAutoPlayPageWait;

		private Label colorBoxBase;

		public CheckBox cbxUseCharacterTextColor;

		private LinkLabel linkToCharacters;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// components owns toolTip1, which InitializeComponent creates with it as container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbxUseSimpleTextOnSkipping = new System.Windows.Forms.CheckBox();
			this.cbxStopTextSkipWithSelection = new System.Windows.Forms.CheckBox();
			this.cbxForceTextSkip = new System.Windows.Forms.CheckBox();
			this.linkToCharacters = new System.Windows.Forms.LinkLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblAutoPlayTextWait = new System.Windows.Forms.Label();
			this.lblAutoPlayPageWait = new System.Windows.Forms.Label();
			this.cbxStopAutoPlayWithSelection = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.trbAutoPlayWaitForLetter = new System.Windows.Forms.TrackBar();
			this.label5 = new System.Windows.Forms.Label();
			this.trbAutoPlayWaitForPage = new System.Windows.Forms.TrackBar();
			this.cbxUseCharacterTextColor = new System.Windows.Forms.CheckBox();
			this.lblTextWait = new System.Windows.Forms.Label();
			this.cbxNoUseHighQualityText = new System.Windows.Forms.CheckBox();
			this.cbxUseSimpleTextWithSac = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.trbTextWait = new System.Windows.Forms.TrackBar();
			this.lblFontName = new System.Windows.Forms.Label();
			this.btnChangeFont = new System.Windows.Forms.Button();
			this.lblFontTest = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.trbMessageFrameOpacity = new System.Windows.Forms.TrackBar();
			this.colorBoxBase = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trbAutoPlayWaitForLetter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trbAutoPlayWaitForPage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trbTextWait)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trbMessageFrameOpacity)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.linkToCharacters);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.cbxUseCharacterTextColor);
			this.groupBox1.Controls.Add(this.lblTextWait);
			this.groupBox1.Controls.Add(this.cbxNoUseHighQualityText);
			this.groupBox1.Controls.Add(this.cbxUseSimpleTextWithSac);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.trbTextWait);
			this.groupBox1.Controls.Add(this.lblFontName);
			this.groupBox1.Controls.Add(this.btnChangeFont);
			this.groupBox1.Controls.Add(this.lblFontTest);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.trbMessageFrameOpacity);
			this.groupBox1.Controls.Add(this.colorBoxBase);
			this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.groupBox1.Location = new System.Drawing.Point(3, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(511, 383);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "テキスト";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbxUseSimpleTextOnSkipping);
			this.groupBox3.Controls.Add(this.cbxStopTextSkipWithSelection);
			this.groupBox3.Controls.Add(this.cbxForceTextSkip);
			this.groupBox3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.groupBox3.Location = new System.Drawing.Point(18, 168);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(262, 86);
			this.groupBox3.TabIndex = 15;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "テキストスキップ(&S)";
			// 
			// cbxUseSimpleTextOnSkipping
			// 
			this.cbxUseSimpleTextOnSkipping.AutoSize = true;
			this.cbxUseSimpleTextOnSkipping.Enabled = false;
			this.cbxUseSimpleTextOnSkipping.Location = new System.Drawing.Point(13, 63);
			this.cbxUseSimpleTextOnSkipping.Name = "cbxUseSimpleTextOnSkipping";
			this.cbxUseSimpleTextOnSkipping.Size = new System.Drawing.Size(207, 16);
			this.cbxUseSimpleTextOnSkipping.TabIndex = 2;
			this.cbxUseSimpleTextOnSkipping.Text = "スキップ中にテキストを簡易表示する(&E)";
			this.toolTip1.SetToolTip(this.cbxUseSimpleTextOnSkipping, "スキップ中、テキストの飾りを描画しないようにします。\nスキップがより高速になる場合があります");
			this.cbxUseSimpleTextOnSkipping.UseVisualStyleBackColor = true;
			// 
			// cbxStopTextSkipWithSelection
			// 
			this.cbxStopTextSkipWithSelection.AutoSize = true;
			this.cbxStopTextSkipWithSelection.Enabled = false;
			this.cbxStopTextSkipWithSelection.Location = new System.Drawing.Point(13, 41);
			this.cbxStopTextSkipWithSelection.Name = "cbxStopTextSkipWithSelection";
			this.cbxStopTextSkipWithSelection.Size = new System.Drawing.Size(209, 16);
			this.cbxStopTextSkipWithSelection.TabIndex = 1;
			this.cbxStopTextSkipWithSelection.Text = "選択肢でテキストスキップを中止する(&C)";
			this.cbxStopTextSkipWithSelection.UseVisualStyleBackColor = true;
			// 
			// cbxForceTextSkip
			// 
			this.cbxForceTextSkip.AutoSize = true;
			this.cbxForceTextSkip.Location = new System.Drawing.Point(13, 18);
			this.cbxForceTextSkip.Name = "cbxForceTextSkip";
			this.cbxForceTextSkip.Size = new System.Drawing.Size(246, 16);
			this.cbxForceTextSkip.TabIndex = 0;
			this.cbxForceTextSkip.Text = "未読テキストに対しても強制的にスキップする(&F)";
			this.cbxForceTextSkip.UseVisualStyleBackColor = true;
			// 
			// linkToCharacters
			// 
			this.linkToCharacters.AutoSize = true;
			this.linkToCharacters.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.linkToCharacters.Location = new System.Drawing.Point(306, 89);
			this.linkToCharacters.Name = "linkToCharacters";
			this.linkToCharacters.Size = new System.Drawing.Size(180, 12);
			this.linkToCharacters.TabIndex = 7;
			this.linkToCharacters.TabStop = true;
			this.linkToCharacters.Text = "キャラごとの台詞の文字色を変更する";
			this.linkToCharacters.Visible = false;
			this.linkToCharacters.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToCharacters_LinkClicked);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lblAutoPlayTextWait);
			this.groupBox2.Controls.Add(this.lblAutoPlayPageWait);
			this.groupBox2.Controls.Add(this.cbxStopAutoPlayWithSelection);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.trbAutoPlayWaitForLetter);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.trbAutoPlayWaitForPage);
			this.groupBox2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.groupBox2.Location = new System.Drawing.Point(18, 260);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(297, 114);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "オートプレイ(&A)";
			// 
			// lblAutoPlayTextWait
			// 
			this.lblAutoPlayTextWait.AutoSize = true;
			this.lblAutoPlayTextWait.Location = new System.Drawing.Point(243, 55);
			this.lblAutoPlayTextWait.Name = "lblAutoPlayTextWait";
			this.lblAutoPlayTextWait.Size = new System.Drawing.Size(43, 12);
			this.lblAutoPlayTextWait.TabIndex = 5;
			this.lblAutoPlayTextWait.Text = "40ミリ秒";
			// 
			// lblAutoPlayPageWait
			// 
			this.lblAutoPlayPageWait.AutoSize = true;
			this.lblAutoPlayPageWait.Location = new System.Drawing.Point(243, 24);
			this.lblAutoPlayPageWait.Name = "lblAutoPlayPageWait";
			this.lblAutoPlayPageWait.Size = new System.Drawing.Size(31, 12);
			this.lblAutoPlayPageWait.TabIndex = 2;
			this.lblAutoPlayPageWait.Text = "8.0秒";
			// 
			// cbxStopAutoPlayWithSelection
			// 
			this.cbxStopAutoPlayWithSelection.AutoSize = true;
			this.cbxStopAutoPlayWithSelection.Location = new System.Drawing.Point(30, 92);
			this.cbxStopAutoPlayWithSelection.Name = "cbxStopAutoPlayWithSelection";
			this.cbxStopAutoPlayWithSelection.Size = new System.Drawing.Size(191, 16);
			this.cbxStopAutoPlayWithSelection.TabIndex = 6;
			this.cbxStopAutoPlayWithSelection.Text = "選択肢でオートプレイを中止する(&T)";
			this.cbxStopAutoPlayWithSelection.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(20, 46);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 36);
			this.label6.TabIndex = 3;
			this.label6.Text = "一文字\nあたりの\nウェイト";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// trbAutoPlayWaitForLetter
			// 
			this.trbAutoPlayWaitForLetter.Location = new System.Drawing.Point(61, 47);
			this.trbAutoPlayWaitForLetter.Maximum = 20;
			this.trbAutoPlayWaitForLetter.Name = "trbAutoPlayWaitForLetter";
			this.trbAutoPlayWaitForLetter.Size = new System.Drawing.Size(185, 45);
			this.trbAutoPlayWaitForLetter.TabIndex = 4;
			this.toolTip1.SetToolTip(this.trbAutoPlayWaitForLetter, "オートプレイ中の１文字あたりの\nウェイト時間を変更します");
			this.trbAutoPlayWaitForLetter.Value = 20;
			this.trbAutoPlayWaitForLetter.ValueChanged += new System.EventHandler(this.trbAutoPlayWaitForLetter_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 15);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 24);
			this.label5.TabIndex = 0;
			this.label5.Text = "改ページ\n待ち時間";
			// 
			// trbAutoPlayWaitForPage
			// 
			this.trbAutoPlayWaitForPage.Location = new System.Drawing.Point(61, 15);
			this.trbAutoPlayWaitForPage.Maximum = 20;
			this.trbAutoPlayWaitForPage.Name = "trbAutoPlayWaitForPage";
			this.trbAutoPlayWaitForPage.Size = new System.Drawing.Size(185, 45);
			this.trbAutoPlayWaitForPage.TabIndex = 1;
			this.toolTip1.SetToolTip(this.trbAutoPlayWaitForPage, "オートプレイ中、テキストが表示し終わってから\n次のメッセージを表示するまでの待ち時間を変更します");
			this.trbAutoPlayWaitForPage.Value = 20;
			this.trbAutoPlayWaitForPage.ValueChanged += new System.EventHandler(this.trbAutoPlayWaitForPage_ValueChanged);
			// 
			// cbxUseCharacterTextColor
			// 
			this.cbxUseCharacterTextColor.AutoSize = true;
			this.cbxUseCharacterTextColor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.cbxUseCharacterTextColor.Location = new System.Drawing.Point(263, 70);
			this.cbxUseCharacterTextColor.Name = "cbxUseCharacterTextColor";
			this.cbxUseCharacterTextColor.Size = new System.Drawing.Size(240, 16);
			this.cbxUseCharacterTextColor.TabIndex = 6;
			this.cbxUseCharacterTextColor.Text = "キャラクターごとに台詞の文字色を変更する(&C)";
			this.cbxUseCharacterTextColor.UseVisualStyleBackColor = true;
			this.cbxUseCharacterTextColor.Visible = false;
			// 
			// lblTextWait
			// 
			this.lblTextWait.AutoSize = true;
			this.lblTextWait.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblTextWait.Location = new System.Drawing.Point(462, 153);
			this.lblTextWait.Name = "lblTextWait";
			this.lblTextWait.Size = new System.Drawing.Size(43, 12);
			this.lblTextWait.TabIndex = 14;
			this.lblTextWait.Text = "40ミリ秒";
			// 
			// cbxNoUseHighQualityText
			// 
			this.cbxNoUseHighQualityText.AutoSize = true;
			this.cbxNoUseHighQualityText.Enabled = false;
			this.cbxNoUseHighQualityText.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.cbxNoUseHighQualityText.Location = new System.Drawing.Point(263, 48);
			this.cbxNoUseHighQualityText.Name = "cbxNoUseHighQualityText";
			this.cbxNoUseHighQualityText.Size = new System.Drawing.Size(197, 16);
			this.cbxNoUseHighQualityText.TabIndex = 5;
			this.cbxNoUseHighQualityText.Text = "テキストの高品質描画を行わない(&V)";
			this.toolTip1.SetToolTip(this.cbxNoUseHighQualityText, "テキスト描画の精度を下げることで高速化を図ります。\nオンボードビデオでは描画がより高速になる場合があります");
			this.cbxNoUseHighQualityText.UseVisualStyleBackColor = true;
			// 
			// cbxUseSimpleTextWithSac
			// 
			this.cbxUseSimpleTextWithSac.AutoSize = true;
			this.cbxUseSimpleTextWithSac.Enabled = false;
			this.cbxUseSimpleTextWithSac.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.cbxUseSimpleTextWithSac.Location = new System.Drawing.Point(263, 26);
			this.cbxUseSimpleTextWithSac.Name = "cbxUseSimpleTextWithSac";
			this.cbxUseSimpleTextWithSac.Size = new System.Drawing.Size(223, 16);
			this.cbxUseSimpleTextWithSac.TabIndex = 4;
			this.cbxUseSimpleTextWithSac.Text = "テキストのエフェクトを簡易版に変更する(&U)";
			this.toolTip1.SetToolTip(this.cbxUseSimpleTextWithSac, "袋文字の表現を簡略化します。\nテキストの描画が高速化しますが描画品質が若干低下します");
			this.cbxUseSimpleTextWithSac.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label4.Location = new System.Drawing.Point(169, 153);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(111, 12);
			this.label4.TabIndex = 12;
			this.label4.Text = "一文字あたりのウェイト";
			// 
			// trbTextWait
			// 
			this.trbTextWait.Location = new System.Drawing.Point(279, 147);
			this.trbTextWait.Maximum = 20;
			this.trbTextWait.Name = "trbTextWait";
			this.trbTextWait.Size = new System.Drawing.Size(185, 45);
			this.trbTextWait.TabIndex = 13;
			this.toolTip1.SetToolTip(this.trbTextWait, "メッセージフレームにテキストを\n表示する際のウェイトを変更します");
			this.trbTextWait.Value = 20;
			this.trbTextWait.ValueChanged += new System.EventHandler(this.trbTextWait_ValueChanged);
			// 
			// lblFontName
			// 
			this.lblFontName.AutoSize = true;
			this.lblFontName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFontName.Location = new System.Drawing.Point(12, 16);
			this.lblFontName.Name = "lblFontName";
			this.lblFontName.Size = new System.Drawing.Size(59, 12);
			this.lblFontName.TabIndex = 0;
			this.lblFontName.Text = "MS ゴシック";
			this.toolTip1.SetToolTip(this.lblFontName, "現在選択中のフォントの名前です");
			// 
			// btnChangeFont
			// 
			this.btnChangeFont.AutoSize = true;
			this.btnChangeFont.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnChangeFont.Location = new System.Drawing.Point(14, 76);
			this.btnChangeFont.Name = "btnChangeFont";
			this.btnChangeFont.Size = new System.Drawing.Size(107, 23);
			this.btnChangeFont.TabIndex = 3;
			this.btnChangeFont.Text = "フォントの選択(&F)";
			this.toolTip1.SetToolTip(this.btnChangeFont, "ゲームで使用するフォントを選択します");
			this.btnChangeFont.UseVisualStyleBackColor = true;
			this.btnChangeFont.Click += new System.EventHandler(this.btnChangeFont_Click);
			// 
			// lblFontTest
			// 
			this.lblFontTest.AutoSize = true;
			this.lblFontTest.BackColor = System.Drawing.Color.White;
			this.lblFontTest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFontTest.Font = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lblFontTest.Location = new System.Drawing.Point(14, 34);
			this.lblFontTest.Name = "lblFontTest";
			this.lblFontTest.Size = new System.Drawing.Size(225, 31);
			this.lblFontTest.TabIndex = 2;
			this.lblFontTest.Text = "フォントの表示";
			this.toolTip1.SetToolTip(this.lblFontTest, "テキスト表示のサンプルです。\nゲーム中での表示とは異なる場合があります");
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label3.Location = new System.Drawing.Point(121, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(161, 12);
			this.label3.TabIndex = 8;
			this.label3.Text = "メッセージフレームの不透明度(&O)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label2.Location = new System.Drawing.Point(459, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 12);
			this.label2.TabIndex = 11;
			this.label2.Text = "不透明";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(254, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 10;
			this.label1.Text = "透明";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// trbMessageFrameOpacity
			// 
			this.trbMessageFrameOpacity.Location = new System.Drawing.Point(279, 104);
			this.trbMessageFrameOpacity.Maximum = 20;
			this.trbMessageFrameOpacity.Name = "trbMessageFrameOpacity";
			this.trbMessageFrameOpacity.Size = new System.Drawing.Size(185, 45);
			this.trbMessageFrameOpacity.TabIndex = 9;
			this.toolTip1.SetToolTip(this.trbMessageFrameOpacity, "メッセージフレームの不透明度を変更します");
			this.trbMessageFrameOpacity.Value = 20;
			this.trbMessageFrameOpacity.ValueChanged += new System.EventHandler(this.trbMessageFrameOpacity_ValueChanged);
			// 
			// colorBoxBase
			// 
			this.colorBoxBase.BackColor = System.Drawing.Color.MidnightBlue;
			this.colorBoxBase.Location = new System.Drawing.Point(9, 28);
			this.colorBoxBase.Name = "colorBoxBase";
			this.colorBoxBase.Size = new System.Drawing.Size(236, 45);
			this.colorBoxBase.TabIndex = 1;
			// 
			// fontDialog1
			// 
			this.fontDialog1.AllowScriptChange = false;
			this.fontDialog1.AllowVerticalFonts = false;
			this.fontDialog1.Font = new System.Drawing.Font("ＭＳ ゴシック", 22F);
			this.fontDialog1.FontMustExist = true;
			this.fontDialog1.MaxSize = 22;
			this.fontDialog1.MinSize = 22;
			this.fontDialog1.ScriptsOnly = true;
			this.fontDialog1.ShowEffects = false;
			// 
			// TextPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox1);
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.Name = "TextPage";
			this.Size = new System.Drawing.Size(517, 390);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trbAutoPlayWaitForLetter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trbAutoPlayWaitForPage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trbTextWait)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trbMessageFrameOpacity)).EndInit();
			this.ResumeLayout(false);

		}

		public TextPage()
		{
			// Each track bar gets Value 20 before its ValueChanged handler is attached, so the
			// designer label texts "40ミリ秒" and "8.0秒" stand in for the handlers' first output.
			InitializeComponent();
		}

		public void LoadContent()
		{
			// The size is fixed at 22 points, matching the dialog's MinSize and MaxSize of 22.
			Font font = new Font(Config.Current.TextFont, 22f);
			lblFontTest.Font = (this.fontDialog1.Font = font);
			lblFontName.Text = font.Name;
			this.cbxForceTextSkip.Checked = Config.Current.ForceTextSkip;
			this.cbxStopTextSkipWithSelection.Checked = Config.Current.StopTextSkipWithSelection;
			this.cbxStopAutoPlayWithSelection.Checked = Config.Current.StopAutoPlayWithSelection;
			this.cbxUseCharacterTextColor.Checked = Config.Current.UseCharacterColorText;
			// Integer division drops remainders: a stored opacity of 73 loads as step 14, and
			// UnloadContent saves it back as 70.
			int opacityStep = Config.Current.MessageFrameOpacity / 5;
			this.trbMessageFrameOpacity.Value = ((opacityStep < 0) ? 0 : opacityStep);
			// TextWait 40 loads as step 20, and AutoPlayWaitForPage 3000 loads as step 7, which
			// UnloadContent saves back as 2800.
			this.trbTextWait.Value = Config.Current.TextWait / 2;
			this.trbAutoPlayWaitForPage.Value = Config.Current.AutoPlayWaitForPage / 400;
			this.trbAutoPlayWaitForLetter.Value = Config.Current.AutoPlayWaitForLetter / 2;
			this.cbxUseSimpleTextOnSkipping.Checked = Config.Current.UseSimpleTextOnSkipping;
			this.cbxUseSimpleTextWithSac.Checked = Config.Current.UseSimpleTextWithSac;
			this.cbxNoUseHighQualityText.Checked = Config.Current.NoUseHighQualityText;
		}

		public void UnloadContent()
		{
			// The saved font is the label text, which btnChangeFont_Click changes only when a font
			// is accepted.
			Config.Current.TextFont = lblFontName.Text;
			Config.Current.ForceTextSkip = cbxForceTextSkip.Checked;
			Config.Current.StopTextSkipWithSelection = cbxStopTextSkipWithSelection.Checked;
			Config.Current.StopAutoPlayWithSelection = cbxStopAutoPlayWithSelection.Checked;
			Config.Current.UseCharacterColorText = cbxUseCharacterTextColor.Checked;
			Config.Current.MessageFrameOpacity = trbMessageFrameOpacity.Value * 5;
			Config.Current.TextWait = trbTextWait.Value * 2;
			Config.Current.AutoPlayWaitForPage = trbAutoPlayWaitForPage.Value * 400;
			Config.Current.AutoPlayWaitForLetter = trbAutoPlayWaitForLetter.Value * 2;
			Config.Current.UseSimpleTextOnSkipping = cbxUseSimpleTextOnSkipping.Checked;
			Config.Current.UseSimpleTextWithSac = cbxUseSimpleTextWithSac.Checked;
			Config.Current.NoUseHighQualityText = cbxNoUseHighQualityText.Checked;
		}

		private void cbxFadeBGMOnVoice_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void btnChangeFont_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog leaves the preview and the name unchanged.
			DialogResult dialogResult = fontDialog1.ShowDialog();
			if (dialogResult != DialogResult.OK)
			{
				return;
			}
			// A font whose name appears in FontList is accepted without asking.
			foreach (var fontName in Config.Base.FontList)
			{
				if (fontName != fontDialog1.Font.Name)
				{
					continue;
				}
				lblFontTest.Font = fontDialog1.Font;
				lblFontName.Text = fontDialog1.Font.Name;
				return;
			}
			// Unlisted fonts need explicit confirmation.
			dialogResult = MessageBox.Show("このフォントは開発元で動作検証が行われていません。\nそれでも使用しますか？", "警告", MessageBoxButtons.OKCancel);
			if (dialogResult == DialogResult.OK)
			{
				lblFontTest.Font = fontDialog1.Font;
				lblFontName.Text = fontDialog1.Font.Name;
			}
			else
			{
				// On refusal, the dialog and preview revert to the font last saved in
				// Config.Current.TextFont, not to a font accepted earlier on this page.
				Font font = new Font(Config.Current.TextFont, 22f);
				lblFontTest.Font = (this.fontDialog1.Font = font);
				lblFontName.Text = font.Name;
			}
		}

		private void trbTextWait_ValueChanged(object sender, EventArgs e)
		{
			// Each step is 2 ms, so step 20 shows "40ミリ秒".
			lblTextWait.Text = String.Format("{0}ミリ秒", trbTextWait.Value * 2);
		}

		private void trbAutoPlayWaitForPage_ValueChanged(object sender, EventArgs e)
		{
			// Each step is 400 ms, shown in seconds with one decimal: step 20 gives 8000 / 1000,
			// "8.0秒".
			lblAutoPlayPageWait.Text = String.Format("{0:F1}秒", trbAutoPlayWaitForPage.Value * 400.0 / 1000.0);
		}

		private void trbAutoPlayWaitForLetter_ValueChanged(object sender, EventArgs e)
		{
			lblAutoPlayTextWait.Text = String.Format("{0}ミリ秒", trbAutoPlayWaitForLetter.Value * 2);
		}

		private void trbMessageFrameOpacity_ValueChanged(object sender, EventArgs e)
		{
			// The preview background is the base colour blended toward white by whitePercent, which
			// runs from 40 at 0 to 100 at 20. At 20 it is pure white, and at 10 (whitePercent 70)
			// each channel moves 70% of the way to 255. Integer division truncates each channel.
			int whitePercent = 40 + 3 * trbMessageFrameOpacity.Value;
			// The base colour is colorBoxBase's background, MidnightBlue in the designer.
			var color = colorBoxBase.BackColor;
			lblFontTest.BackColor = Color.FromArgb(color.R + (255 - color.R) * whitePercent / 100, color.G + (255 - color.G) * whitePercent / 100, color.B + (255 - color.B) * whitePercent / 100);
		}

		private void linkToCharacters_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link is hidden by default. When clicked, it switches the owning OptionForm to
			// the voice page.
			OptionForm optionForm = this.ParentForm as OptionForm;
			optionForm.CurrentPage = OptionPage.VoicePage;
		}
	}
}
