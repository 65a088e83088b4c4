/*
 * Declares managed layouts of Win32 structures, flags and return codes used for window messages
 * and placement, synthesized input, menu items, display devices and modes, glyph outlines and text
 * metrics. Structs without a StructLayout attribute get sequential layout by default in C#, so
 * their field order has to match the native order exactly. DISPLAY_DEVICE and DEVMODE_Display are
 * classes whose Unicode strings are marshalled as fixed inline buffers. They set their own size
 * field when constructed, as the native APIs need.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Dalverex.Win32
{
	/// <summary>
	/// http://www.pinvoke.net/からReference.
	/// </summary>
	public class Structures
	{
		/// <summary>
		/// Length in characters of the fixed device-name and form-name buffers.
		/// </summary>
		public const int CCHDEVICENAME = 32;
		public const int CCHFORMNAME = 32;

		/// <summary>
		/// Mirrors the native MSG layout; p is the cursor position when the message was posted.
		/// </summary>
		public struct NativeMessage
		{
			public IntPtr hWnd;
			public uint msg;
			public IntPtr wParam;
			public IntPtr lParam;
			public uint time;
			public Point p;
		}

		/// <summary>
		/// Input record for SendInput; type tells which member of the union is meaningful.
		/// </summary>
		public struct INPUT
		{
			public UInt32 type;
			public Tag union;

			/// <summary>
			/// Explicit layout with both members at offset 0 overlaps them like a C union, so its
			/// size is that of the larger member, MOUSEINPUT.
			/// </summary>
			[StructLayout(LayoutKind.Explicit)]
			public struct Tag
			{
				[FieldOffset(0)]
				public Structures.MOUSEINPUT mi;
				[FieldOffset(0)]
				public Structures.KEYBDINPUT ki;
			}
		} ;
		// 入力構造体
		public struct KEYBDINPUT
		{
			/// <summary>
			/// wVk is a virtual-key code and wScan a hardware scan code; dwFlags selects which one
			/// is used and marks key-up events.
			/// </summary>
			public UInt16 wVk;
			public UInt16 wScan;
			public UInt32 dwFlags;
			public UInt32 time;
			public IntPtr dwExtraInfo;
		} ;
		public struct MOUSEINPUT
		{
			/// <summary>
			/// dx and dy are relative motion unless dwFlags asks for absolute coordinates.
			/// </summary>
			public Int32 dx;
			public Int32 dy;
			public UInt32 mouseData;
			public UInt32 dwFlags;
			public UInt32 time;
			public IntPtr dwExtraInfo;
		}

		public struct WINDOWPLACEMENT
		{
			/// <summary>
			/// length must hold the structure's size before GetWindowPlacement is called; Length
			/// below computes it.
			/// </summary>
			public int length;
			public int flags;
			public int showCmd;
			public System.Drawing.Point ptMinPosition;
			public System.Drawing.Point ptMaxPosition;
			public NativeRectangle rcNormalPosition;
			public static int Length
			{
				get { return Marshal.SizeOf(typeof(WINDOWPLACEMENT)); }
			}
		}

		#region MenuItemInfo
		public struct MENUITEMINFO
		{
			public UInt32 cbSize;
			public UInt32 fMask;
			public UInt32 fType;
			public UInt32 fState;
			public UInt32 wID;
			public IntPtr hSubMenu;
			public IntPtr hbmpChecked;
			public IntPtr hbmpUnchecked;
			public string dwItemData;
			public IntPtr dwTypeData;
			public UInt32 cch;
			public IntPtr hbmpItem;

			/// <summary>
			/// Returns a separator entry with cbSize already filled; every other field stays zero.
			/// </summary>
			public static MENUITEMINFO Regular
			{
				get
				{
					return new MENUITEMINFO()
						{
							cbSize = (uint)Marshal.SizeOf(typeof(MENUITEMINFO)),
							fMask = 0x10,
							fType = NativeMethods.MFT_SEPARATOR,
						};
				}
			}
		}
		#endregion

		#region DISPLAY_DEVICE
		// http://social.msdn.microsoft.com/Forums/en/vbgeneral/thread/dc60d316-7e20-44fc-9d1a-bc765f6f670e
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public class DISPLAY_DEVICE
		{
			/// <summary>
			/// cb must hold the structure's size before EnumDisplayDevices is called, and the
			/// initializer sets it on construction.
			/// </summary>
			public UInt32 cb = (UInt32)Marshal.SizeOf(typeof(DISPLAY_DEVICE));
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
			public string DeviceName = "";
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceString = "";
			public DISPLAY_DEVICE_StateFlags StateFlags;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceID = "";
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceKey = "";
		}
		[Flags]
		public enum DISPLAY_DEVICE_StateFlags : UInt32
		{
			None = 0x00000000,
			/// <summary>
			/// The device is part of the desktop.
			/// </summary>
			DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x00000001,
			DISPLAY_DEVICE_MULTI_DRIVER = 0x00000002,
			/// <summary>
			/// The primary desktop is on the device.
			/// </summary>
			DISPLAY_DEVICE_PRIMARY_DEVICE = 0x00000004,
			/// <summary>
			/// Represents a pseudo device used to mirror application drawing for remoting or other purposes.
			/// </summary>
			DISPLAY_DEVICE_MIRRORING_DRIVER = 0x00000008,
			/// <summary>
			/// The device is VGA compatible.
			/// </summary>
			DISPLAY_DEVICE_VGA_COMPATIBLE = 0x00000010,
			/// <summary>
			/// The device is removable; it cannot be the primary display.
			/// </summary>
			DISPLAY_DEVICE_REMOVABLE = 0x00000020,
			/// <summary>
			/// The device has more display modes than its output devices support.
			/// </summary>
			DISPLAY_DEVICE_MODESPRUNED = 0x08000000,
			DISPLAY_DEVICE_REMOTE = 0x04000000,
			DISPLAY_DEVICE_DISCONNECT = 0x02000000
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public class DEVMODE_Display
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
			public string dmDeviceName;
			public UInt16 dmSpecVersion;
			public UInt16 dmDriverVersion;
			/// <summary>
			/// The size is filled on construction and tells the API how much of the structure is
			/// present.
			/// </summary>
			public UInt16 dmSize = (ushort)Marshal.SizeOf(typeof(DEVMODE_Display));
			public UInt16 dmDriverExtra;
			/// <summary>
			/// Marks which later fields carry values, for example DM_PELSWIDTH | DM_PELSHEIGHT for
			/// a resolution change.
			/// </summary>
			public DEVMODE_Fields dmFields;

			/// <summary>
			/// dmPosition and the two fields after it fill the display side of the native union
			/// that printers use for paper settings.
			/// </summary>
			public POINTL dmPosition = new POINTL();
			public UInt32 dmDisplayOrientation;
			public UInt32 dmDisplayFixedOutput;

			public Int16 dmColor;
			public Int16 dmDuplex;
			public Int16 dmYResolution;
			public Int16 dmTTOption;
			public Int16 dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
			public string dmFormName;
			public UInt16 dmLogPixels;
			public UInt32 dmBitsPerPel;
			public UInt32 dmPelsWidth;
			public UInt32 dmPelsHeight;
			public UInt32 dmDisplayFlags;
			public UInt32 dmDisplayFrequency;
			public UInt32 dmICMMethod;
			public UInt32 dmICMIntent;
			public UInt32 dmMediaType;
			public UInt32 dmDitherType;
			public UInt32 dmReserved1;
			public UInt32 dmReserved2;
			public UInt32 dmPanningWidth;
			public UInt32 dmPanningHeight;
		}
		[Flags]
		public enum DEVMODE_Fields : UInt32
		{
			None = 0x00000000,
			DM_POSITION = 0x00000020,
			DM_BITSPERPEL = 0x00040000,
			DM_PELSWIDTH = 0x00080000,
			DM_PELSHEIGHT = 0x00100000,
			DM_DISPLAYFLAGS = 0x00200000,
			DM_DISPLAYFREQUENCY = 0x00400000,
		}
		/// <summary>
		/// Passed to EnumDisplaySettings as the mode index in place of an ordinal mode number.
		/// </summary>
		public enum EnumDisplaySettings_EnumMode : UInt32
		{
			/// <summary>
			/// デバイスのカレント描画装置モードを検索する。
			/// </summary>
			ENUM_CURRENT_SETTINGS = uint.MaxValue /*0xFFFFFFFF*/,
			
			/// <summary>
			/// デバイスのモニタ(レジストリ)モードを検索する。
			/// </summary>
			ENUM_REGISTRY_SETTINGS = uint.MaxValue - 1	/*0xFFFFFFFE*/
		}
		[Flags]
		public enum ChangeDisplaySettings_Flags : uint
		{
			None = 0x00000000,
			CDS_UPDATEREGISTRY = 0x00000001,
			/// <summary>
			/// CDS_TEST only checks whether the mode could be set, without changing it.
			/// </summary>
			CDS_TEST = 0x00000002,
			CDS_FULLSCREEN = 0x00000004,
			CDS_GLOBAL = 0x00000008,
			CDS_SET_PRIMARY = 0x00000010,
			CDS_VIDEOPARAMETERS = 0x00000020,
			CDS_RESET = 0x40000000,
			CDS_NORESET = 0x10000000
		}
		/// <summary>
		/// Only DISP_CHANGE_SUCCESSFUL (0) means the mode was applied; DISP_CHANGE_RESTART means a
		/// restart is needed first, and negative values are failures.
		/// </summary>
		public enum ChangeDisplaySettings_Result : int
		{
			DISP_CHANGE_SUCCESSFUL = 0,
			DISP_CHANGE_RESTART = 1,
			DISP_CHANGE_FAILED = -1,
			DISP_CHANGE_BADMODE = -2,
			DISP_CHANGE_NOTUPDATED = -3,
			DISP_CHANGE_BADFLAGS = -4,
			DISP_CHANGE_BADPARAM = -5,
			DISP_CHANGE_BADDUALVIEW = -6
		}
		#endregion

		#region GLYPHMETRICS
		/// <summary>
		/// Filled by GetGlyphOutline: the black box is the inked bitmap's size, gmptGlyphOrigin is
		/// its top-left corner relative to the character origin, and gmCellIncX and gmCellIncY give
		/// the advance to the next character.
		/// </summary>
		public struct GLYPHMETRICS
		{
			public Int32 gmBlackBoxX;
			public Int32 gmBlackBoxY;
			[MarshalAs(UnmanagedType.Struct)]
			public POINT gmptGlyphOrigin;
			public Int16 gmCellIncX;
			public Int16 gmCellIncY;
		}
		#endregion

		#region FIXED, POINTFX, MAT2
		/// <summary>
		/// 16.16 fixed-point number: value is the integer part and fract the fraction in 1/65536
		/// units, so 1.25 is value 1 with fract 16384.
		/// </summary>
		public struct FIXED
		{
			public Int16 fract;
			public Int16 value;
		}
		public struct POINTFX
		{
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED x;
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED y;
		}
		/// <summary>
		/// 2x2 transform that GetGlyphOutline applies; eM11 = eM22 = 1 with the rest 0 is the
		/// identity.
		/// </summary>
		public struct MAT2
		{
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED eM11;
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED eM12;
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED eM21;
			[MarshalAs(UnmanagedType.Struct)]
			public FIXED eM22;
		}
		#endregion

		#region TTPOLYGONHEADER, TTPOLYCURVEHEADER
		/// <summary>
		/// Header of one contour in a native outline buffer: cb is its byte size including its
		/// curves, and pfxStart is its first point.
		/// </summary>
		public struct TTPOLYGONHEADER
		{
			public Int32 cb;
			public Int32 dwType;
			[MarshalAs(UnmanagedType.Struct)]
			public POINTFX pfxStart;
		}
		public struct TTPOLYCURVEHEADER
		{
			/// <summary>
			/// wType tells whether the cpfx points that follow form a polyline or a curve.
			/// </summary>
			public Int16 wType;
			public Int16 cpfx;
		}
		#endregion

		#region TEXTMETRIC
		/// <summary>
		/// The one-byte character fields give the layout of the ANSI TEXTMETRICA form.
		/// </summary>
		public struct TEXTMETRIC
		{
			public Int32 tmHeight;
			public Int32 tmAscent;
			public Int32 tmDescent;
			public Int32 tmInternalLeading;
			public Int32 tmExternalLeading;
			public Int32 tmAveCharWidth;
			public Int32 tmMaxCharWidth;
			public Int32 tmWeight;
			public Int32 tmOverhang;
			public Int32 tmDigitizedAspectX;
			public Int32 tmDigitizedAspectY;
			public byte tmFirstChar;
			public byte tmLastChar;
			public byte tmDefaultChar;
			public byte tmBreakChar;
			public byte tmItalic;
			public byte tmUnderlined;
			public byte tmStruckOut;
			public byte tmPitchAndFamily;
			public byte tmCharSet;
		}
		#endregion

		/// <summary>
		/// RECT layout whose right and bottom edges are exclusive; x 10, y 20, width 30, height 40
		/// becomes right 40 and bottom 60, so Width gives back 30.
		/// </summary>
		public struct NativeRectangle
		{
				public Int32 left;
				public Int32 top;
				public Int32 right;
				public Int32 bottom;
				public static NativeRectangle FromRectangle(Rectangle rect)
				{
					var native = new NativeRectangle();
					native.left = rect.Left;
					native.top = rect.Top;
					native.right = rect.Right;
					native.bottom = rect.Bottom;
					return native;
				}
				public Int32 Width { get { return right - left; } }
				public Int32 Height { get { return bottom - top; } }


		}
		public struct POINT
		{
			public Int32 x;
			public Int32 y;
		}
		/// <summary>
		/// Same layout as POINT, with a constructor.
		/// </summary>
		public struct POINTL
		{
			public Int32 x;
			public Int32 y;
			public POINTL(Int32 x, Int32 y)
			{
				this.x = x;
				this.y = y;
			}
		}
	}
}
