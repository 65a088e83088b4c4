/*
 * A borderless 400x200 window, centred on screen and kept off the taskbar, showing the product
 * name and a startup line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dalverex_sample
{
	/// <summary>
	/// 起動中に表示するスプラッシュ画面
	/// </summary>
	public class SplashScreenForm : Form
	{
		public SplashScreenForm()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			var label = new Label();
			this.SuspendLayout();
			// 
			// label
			// 
			label.Dock = DockStyle.Fill;
			label.Text = Application.ProductName + "\n起動しています…";
			label.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// SplashScreenForm
			// 
			this.ClientSize = new Size(400, 200);
			this.Controls.Add(label);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
