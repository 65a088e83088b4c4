/*
 * A fixed tab: a group box whose label describes the other settings tabs in Japanese; it reads and
 * writes no setting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	/// <summary>
	/// The インデックス tab: what each of the other tabs sets. Text only; edits no setting.
	/// </summary>
	public class IndexPage : UserControl
	{
		private GroupBox groupBox1;
		private Label label1;

		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AutoSize = true;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox1.Location = new Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(500, 250);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "インデックス";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new Size(470, 216);
			this.label1.TabIndex = 0;
			this.label1.Text =
				"左の一覧から、変更したい項目を選んでください。\n\n" +
				"■ウィンドウ\n　起動時の表示モード、ウィンドウ表示時の大きさ、フルスクリーン時の解像度を設定します。\n\n" +
				"■テキスト\n　フォント、文字の表示速度、メッセージフレームの不透明度、オートプレイとスキップを設定します。\n\n" +
				"■サウンド\n　全体・BGM・効果音・音声のボリュームと、音声の再生のしかたを設定します。\n\n" +
				"■キャラクター\n　キャラクターごとの音声のボリュームと、再生するかどうかを設定します。\n\n" +
				"■マウス\n　マウスカーソルの自動非表示と、ホイールの操作を設定します。\n\n" +
				"■ゲームの動作\n　画面を描画する回数(FPS)、描画の方法、最小化時の動作を設定します。";
			// 
			// IndexPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox1);
			this.ImeMode = ImeMode.Disable;
			this.Name = "IndexPage";
			this.Size = new Size(506, 256);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public IndexPage()
		{
			InitializeComponent();
		}
	}
}
