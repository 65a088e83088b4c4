// Stand-in for the DirectShow movie player (DShowNET), a video renderer that does not run here:
// a present file "plays" without showing a picture and ends at once, and a missing one fails.
using System;
using System.IO;
using System.Windows.Forms;

namespace DShowNET
{
	public class DSManager
	{
		bool completed;

		/// <summary>
		/// Raised on the owner window's thread when the clip has finished.
		/// </summary>
		public event EventHandler ClipEnd;

		/// <summary>
		/// Starts the clip in owner; false when the file cannot be opened.
		/// </summary>
		public bool Play(string path, Control owner)
		{
			if (!File.Exists(path))
				return false;
			completed = true;
			// DirectShow tells the window with a graph notification; the stand-in posts the same call.
			owner.BeginInvoke(new MethodInvoker(HandleGraphEvent));
			return true;
		}

		/// <summary>
		/// Reads the graph's events: raises ClipEnd once for a finished clip.
		/// </summary>
		public void HandleGraphEvent()
		{
			if (!completed)
				return;
			completed = false;
			if (ClipEnd != null)
				ClipEnd(this, EventArgs.Empty);
		}

		public void Stop()
		{
			completed = false;
		}

		public void Close()
		{
			completed = false;
		}
	}
}
