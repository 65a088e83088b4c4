/*
 * Moves six mouse settings between Config.Current and this tab's controls. LoadContent copies each
 * Config value into its control and then syncs the wait box's enabled state; UnloadContent writes
 * every control back to Config. The wait-time box is enabled only while the auto-hide checkbox is
 * checked, both after loading and whenever that checkbox changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Options
{
	/// <summary>
	/// The マウス tab: DirectInput, hiding the cursor, and the wheel.
	/// </summary>
	public class MousePage : UserControl
	{
		private IContainer components;
		private ToolTip toolTip1;
		private GroupBox groupBox1;
		private CheckBox cbxUseDirectInput;
		private CheckBox cbxAutoHideMouseCursor;
		private NumericUpDown nudAutoHideWaitForMouseCursor;
		private Label label1;
		private GroupBox groupBox2;
		private CheckBox cbxGoAheadWithWheelDown;
		private CheckBox cbxHistoryShowWithWheelUp;
		private CheckBox cbxHistoryHideWithWheelDown;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.toolTip1 = new ToolTip(this.components);
			this.groupBox1 = new GroupBox();
			this.cbxUseDirectInput = new CheckBox();
			this.cbxAutoHideMouseCursor = new CheckBox();
			this.nudAutoHideWaitForMouseCursor = new NumericUpDown();
			this.label1 = new Label();
			this.groupBox2 = new GroupBox();
			this.cbxGoAheadWithWheelDown = new CheckBox();
			this.cbxHistoryShowWithWheelUp = new CheckBox();
			this.cbxHistoryHideWithWheelDown = new CheckBox();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)(this.nudAutoHideWaitForMouseCursor)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbxUseDirectInput);
			this.groupBox1.Controls.Add(this.cbxAutoHideMouseCursor);
			this.groupBox1.Controls.Add(this.nudAutoHideWaitForMouseCursor);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox1.Location = new Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(500, 94);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "マウス";
			// 
			// cbxUseDirectInput
			// 
			this.cbxUseDirectInput.AutoSize = true;
			this.cbxUseDirectInput.Location = new Point(12, 18);
			this.cbxUseDirectInput.Name = "cbxUseDirectInput";
			this.cbxUseDirectInput.Size = new Size(220, 16);
			this.cbxUseDirectInput.TabIndex = 0;
			this.cbxUseDirectInput.Text = "DirectInputを使用する（要再起動）(&D)";
			this.toolTip1.SetToolTip(this.cbxUseDirectInput, "マウスとキーボードの入力をDirectInputで受け取ります。\n入力が反応しないなどの場合にオフにしてください");
			this.cbxUseDirectInput.UseVisualStyleBackColor = true;
			// 
			// cbxAutoHideMouseCursor
			// 
			this.cbxAutoHideMouseCursor.AutoSize = true;
			this.cbxAutoHideMouseCursor.Location = new Point(12, 42);
			this.cbxAutoHideMouseCursor.Name = "cbxAutoHideMouseCursor";
			this.cbxAutoHideMouseCursor.Size = new Size(280, 16);
			this.cbxAutoHideMouseCursor.TabIndex = 1;
			this.cbxAutoHideMouseCursor.Text = "操作がないときはマウスカーソルを自動的に隠す(&H)";
			this.toolTip1.SetToolTip(this.cbxAutoHideMouseCursor, "ゲーム画面の上でマウスをしばらく動かさないと、カーソルを隠します");
			this.cbxAutoHideMouseCursor.UseVisualStyleBackColor = true;
			this.cbxAutoHideMouseCursor.CheckedChanged += new EventHandler(this.cbxAutoHideMouseCursor_CheckedChanged);
			// 
			// nudAutoHideWaitForMouseCursor
			// 
			this.nudAutoHideWaitForMouseCursor.Increment = new decimal(new int[] { 500, 0, 0, 0 });
			this.nudAutoHideWaitForMouseCursor.Location = new Point(30, 64);
			this.nudAutoHideWaitForMouseCursor.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
			this.nudAutoHideWaitForMouseCursor.Minimum = new decimal(new int[] { 500, 0, 0, 0 });
			this.nudAutoHideWaitForMouseCursor.Name = "nudAutoHideWaitForMouseCursor";
			this.nudAutoHideWaitForMouseCursor.Size = new Size(70, 19);
			this.nudAutoHideWaitForMouseCursor.TabIndex = 2;
			this.nudAutoHideWaitForMouseCursor.TextAlign = HorizontalAlignment.Right;
			this.nudAutoHideWaitForMouseCursor.Value = new decimal(new int[] { 3000, 0, 0, 0 });
			this.toolTip1.SetToolTip(this.nudAutoHideWaitForMouseCursor, "カーソルを隠すまでの時間をミリ秒で設定します");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(106, 68);
			this.label1.Name = "label1";
			this.label1.Size = new Size(140, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "ミリ秒後に隠す";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbxGoAheadWithWheelDown);
			this.groupBox2.Controls.Add(this.cbxHistoryShowWithWheelUp);
			this.groupBox2.Controls.Add(this.cbxHistoryHideWithWheelDown);
			this.groupBox2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.groupBox2.Location = new Point(3, 103);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(500, 90);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "ホイール";
			// 
			// cbxGoAheadWithWheelDown
			// 
			this.cbxGoAheadWithWheelDown.AutoSize = true;
			this.cbxGoAheadWithWheelDown.Location = new Point(12, 18);
			this.cbxGoAheadWithWheelDown.Name = "cbxGoAheadWithWheelDown";
			this.cbxGoAheadWithWheelDown.Size = new Size(260, 16);
			this.cbxGoAheadWithWheelDown.TabIndex = 0;
			this.cbxGoAheadWithWheelDown.Text = "ホイールを下に回してメッセージを進める(&W)";
			this.cbxGoAheadWithWheelDown.UseVisualStyleBackColor = true;
			// 
			// cbxHistoryShowWithWheelUp
			// 
			this.cbxHistoryShowWithWheelUp.AutoSize = true;
			this.cbxHistoryShowWithWheelUp.Location = new Point(12, 42);
			this.cbxHistoryShowWithWheelUp.Name = "cbxHistoryShowWithWheelUp";
			this.cbxHistoryShowWithWheelUp.Size = new Size(260, 16);
			this.cbxHistoryShowWithWheelUp.TabIndex = 1;
			this.cbxHistoryShowWithWheelUp.Text = "ホイールを上に回してテキスト履歴を表示する(&U)";
			this.cbxHistoryShowWithWheelUp.UseVisualStyleBackColor = true;
			// 
			// cbxHistoryHideWithWheelDown
			// 
			this.cbxHistoryHideWithWheelDown.AutoSize = true;
			this.cbxHistoryHideWithWheelDown.Location = new Point(12, 66);
			this.cbxHistoryHideWithWheelDown.Name = "cbxHistoryHideWithWheelDown";
			this.cbxHistoryHideWithWheelDown.Size = new Size(320, 16);
			this.cbxHistoryHideWithWheelDown.TabIndex = 2;
			this.cbxHistoryHideWithWheelDown.Text = "テキスト履歴の最後でホイールを下に回すと履歴を閉じる(&C)";
			this.cbxHistoryHideWithWheelDown.UseVisualStyleBackColor = true;
			// 
			// MousePage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.ImeMode = ImeMode.Disable;
			this.Name = "MousePage";
			this.Size = new Size(506, 196);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this.nudAutoHideWaitForMouseCursor)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
		}

		public MousePage()
		{
			InitializeComponent();
		}

		public void LoadContent()
		{
			cbxUseDirectInput.Checked = Config.Current.UseDirectInput;
			cbxAutoHideMouseCursor.Checked = Config.Current.AutoHideMouseCursor;
			// Milliseconds, as in Config; a stored value outside the range is clamped, since the
			// Value setter would throw.
			nudAutoHideWaitForMouseCursor.Value = Math.Max(nudAutoHideWaitForMouseCursor.Minimum,
				Math.Min(nudAutoHideWaitForMouseCursor.Maximum, Config.Current.AutoHideWaitForMouseCursor));
			// Called directly because a CheckBox raises CheckedChanged only when Checked actually
			// changes, so an unchanged value would leave the wait box's Enabled state stale.
			cbxAutoHideMouseCursor_CheckedChanged(this, EventArgs.Empty);
			cbxGoAheadWithWheelDown.Checked = Config.Current.GoAheadWithWheelDown;
			cbxHistoryShowWithWheelUp.Checked = Config.Current.HistoryShowWithWheelUp;
			cbxHistoryHideWithWheelDown.Checked = Config.Current.HistoryHideWithWheelDown;
		}

		/// <summary>
		/// Writes every control back, including the wait time while its box is disabled, so the
		/// stored wait survives turning auto-hide off.
		/// </summary>
		public void UnloadContent()
		{
			Config.Current.UseDirectInput = cbxUseDirectInput.Checked;
			Config.Current.AutoHideMouseCursor = cbxAutoHideMouseCursor.Checked;
			// Whole milliseconds from 500 to 60000, in steps of 500 with the arrows; the cast
			// drops any fraction.
			Config.Current.AutoHideWaitForMouseCursor = (int)nudAutoHideWaitForMouseCursor.Value;
			Config.Current.GoAheadWithWheelDown = cbxGoAheadWithWheelDown.Checked;
			Config.Current.HistoryShowWithWheelUp = cbxHistoryShowWithWheelUp.Checked;
			Config.Current.HistoryHideWithWheelDown = cbxHistoryHideWithWheelDown.Checked;
		}

		private void cbxAutoHideMouseCursor_CheckedChanged(object sender, EventArgs e)
		{
			nudAutoHideWaitForMouseCursor.Enabled = cbxAutoHideMouseCursor.Checked;
		}
	}
}
