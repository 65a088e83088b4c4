using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Forms
{
	/// <summary>
	/// A menu strip that, with AutoHide, hides itself AutoHideTime ms after the pointer leaves it
	/// and shows again when the pointer reaches the top edge of its window.
	/// </summary>
	public class AutoHideMenuStrip : MenuStrip
	{
		readonly Timer timer = new Timer();
		bool autoHide;

		public AutoHideMenuStrip()
		{
			timer.Tick += Timer_Tick;
		}

		public int AutoHideTime
		{
			get { return timer.Interval; }
			set { timer.Interval = value; }
		}

		public bool AutoHide
		{
			get { return autoHide; }
			set
			{
				autoHide = value;
				timer.Enabled = value;
				if (!value)
					Visible = true;
			}
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			var form = FindForm();
			if (form == null)
				return;
			var pointer = form.PointToClient(Cursor.Position);
			bool inside = form.ClientRectangle.Contains(pointer);
			if (Visible)
				Visible = inside && pointer.Y < Height;
			else
				Visible = inside && pointer.Y <= 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// A menu item that turns its check on and off when clicked, before Click is raised.
	/// </summary>
	public class CheckBoxToolStripMenuItem : ToolStripMenuItem
	{
		public CheckBoxToolStripMenuItem()
		{
			CheckOnClick = true;
		}
	}

	/// <summary>
	/// A menu item that only opens its sub-items.
	/// </summary>
	public class ToolStripParentMenuItem : ToolStripMenuItem
	{
	}

	/// <summary>
	/// Menu items of which one is checked at a time.
	/// </summary>
	public class ToolStripRadioGroup<T> : IEnumerable<T> where T : ToolStripMenuItem
	{
		readonly List<T> items = new List<T>();

		public void Add(T item)
		{
			items.Add(item);
		}

		/// <summary>
		/// Checks item and clears the others.
		/// </summary>
		public void ResetEnable(T item)
		{
			foreach (var i in items)
				i.Checked = i == item;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
