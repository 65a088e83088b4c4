/*
 * Shows a fixed text dialog about the full-screen display modes and window sizing; OK, Enter or
 * Escape closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	/// <summary>
	/// Opened by the ウィンドウ tab's "※解像度について" button: explains the full-screen resolution
	/// choices. Text only.
	/// </summary>
	public class ResolutionForm : Form
	{
		private Label label1;
		private Button btnOk;

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.btnOk = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(400, 204);
			this.label1.TabIndex = 0;
			this.label1.Text =
				"フルスクリーン表示のしかたは、[ウィンドウ]の「表示の仕方」で選べます。\n\n" +
				"■解像度を変更しない(推奨)\n" +
				"　モニタの解像度はそのままで、ゲーム画面を縦横比を保って画面いっぱいに表示します。" +
				"液晶ディスプレイでは、通常はこちらをお選びください。\n\n" +
				"■指定した解像度に変更する\n" +
				"　一覧で選んだ解像度にモニタを切り替えて表示します。" +
				"ゲーム画面の大きさ(800×600)に近い解像度ほど、くっきり表示されます。" +
				"液晶ディスプレイの機種によっては、画面がぼやけたり、端が欠けたりすることがあります。\n\n" +
				"※ウィンドウ表示時の大きさは、ゲーム画面の縦横比(4:3)に合わせて調整されます。";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(337, 222);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// ResolutionForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnOk;
			this.ClientSize = new Size(424, 257);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResolutionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "解像度について";
			this.ResumeLayout(false);
		}

		public ResolutionForm()
		{
			InitializeComponent();
		}
	}
}
