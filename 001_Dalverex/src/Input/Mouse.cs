/*
 * Static facade that forwards every mouse query to either DMouse or WinMouse. Initialize picks one
 * from Config.Current.UseDirectInput and records the choice in DMouseInitialized; until Initialize
 * runs, all calls go to WinMouse.
 */
using System.Windows;
using SlimDX;

namespace Dalverex.Input
{
	public abstract class Mouse
	{
		/// <summary>
		/// Set only in the DirectInput branch of Initialize and never cleared, so once set it
		/// routes every later call to DMouse.
		/// </summary>
		static bool DMouseInitialized;

		public static void Initialize()
		{
			if (Config.Current.UseDirectInput)
			{
				DMouse.Initialize();
				DMouseInitialized = true;
				return;
			}
			else
			{
				WinMouse.Initialize();
			}
		}

		public static void ShowCursor()
		{
			if (DMouseInitialized)
			{
				DMouse.ShowCursor();
			}
			else
			{
				WinMouse.ShowCursor();
			}
		}

		public static void Refresh()
		{
			if (DMouseInitialized)
			{
				DMouse.Refresh();
			}
			else
			{
				WinMouse.Refresh();
			}
		}

		public static void OnTopWindowChanged(System.Windows.Forms.Control topwindow)
		{
			// The top-window change reaches only DMouse; with WinMouse it is ignored.
			if (DMouseInitialized)
			{
				DMouse.OnTopWindowChanged(topwindow);
			}
		}

		public static bool[] Current
		{
			get
			{
				// Current, Before and Pressed each hand back the button array of whichever
				// implementation was selected.
				return DMouseInitialized ? DMouse.Current : WinMouse.Current;
			}
		}

		public static bool[] Before
		{
			get
			{
				return DMouseInitialized ? DMouse.Before : WinMouse.Before;
			}
		}

		public static bool[] Pressed
		{
			get
			{
				return DMouseInitialized ? DMouse.Pressed : WinMouse.Pressed;
			}
		}

		public static Vector2 Location
		{
			get
			{
				return DMouseInitialized ? DMouse.Location : WinMouse.Location;
			}
		}

		public static double X
		{
			get
			{
				return DMouseInitialized ? DMouse.X : WinMouse.X;
			}
		}

		public static double Y
		{
			get
			{
				return DMouseInitialized ? DMouse.Y : WinMouse.Y;
			}
		}

		public static int Z
		{
			get
			{
				return DMouseInitialized ? DMouse.Z : WinMouse.Z;
			}
		}

		public static int dx
		{
			get
			{
				return DMouseInitialized ? DMouse.dx : WinMouse.dx;
			}
		}

		public static int dy
		{
			get
			{
				return DMouseInitialized ? DMouse.dy : WinMouse.dy;
			}
		}
	}
}
