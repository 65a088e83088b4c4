/*
 * Shows the product name and version and the Dalverex.Game assembly's version; OK or Enter closes
 * it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dalverex_sample
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	public class AppInfoForm : Form
	{
		public AppInfoForm()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			var label = new Label();
			var btnOK = new Button();
			this.SuspendLayout();
			// 
			// label
			// 
			label.Location = new Point(12, 12);
			label.Size = new Size(296, 60);
			label.Text = string.Format("{0}\nVersion {1}\nDalverex {2}", Application.ProductName, Application.ProductVersion,
				typeof(Dalverex.Game).Assembly.GetName().Version);
			// 
			// btnOK
			// 
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(233, 80);
			btnOK.Text = "OK";
			// 
			// AppInfoForm
			// 
			this.AcceptButton = btnOK;
			this.ClientSize = new Size(320, 115);
			this.Controls.Add(label);
			this.Controls.Add(btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
		}
	}
}
