// Stands in for the Windows libraries user32, gdi32 and winmm, which Mono on Linux lacks. Each
// member keeps the name and signature its callers use and does that call's job with Windows
// Forms and System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Dalverex.Win32
{
	/// <summary>
	/// Window message numbers GameWindow.WndProc handles.
	/// </summary>
	public enum WindowMessages
	{
		WM_SIZE = 0x0005,
		WM_ACTIVATEAPP = 0x001C,
		WM_SYSCOMMAND = 0x0112,
		WM_POWERBROADCAST = 0x0218,
	}

	/// <summary>
	/// wParam values of those messages. The SIZE_ and PBT_ values are compared with
	/// Message.WParam, the SC_ values with the masked wParam.
	/// </summary>
	public static class WindowConstants
	{
		public static readonly IntPtr SIZE_RESTORED = (IntPtr)0;
		public static readonly IntPtr SIZE_MINIMIZED = (IntPtr)1;
		public static readonly IntPtr SIZE_MAXIMIZED = (IntPtr)2;
		public static readonly IntPtr PBT_APMQUERYSUSPEND = (IntPtr)0;
		public static readonly IntPtr PBT_APMRESUMESUSPEND = (IntPtr)7;
		public const int SC_SCREENSAVE = 0xF140;
		public const int SC_MONITORPOWER = 0xF170;
	}

	public static class NativeMethods
	{
		public const uint MFT_SEPARATOR = 0x00000800;
		/// <summary>
		/// GetGlyphOutline format: one byte per pixel, levels 0..64, rows padded to 4 bytes.
		/// </summary>
		public const uint GGO_GRAY8_BITMAP = 6;
		const uint GDI_ERROR = uint.MaxValue;

		#region Windows and display (user32)
		/// <summary>
		/// Client area of the control with this handle, origin (0, 0). Empty for an unknown handle.
		/// </summary>
		public static Rectangle GetClientRectangle(IntPtr hWnd)
		{
			var control = Control.FromHandle(hWnd);
			if (control == null)
				return Rectangle.Empty;
			return new Rectangle(Point.Empty, control.ClientSize);
		}

		/// <summary>
		/// Screen bounds of the control with this handle, frame included. Empty for an unknown
		/// handle.
		/// </summary>
		public static Rectangle GetWindowRectangle(IntPtr hWnd)
		{
			var control = Control.FromHandle(hWnd);
			if (control == null)
				return Rectangle.Empty;
			// A child's Bounds are in its parent's client coordinates; a top-level window's are
			// already screen coordinates.
			if (control.Parent != null)
				return control.Parent.RectangleToScreen(control.Bounds);
			return control.Bounds;
		}

		/// <summary>
		/// There is one screen, so every window is on the same monitor.
		/// </summary>
		public static IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags)
		{
			return PrimaryMonitor;
		}
		static readonly IntPtr PrimaryMonitor = (IntPtr)1;

		/// <summary>
		/// Describes the one display adapter there is, named as Windows Forms names the primary
		/// screen: index 0 fills lpDisplayDevice and returns 1, any other index (or a query about an
		/// adapter's monitors) returns 0.
		/// </summary>
		public static int EnumDisplayDevices(string lpDevice, uint iDevNum,
			Structures.DISPLAY_DEVICE lpDisplayDevice, uint dwFlags)
		{
			if (lpDevice != null || iDevNum != 0)
				return 0;
			lpDisplayDevice.DeviceName = Screen.PrimaryScreen.DeviceName;
			return 1;
		}

		/// <summary>
		/// The display mode cannot be changed here; reports success and changes nothing.
		/// </summary>
		public static Structures.ChangeDisplaySettings_Result ChangeDisplaySettingsEx(
			string lpszDeviceName, Structures.DEVMODE_Display lpDevMode, IntPtr hwnd,
			Structures.ChangeDisplaySettings_Flags dwflags, IntPtr lParam)
		{
			return Structures.ChangeDisplaySettings_Result.DISP_CHANGE_SUCCESSFUL;
		}

		/// <summary>
		/// Synthesized mouse input is not available; does nothing.
		/// </summary>
		public static void mouse_event(uint dwFlags, int dx, int dy, uint dwData, IntPtr dwExtraInfo)
		{
		}
		#endregion

		#region Timer resolution (winmm)
		/// <summary>
		/// The timer resolution is not adjustable here; returns TIMERR_NOERROR (0).
		/// </summary>
		public static uint timeBeginPeriod(uint uPeriod)
		{
			return 0;
		}

		public static uint timeEndPeriod(uint uPeriod)
		{
			return 0;
		}
		#endregion

		#region Device contexts and glyphs (user32, gdi32)
		/// <summary>
		/// What a handed-out device context holds: the selected HFONT as the caller passed it, a
		/// Font of our own made from it, and the last glyph built, since callers ask for a glyph
		/// twice (size, then bits).
		/// </summary>
		sealed class DeviceContext
		{
			public IntPtr Selected;
			public Font Font;
			public Glyph LastGlyph;

			public void Select(IntPtr hfont, Font font)
			{
				if (Font != null)
					Font.Dispose();
				Selected = hfont;
				Font = font;
				LastGlyph = null;
			}
		}

		sealed class Glyph
		{
			public uint Char;
			public Structures.MAT2 Matrix;
			public Structures.GLYPHMETRICS Metrics;
			public byte[] Bits;
		}

		static readonly object sync = new object();
		static readonly Dictionary<IntPtr, DeviceContext> contexts = new Dictionary<IntPtr, DeviceContext>();
		static long lastContext;

		/// <summary>
		/// Hands out a new device context with nothing selected. The window is not needed.
		/// </summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			lock (sync)
			{
				var hdc = (IntPtr)(++lastContext);
				contexts.Add(hdc, new DeviceContext());
				return hdc;
			}
		}

		/// <summary>
		/// Forgets hDC (whatever hWnd is given) and returns 1; 0 if hDC is unknown.
		/// </summary>
		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			lock (sync)
			{
				DeviceContext dc;
				if (!contexts.TryGetValue(hDC, out dc))
					return 0;
				dc.Select(IntPtr.Zero, null);
				contexts.Remove(hDC);
				return 1;
			}
		}

		/// <summary>
		/// Selects a font (an HFONT from Font.ToHfont) into hdc and returns the one selected
		/// before, IntPtr.Zero at first. Selecting IntPtr.Zero puts the context back to that
		/// first state. Returns IntPtr.Zero and keeps the selection if hdc is unknown or the font
		/// cannot be read.
		/// </summary>
		public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
		{
			lock (sync)
			{
				DeviceContext dc;
				if (!contexts.TryGetValue(hdc, out dc))
					return IntPtr.Zero;
				Font font = null;
				if (hgdiobj != IntPtr.Zero)
				{
					try
					{
						font = FontFromHfont(hgdiobj);
					}
					catch (Exception)
					{
						return IntPtr.Zero;
					}
				}
				var previous = dc.Selected;
				dc.Select(hgdiobj, font);
				return previous;
			}
		}

		/// <summary>
		/// The ascent in pixels from the family's design metrics; the other fields are 0. False,
		/// with tm zeroed, when hdc is unknown or has no font.
		/// </summary>
		public static bool GetTextMetrics(IntPtr hdc, out Structures.TEXTMETRIC lptm)
		{
			lptm = new Structures.TEXTMETRIC();
			lock (sync)
			{
				DeviceContext dc;
				if (!contexts.TryGetValue(hdc, out dc) || dc.Font == null)
					return false;
				var family = dc.Font.FontFamily;
				var style = dc.Font.Style;
				lptm.tmAscent = (int)Math.Round(family.GetCellAscent(style) * EmPixels(dc.Font) / family.GetEmHeight(style), MidpointRounding.AwayFromZero);
				return true;
			}
		}

		/// <summary>
		/// GGO_GRAY8_BITMAP only (anything else returns GDI_ERROR): the glyph's anti-aliased
		/// bitmap, one byte per pixel with levels 0..64 and rows padded to 4 bytes, cropped to the
		/// black box. lpgm gets the black box size, its top-left relative to the character origin
		/// on the baseline (y upward) and the advance. Returns the bitmap's size in bytes; it is
		/// copied only when lpvBuffer is not IntPtr.Zero and cbBuffer is large enough. A glyph
		/// without ink (a space) gives 0 bytes and a 1x1 black box, like Windows.
		/// </summary>
		public static uint GetGlyphOutline(IntPtr hdc, uint uChar, uint uFormat,
			out Structures.GLYPHMETRICS lpgm, uint cbBuffer, IntPtr lpvBuffer,
			ref Structures.MAT2 lpmat2)
		{
			lpgm = new Structures.GLYPHMETRICS();
			if (uFormat != GGO_GRAY8_BITMAP)
				return GDI_ERROR;
			lock (sync)
			{
				DeviceContext dc;
				if (!contexts.TryGetValue(hdc, out dc) || dc.Font == null)
					return GDI_ERROR;
				var glyph = dc.LastGlyph;
				if (glyph == null || glyph.Char != uChar || !SameMatrix(glyph.Matrix, lpmat2))
				{
					glyph = BuildGlyph(dc.Font, uChar, lpmat2);
					if (glyph == null)
						return GDI_ERROR;
					dc.LastGlyph = glyph;
				}
				lpgm = glyph.Metrics;
				var size = (uint)glyph.Bits.Length;
				if (lpvBuffer != IntPtr.Zero && cbBuffer >= size && size > 0)
					Marshal.Copy(glyph.Bits, 0, lpvBuffer, glyph.Bits.Length);
				return size;
			}
		}
		#endregion

		#region Fonts
		static bool IsMono
		{
			get { return Type.GetType("Mono.Runtime") != null; }
		}

		/// <summary>
		/// A Font of our own for an HFONT from Font.ToHfont. Font.FromHfont does this on .NET, but
		/// in Mono with libgdiplus 6.1 it always fails (OutOfMemory). There ToHfont hands out the
		/// GDI+ font object itself, so its family, size, style and unit are read from it through
		/// GDI+, the library System.Drawing runs on.
		/// </summary>
		static Font FontFromHfont(IntPtr hfont)
		{
			try
			{
				return Font.FromHfont(hfont);
			}
			catch (Exception)
			{
				if (!IsMono)
					throw;
			}
			IntPtr family;
			Check(GdiPlus.GdipGetFamily(hfont, out family));
			var name = new StringBuilder(32);
			try
			{
				Check(GdiPlus.GdipGetFamilyName(family, name, 0));
			}
			finally
			{
				GdiPlus.GdipDeleteFontFamily(family);
			}
			float size;
			int style, unit;
			Check(GdiPlus.GdipGetFontSize(hfont, out size));
			Check(GdiPlus.GdipGetFontStyle(hfont, out style));
			Check(GdiPlus.GdipGetFontUnit(hfont, out unit));
			return new Font(name.ToString(), size, (FontStyle)style, (GraphicsUnit)unit);
		}

		static void Check(int status)
		{
			if (status != 0)
				throw new ExternalException("GDI+ status " + status);
		}

		static class GdiPlus
		{
			[DllImport("gdiplus")]
			public static extern int GdipGetFamily(IntPtr font, out IntPtr family);
			[DllImport("gdiplus")]
			public static extern int GdipDeleteFontFamily(IntPtr family);
			[DllImport("gdiplus", CharSet = CharSet.Unicode)]
			public static extern int GdipGetFamilyName(IntPtr family, StringBuilder name, int language);
			[DllImport("gdiplus")]
			public static extern int GdipGetFontSize(IntPtr font, out float size);
			[DllImport("gdiplus")]
			public static extern int GdipGetFontStyle(IntPtr font, out int style);
			[DllImport("gdiplus")]
			public static extern int GdipGetFontUnit(IntPtr font, out int unit);
		}

		/// <summary>
		/// Em size in pixels at 96 dpi, the size a GDI font of this Font has.
		/// </summary>
		static float EmPixels(Font font)
		{
			if (font.Unit == GraphicsUnit.Pixel || font.Unit == GraphicsUnit.World)
				return font.Size;
			return font.SizeInPoints * 96f / 72f;
		}

		static StringFormat TypographicFormat()
		{
			var format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			return format;
		}

		/// <summary>
		/// Advance width in whole pixels, as GDI gives it.
		/// </summary>
		static int Advance(Graphics graphics, Font font, StringFormat format, string text)
		{
			var width = graphics.MeasureString(text, font, PointF.Empty, format).Width;
			return (int)Math.Round(width, MidpointRounding.AwayFromZero);
		}
		#endregion

		#region Glyph bitmaps
		static bool SameMatrix(Structures.MAT2 a, Structures.MAT2 b)
		{
			return Same(a.eM11, b.eM11) && Same(a.eM12, b.eM12)
				&& Same(a.eM21, b.eM21) && Same(a.eM22, b.eM22);
		}

		static bool Same(Structures.FIXED a, Structures.FIXED b)
		{
			return a.value == b.value && a.fract == b.fract;
		}

		/// <summary>
		/// 16.16 fixed point; the fraction is unsigned as in Windows' FIXED.
		/// </summary>
		static float ToFloat(Structures.FIXED f)
		{
			return f.value + (ushort)f.fract / 65536f;
		}

		/// <summary>
		/// Lays the character out as a GraphicsPath, moves the pen position on the baseline to
		/// (0, 0), applies the MAT2 and rasterizes the outline with 8x8 samples per pixel (the
		/// 65 levels of GGO_GRAY8_BITMAP). The outline is rasterized here because libgdiplus'
		/// FillPath widens shapes by about a pixel. Null for a singular matrix.
		/// </summary>
		static Glyph BuildGlyph(Font font, uint uChar, Structures.MAT2 mat)
		{
			float m11 = ToFloat(mat.eM11), m12 = ToFloat(mat.eM12);
			float m21 = ToFloat(mat.eM21), m22 = ToFloat(mat.eM22);
			if (m11 * m22 - m12 * m21 == 0)
				return null;
			string text;
			if (uChar <= 0x10FFFF && (uChar < 0xD800 || uChar > 0xDFFF))
				text = char.ConvertFromUtf32((int)uChar);
			else
				text = ((char)uChar).ToString();

			var glyph = new Glyph { Char = uChar, Matrix = mat };
			var family = font.FontFamily;
			var style = (int)(font.Style & (FontStyle.Bold | FontStyle.Italic));
			var em = EmPixels(font);
			int advance;
			PointF[] points;
			byte[] types;
			float baseline;
			using (var format = TypographicFormat())
			{
				using (var bitmap = new Bitmap(1, 1))
				using (var graphics = Graphics.FromImage(bitmap))
					advance = Advance(graphics, font, format, text);
				using (var path = new GraphicsPath())
				{
					path.AddString(text, family, style, em, PointF.Empty, format);
					points = path.PointCount > 0 ? path.PathPoints : new PointF[0];
					types = path.PointCount > 0 ? path.PathTypes : new byte[0];
				}
				baseline = points.Length > 0 ? Baseline(text, points, family, style, em, format) : 0;
			}
			glyph.Metrics.gmCellIncX = (short)Math.Round(advance * m11, MidpointRounding.AwayFromZero);

			// y grows downward here, upward in MAT2.
			for (int i = 0; i < points.Length; ++i)
			{
				float x = points[i].X, y = points[i].Y - baseline;
				points[i] = new PointF(m11 * x - m21 * y, -m12 * x + m22 * y);
			}
			var edges = Flatten(points, types);
			Rasterize(glyph, edges);
			return glyph;
		}

		/// <summary>
		/// Baseline of the layout of text alone, in its path's coordinates. The layout puts the
		/// baseline at the line's ascent, which depends on the fonts the line uses. 'H' stands on
		/// the baseline, so "H" + text is laid out as well: the text's figures follow H's, and the
		/// offset between them and the text laid out alone carries the baseline over.
		/// </summary>
		static float Baseline(string text, PointF[] alone, FontFamily family, int style, float em,
			StringFormat format)
		{
			int hFigures;
			float hBottom = float.MinValue;
			using (var h = new GraphicsPath())
			{
				h.AddString("H", family, style, em, PointF.Empty, format);
				hFigures = 0;
				if (h.PointCount > 0)
				{
					foreach (var t in h.PathTypes)
						if ((t & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
							++hFigures;
					foreach (var p in h.PathPoints)
						hBottom = Math.Max(hBottom, p.Y);
				}
			}
			if (hFigures == 0)
				return em * family.GetCellAscent((FontStyle)style) / family.GetEmHeight((FontStyle)style);
			using (var both = new GraphicsPath())
			{
				both.AddString("H" + text, family, style, em, PointF.Empty, format);
				if (both.PointCount == 0)
					return hBottom;
				var points = both.PathPoints;
				var types = both.PathTypes;
				float bottom = float.MinValue, top = float.MaxValue;
				int figure = -1;
				for (int i = 0; i < points.Length; ++i)
				{
					if ((types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
						++figure;
					if (figure < hFigures)
						bottom = Math.Max(bottom, points[i].Y);
					else
						top = Math.Min(top, points[i].Y);
				}
				if (top == float.MaxValue)
					return hBottom;
				float aloneTop = float.MaxValue;
				foreach (var p in alone)
					aloneTop = Math.Min(aloneTop, p.Y);
				return aloneTop + (bottom - top);
			}
		}

		struct Edge
		{
			public float X0, Y0, X1, Y1;
		}

		/// <summary>
		/// The path's figures as closed polygons of straight edges; Bezier segments are cut into
		/// pieces of at most about half a pixel.
		/// </summary>
		static List<Edge> Flatten(PointF[] points, byte[] types)
		{
			var edges = new List<Edge>();
			PointF start = PointF.Empty, current = PointF.Empty;
			bool open = false;
			for (int i = 0; i < points.Length; ++i)
			{
				var type = types[i] & (byte)PathPointType.PathTypeMask;
				if (type == (byte)PathPointType.Start)
				{
					if (open)
						AddEdge(edges, current, start);
					start = current = points[i];
					open = true;
				}
				else if (type == (byte)PathPointType.Bezier3 && i + 2 < points.Length)
				{
					PointF c1 = points[i], c2 = points[i + 1], end = points[i + 2];
					var length = Distance(current, c1) + Distance(c1, c2) + Distance(c2, end);
					var steps = Math.Max(1, Math.Min(64, (int)Math.Ceiling(length * 2)));
					var from = current;
					for (int s = 1; s <= steps; ++s)
					{
						float t = (float)s / steps, u = 1 - t;
						var to = new PointF(
							u * u * u * from.X + 3 * u * u * t * c1.X + 3 * u * t * t * c2.X + t * t * t * end.X,
							u * u * u * from.Y + 3 * u * u * t * c1.Y + 3 * u * t * t * c2.Y + t * t * t * end.Y);
						AddEdge(edges, current, to);
						current = to;
					}
					i += 2;
				}
				else
				{
					AddEdge(edges, current, points[i]);
					current = points[i];
				}
			}
			if (open)
				AddEdge(edges, current, start);
			return edges;
		}

		static float Distance(PointF a, PointF b)
		{
			float dx = a.X - b.X, dy = a.Y - b.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		static void AddEdge(List<Edge> edges, PointF from, PointF to)
		{
			if (from.Y != to.Y)
				edges.Add(new Edge { X0 = from.X, Y0 = from.Y, X1 = to.X, Y1 = to.Y });
		}

		const int Samples = 8;

		/// <summary>
		/// Counts, with the nonzero winding rule, how many of each pixel's 8x8 sample points lie
		/// inside, crops to the pixels that have any and fills glyph's bits and black box.
		/// </summary>
		static void Rasterize(Glyph glyph, List<Edge> edges)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (var e in edges)
			{
				minX = Math.Min(minX, Math.Min(e.X0, e.X1));
				maxX = Math.Max(maxX, Math.Max(e.X0, e.X1));
				minY = Math.Min(minY, Math.Min(e.Y0, e.Y1));
				maxY = Math.Max(maxY, Math.Max(e.Y0, e.Y1));
			}
			int[,] cover = null;
			int left = 0, top = 0, width = 0, height = 0;
			if (edges.Count > 0)
			{
				left = (int)Math.Floor(minX);
				top = (int)Math.Floor(minY);
				width = (int)Math.Ceiling(maxX) - left + 1;
				height = (int)Math.Ceiling(maxY) - top + 1;
				cover = new int[height, width];
				var crossings = new List<KeyValuePair<float, int>>();
				for (int row = 0; row < height * Samples; ++row)
				{
					float y = top + (row + 0.5f) / Samples;
					crossings.Clear();
					foreach (var e in edges)
					{
						// Half-open in y, so a vertex shared by two edges counts once.
						if ((e.Y0 <= y && y < e.Y1) || (e.Y1 <= y && y < e.Y0))
						{
							var x = e.X0 + (y - e.Y0) * (e.X1 - e.X0) / (e.Y1 - e.Y0);
							crossings.Add(new KeyValuePair<float, int>(x, e.Y1 > e.Y0 ? 1 : -1));
						}
					}
					crossings.Sort((a, b) => a.Key.CompareTo(b.Key));
					int winding = 0;
					for (int k = 0; k + 1 < crossings.Count; ++k)
					{
						winding += crossings[k].Value;
						if (winding == 0)
							continue;
						// Samples sit at (column + 0.5) / 8; count those in [from, to).
						int first = (int)Math.Ceiling((crossings[k].Key - left) * Samples - 0.5f);
						int last = (int)Math.Ceiling((crossings[k + 1].Key - left) * Samples - 0.5f);
						first = Math.Max(first, 0);
						last = Math.Min(last, width * Samples);
						for (int column = first; column < last; ++column)
							++cover[row / Samples, column / Samples];
					}
				}
			}

			int inkLeft = int.MaxValue, inkTop = int.MaxValue, inkRight = -1, inkBottom = -1;
			for (int y = 0; y < height; ++y)
				for (int x = 0; x < width; ++x)
					if (cover[y, x] > 0)
					{
						inkLeft = Math.Min(inkLeft, x);
						inkRight = Math.Max(inkRight, x);
						inkTop = Math.Min(inkTop, y);
						inkBottom = Math.Max(inkBottom, y);
					}
			if (inkRight < 0)
			{
				glyph.Metrics.gmBlackBoxX = 1;
				glyph.Metrics.gmBlackBoxY = 1;
				glyph.Bits = new byte[0];
				return;
			}
			int boxWidth = inkRight - inkLeft + 1, boxHeight = inkBottom - inkTop + 1;
			int pitch = (boxWidth + 3) / 4 * 4;
			var bits = new byte[pitch * boxHeight];
			for (int y = 0; y < boxHeight; ++y)
				for (int x = 0; x < boxWidth; ++x)
					bits[y * pitch + x] = (byte)cover[inkTop + y, inkLeft + x];
			glyph.Bits = bits;
			glyph.Metrics.gmBlackBoxX = boxWidth;
			glyph.Metrics.gmBlackBoxY = boxHeight;
			glyph.Metrics.gmptGlyphOrigin.x = left + inkLeft;
			glyph.Metrics.gmptGlyphOrigin.y = -(top + inkTop);
		}
		#endregion
	}
}
