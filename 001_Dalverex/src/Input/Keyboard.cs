using System.Collections.Generic;
using System.Windows.Forms;
using SlimDX.DirectInput;

namespace Dalverex.Input
{
	/// <summary>
	/// Keys indexed by SlimDX.DirectInput.Key. Initialize picks DirectInput or the game view's key
	/// events from Config.Current.UseDirectInput, as Mouse does; Refresh runs once per frame.
	/// </summary>
	public abstract class Keyboard
	{
		protected const int KeyCodes = 256;

		static bool[] keyStateBefore = new bool[KeyCodes];
		static bool[] keyStateCurrent = new bool[KeyCodes];
		static bool[] keyStatePressed = new bool[KeyCodes];

		/// <summary>
		/// Keys down now, as the backend sees them; Refresh copies it into Current.
		/// </summary>
		protected static bool[] keyDown = new bool[KeyCodes];

		static bool DKeyboardInitialized;

		public static void Initialize()
		{
			if (Config.Current.UseDirectInput)
			{
				DKeyboard.Initialize();
				DKeyboardInitialized = true;
			}
			else
			{
				WinKeyboard.Initialize();
			}
		}

		/// <summary>
		/// Pressed is true only on the frame where a key went down.
		/// </summary>
		public static void Refresh()
		{
			if (DKeyboardInitialized)
			{
				DKeyboard.Poll();
			}
			keyStateCurrent.CopyTo(keyStateBefore, 0);
			lock (keyDown)
			{
				keyDown.CopyTo(keyStateCurrent, 0);
			}
			for (var i = 0; i < KeyCodes; i++)
			{
				keyStatePressed[i] = keyStateCurrent[i] && !keyStateBefore[i];
			}
		}

		/// <summary>
		/// Only the DirectInput backend is bound to the top window.
		/// </summary>
		public static void OnTopWindowChanged(Control topwindow)
		{
			if (DKeyboardInitialized)
			{
				DKeyboard.OnTopWindowChanged(topwindow);
			}
		}

		public static bool[] Current
		{
			get { return keyStateCurrent; }
		}

		public static bool[] Pressed
		{
			get { return keyStatePressed; }
		}
	}

	/// <summary>
	/// Keys from the game view's key events.
	/// </summary>
	class WinKeyboard : Keyboard
	{
		static readonly Dictionary<Keys, Key> keyMap = new Dictionary<Keys, Key>()
		{
			{ Keys.Back, Key.Backspace },
			{ Keys.Down, Key.DownArrow },
			{ Keys.ControlKey, Key.LeftControl },
			{ Keys.LControlKey, Key.LeftControl },
			{ Keys.RControlKey, Key.RightControl },
			{ Keys.Left, Key.LeftArrow },
			{ Keys.PageDown, Key.PageDown },
			{ Keys.PageUp, Key.PageUp },
			{ Keys.Return, Key.Return },
			{ Keys.Right, Key.RightArrow },
			{ Keys.Space, Key.Space },
			{ Keys.Up, Key.UpArrow },
		};

		public static void Initialize()
		{
			Trace.Verbose("WinKeyboardオブジェクトの作成...");
			var view = Game.Core.GameView;
			// Arrow keys reach KeyDown only as input keys; any other key stays free for the
			// window's menu shortcuts (F2 to F12).
			view.PreviewKeyDown += (sender, e) => e.IsInputKey = e.KeyCode >= Keys.Left && e.KeyCode <= Keys.Down;
			view.KeyDown += (sender, e) => SetKey(e.KeyCode, true);
			view.KeyUp += (sender, e) => SetKey(e.KeyCode, false);
			view.LostFocus += (sender, e) =>
			{
				lock (keyDown)
				{
					System.Array.Clear(keyDown, 0, KeyCodes);
				}
			};
		}

		static void SetKey(Keys keyCode, bool down)
		{
			Key key;
			if (!keyMap.TryGetValue(keyCode, out key))
				return;
			lock (keyDown)
			{
				keyDown[(int)key] = down;
			}
		}
	}

	/// <summary>
	/// Keys from a DirectInput keyboard; its DirectInput object also serves DMouse.
	/// </summary>
	class DKeyboard : Keyboard
	{
		internal static DirectInput dinput;
		static SlimDX.DirectInput.Keyboard keyboard;

		public static new void Initialize()
		{
			Trace.Verbose("DKeyboardオブジェクトの作成...");
			dinput = new DirectInput();
			OnTopWindowChanged(Game.Core.Window);
		}

		/// <summary>
		/// The device is bound to one window, so it is rebuilt when the top-level window changes.
		/// </summary>
		public static new void OnTopWindowChanged(Control topwindow)
		{
			if (keyboard != null) keyboard.Dispose();
			keyboard = new SlimDX.DirectInput.Keyboard(dinput);
			keyboard.SetCooperativeLevel(topwindow, CooperativeLevel.Nonexclusive | CooperativeLevel.Foreground);
		}

		/// <summary>
		/// Without focus the device cannot be acquired and every key counts as up.
		/// </summary>
		public static void Poll()
		{
			lock (keyDown)
			{
				System.Array.Clear(keyDown, 0, KeyCodes);
				if (keyboard.Acquire().IsFailure || keyboard.Poll().IsFailure)
					return;
				foreach (Key key in keyboard.GetCurrentState().PressedKeys)
				{
					keyDown[(int)key] = true;
				}
			}
		}
	}
}
