// Stand-in for SlimDX (DirectX wrapper): DirectInput. Devices are created and keep their settings; the mouse reports the real Windows Forms button state, pointer movement and wheel, the keyboard the keys held in its window, as the window's key messages report them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SlimDX.DirectInput
{
	public class DirectInput
	{
		public DirectInput()
		{
			Result.Record(default(Result));
		}
	}

	[Flags]
	public enum CooperativeLevel
	{
		Nonexclusive = 0x2,
		Foreground = 0x4,
	}

	/// <summary>Device properties (plain storage).</summary>
	public class DeviceProperties
	{
		internal DeviceProperties()
		{
		}

		public int BufferSize { get; set; }
	}

	/// <summary>One mouse reading: X and Y are the movement since the previous reading, Z the wheel movement (120 per notch).</summary>
	public class MouseState
	{
		readonly bool[] buttons;

		public MouseState() : this(0, 0, 0, new bool[8])
		{
		}

		internal MouseState(int x, int y, int z, bool[] buttons)
		{
			X = x;
			Y = y;
			Z = z;
			this.buttons = buttons;
		}

		public int X { get; private set; }

		public int Y { get; private set; }

		public int Z { get; private set; }

		/// <summary>Button 0 is the left, 1 the right, 2 the middle, 3 and 4 the extra buttons.</summary>
		public bool IsPressed(int button)
		{
			return button >= 0 && button < buttons.Length && buttons[button];
		}
	}

	/// <summary>The system mouse, read through Windows Forms.</summary>
	public class Mouse : IDisposable
	{
		Control window;
		Point lastPosition;
		bool hasLastPosition;
		int wheel;

		public Mouse(DirectInput directInput)
		{
			Properties = new DeviceProperties();
			Result.Record(default(Result));
		}

		public DeviceProperties Properties { get; private set; }

		/// <summary>Keeps the window and counts its wheel movement from now on.</summary>
		public Result SetCooperativeLevel(Control control, CooperativeLevel flags)
		{
			if (window != null)
				window.MouseWheel -= OnMouseWheel;
			window = control;
			window.MouseWheel += OnMouseWheel;
			return Result.Record(default(Result));
		}

		public Result Acquire()
		{
			return Result.Record(default(Result));
		}

		public Result Poll()
		{
			return Result.Record(default(Result));
		}

		public MouseState GetCurrentState()
		{
			Point position = lastPosition;
			MouseButtons pressed = MouseButtons.None;
			try
			{
				position = Control.MousePosition;
				pressed = Control.MouseButtons;
			}
			catch (Exception)
			{
				// No window system to ask: no movement, no button.
			}
			int dx = hasLastPosition ? position.X - lastPosition.X : 0;
			int dy = hasLastPosition ? position.Y - lastPosition.Y : 0;
			lastPosition = position;
			hasLastPosition = true;

			var buttons = new bool[8];
			buttons[0] = (pressed & MouseButtons.Left) != 0;
			buttons[1] = (pressed & MouseButtons.Right) != 0;
			buttons[2] = (pressed & MouseButtons.Middle) != 0;
			buttons[3] = (pressed & MouseButtons.XButton1) != 0;
			buttons[4] = (pressed & MouseButtons.XButton2) != 0;

			Result.Record(default(Result));
			return new MouseState(dx, dy, Interlocked.Exchange(ref wheel, 0), buttons);
		}

		void OnMouseWheel(object sender, MouseEventArgs e)
		{
			Interlocked.Add(ref wheel, e.Delta);
		}

		/// <summary>Stops counting the window's wheel movement.</summary>
		public void Dispose()
		{
			if (window != null)
				window.MouseWheel -= OnMouseWheel;
			window = null;
		}
	}

	/// <summary>One keyboard reading.</summary>
	public class KeyboardState
	{
		readonly List<Key> pressed;

		internal KeyboardState(List<Key> pressed)
		{
			this.pressed = pressed;
		}

		public IList<Key> PressedKeys
		{
			get { return pressed.AsReadOnly(); }
		}
	}

	/// <summary>
	/// The system keyboard: the keys held in the window given to SetCooperativeLevel (or its
	/// children), as its key messages report them before any control handles them.
	/// </summary>
	public class Keyboard : IMessageFilter, IDisposable
	{
		const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;

		static readonly Dictionary<Keys, Key> keys = new Dictionary<Keys, Key>
		{
			{ Keys.Back, Key.Backspace },
			{ Keys.Down, Key.DownArrow },
			{ Keys.ControlKey, Key.LeftControl },
			{ Keys.LControlKey, Key.LeftControl },
			{ Keys.Left, Key.LeftArrow },
			{ Keys.Next, Key.PageDown },
			{ Keys.PageUp, Key.PageUp },
			{ Keys.RControlKey, Key.RightControl },
			{ Keys.Return, Key.Return },
			{ Keys.Right, Key.RightArrow },
			{ Keys.Space, Key.Space },
			{ Keys.Up, Key.UpArrow },
		};

		readonly List<Key> held = new List<Key>();
		Control window;

		public Keyboard(DirectInput directInput)
		{
			Result.Record(default(Result));
		}

		public Result SetCooperativeLevel(Control control, CooperativeLevel flags)
		{
			if (window == null)
				Application.AddMessageFilter(this);
			window = control;
			return Result.Record(default(Result));
		}

		public Result Acquire()
		{
			return Result.Record(default(Result));
		}

		public Result Poll()
		{
			return Result.Record(default(Result));
		}

		public KeyboardState GetCurrentState()
		{
			Result.Record(default(Result));
			lock (held)
				return new KeyboardState(new List<Key>(held));
		}

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			bool down = m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN;
			Control target;
			Key key;
			if ((down || m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
				&& (target = Control.FromHandle(m.HWnd)) != null && (target == window || window.Contains(target))
				&& keys.TryGetValue((Keys)(int)m.WParam & Keys.KeyCode, out key))
			{
				lock (held)
				{
					held.Remove(key);
					if (down)
						held.Add(key);
				}
			}
			return false;
		}

		/// <summary>Stops reading the window's key messages.</summary>
		public void Dispose()
		{
			if (window != null)
				Application.RemoveMessageFilter(this);
			window = null;
		}
	}

	/// <summary>
	/// Keys, numbered as DirectInput's sequence from D0 = 0 (digits, letters, then the other names
	/// in order). The project indexes a bool[] with these numbers and hard-codes several of them,
	/// so the values must not change. Only the keys the project names are here.
	/// </summary>
	public enum Key
	{
		Backspace = 42,
		DownArrow = 50,
		LeftControl = 75,
		LeftArrow = 76,
		PageDown = 108,
		PageUp = 109,
		RightControl = 116,
		Return = 117,
		RightArrow = 118,
		Space = 126,
		UpArrow = 132,
	}
}
