// Stand-in for SlimDX (DirectX wrapper): the Direct3D 9 object, adapter queries and the device. The device keeps its targets, viewport and buffers and draws/presents nothing; adapter answers are computed for the one screen there is (primary screen bounds, X8R8G8B8, 60 Hz).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SlimDX.Direct3D9
{
	/// <summary>The result codes the project compares with (HRESULT values of d3d9.h).</summary>
	public static class ResultCode
	{
		public static readonly Result Success = new Result(0);
		public static readonly Result DeviceLost = new Result(unchecked((int)0x88760868));
		public static readonly Result DeviceNotReset = new Result(unchecked((int)0x88760869));
		public static readonly Result DriverInternalError = new Result(unchecked((int)0x88760827));

		internal static readonly Result Failure = new Result(unchecked((int)0x80004005));
		internal static readonly Result NotAvailable = new Result(unchecked((int)0x8876086A));
		internal static readonly Result InvalidCall = new Result(unchecked((int)0x8876086C));
		internal static readonly Result InvalidData = new Result(unchecked((int)0x88760B59));
	}

	/// <summary>Thrown by a failing call while Configuration.ThrowOnError is true.</summary>
	public class Direct3D9Exception : SlimDXException
	{
		internal Direct3D9Exception(Result result)
			: base(result)
		{
		}
	}

	/// <summary>Records each call's result in Result.Last and turns failures into exceptions when asked to.</summary>
	internal static class Call
	{
		public static Result Ok()
		{
			return Result.Record(ResultCode.Success);
		}

		public static Result Fail(Result code)
		{
			Result.Record(code);
			if (Configuration.ThrowOnError)
				throw new Direct3D9Exception(code);
			return code;
		}

		/// <summary>For constructors, which cannot return a failure.</summary>
		public static Direct3D9Exception Exception(Result code)
		{
			Result.Record(code);
			return new Direct3D9Exception(code);
		}
	}

	/// <summary>Per-format facts the stand-in needs.</summary>
	internal static class FormatInfo
	{
		public static int BytesPerPixel(Format format)
		{
			return format == Format.A8L8 ? 2 : 4;
		}
	}

	/// <summary>The one screen: its size, name and the modes offered for it.</summary>
	internal static class ScreenInfo
	{
		public const Format DisplayFormat = Format.X8R8G8B8;
		public const int RefreshRate = 60;

		static readonly Size[] commonSizes =
		{
			new Size(640, 480), new Size(800, 600), new Size(1024, 768), new Size(1152, 864),
			new Size(1280, 720), new Size(1280, 768), new Size(1280, 800), new Size(1280, 960),
			new Size(1280, 1024), new Size(1360, 768), new Size(1366, 768), new Size(1440, 900),
			new Size(1600, 900), new Size(1600, 1200), new Size(1680, 1050), new Size(1920, 1080),
			new Size(1920, 1200), new Size(2560, 1440), new Size(2560, 1600), new Size(3840, 2160),
		};

		/// <summary>Primary screen bounds; 1024x768 when no screen can be asked (no display at all).</summary>
		public static Size Size
		{
			get
			{
				try
				{
					Rectangle bounds = Screen.PrimaryScreen.Bounds;
					if (bounds.Width > 0 && bounds.Height > 0)
						return bounds.Size;
				}
				catch (Exception)
				{
				}
				return new Size(1024, 768);
			}
		}

		public static string DeviceName
		{
			get { return Screen.PrimaryScreen.DeviceName; }
		}

		public static DisplayMode CurrentMode
		{
			get
			{
				Size size = Size;
				return new DisplayMode { Width = size.Width, Height = size.Height, RefreshRate = RefreshRate, Format = DisplayFormat };
			}
		}

		/// <summary>The common sizes that fit the screen plus the screen's own, by width then height.</summary>
		public static List<DisplayMode> Modes(Format format)
		{
			var modes = new List<DisplayMode>();
			if (format != DisplayFormat)
				return modes;
			Size screen = Size;
			var sizes = new List<Size>();
			foreach (Size s in commonSizes)
			{
				if (s.Width <= screen.Width && s.Height <= screen.Height)
					sizes.Add(s);
			}
			if (!sizes.Contains(screen))
				sizes.Add(screen);
			sizes.Sort((a, b) => a.Width != b.Width ? a.Width.CompareTo(b.Width) : a.Height.CompareTo(b.Height));
			foreach (Size s in sizes)
				modes.Add(new DisplayMode { Width = s.Width, Height = s.Height, RefreshRate = RefreshRate, Format = format });
			return modes;
		}
	}

	/// <summary>The Direct3D 9 object: one adapter, driving the primary screen.</summary>
	public class Direct3D : IDisposable
	{
		public Direct3D()
		{
			Call.Ok();
		}

		public AdapterCollection Adapters
		{
			get { return new AdapterCollection(); }
		}

		public DisplayMode GetAdapterDisplayMode(int adapter)
		{
			Call.Ok();
			return ScreenInfo.CurrentMode;
		}

		public int GetAdapterModeCount(int adapter, Format format)
		{
			if (adapter != 0)
				return 0;
			return ScreenInfo.Modes(format).Count;
		}

		public DisplayMode EnumerateAdapterModes(int adapter, Format format, int modeIndex)
		{
			Call.Ok();
			return ScreenInfo.Modes(format)[modeIndex];
		}

		/// <summary>A fixed non-zero handle standing for the one monitor.</summary>
		public IntPtr GetAdapterMonitor(int adapter)
		{
			return adapter == 0 ? new IntPtr(1) : IntPtr.Zero;
		}

		/// <summary>True for a hardware device on the display format with an X8R8G8B8 or A8R8G8B8 back buffer.</summary>
		public bool CheckDeviceType(int adapter, DeviceType deviceType, Format adapterFormat, Format backBufferFormat, bool windowed)
		{
			bool ok = adapter == 0 && deviceType == DeviceType.Hardware
				&& adapterFormat == ScreenInfo.DisplayFormat
				&& (backBufferFormat == Format.X8R8G8B8 || backBufferFormat == Format.A8R8G8B8);
			return Answer(ok);
		}

		public void Dispose()
		{
		}

		static bool Answer(bool ok)
		{
			Result.Record(ok ? ResultCode.Success : ResultCode.NotAvailable);
			return ok;
		}
	}

	public class Direct3DEx : Direct3D
	{
		public Direct3DEx()
		{
		}
	}

	public class AdapterCollection : IEnumerable<AdapterInformation>
	{
		internal AdapterCollection()
		{
		}

		public AdapterInformation this[int index]
		{
			get { return new AdapterInformation(0); }
		}

		public IEnumerator<AdapterInformation> GetEnumerator()
		{
			yield return new AdapterInformation(0);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class AdapterInformation
	{
		internal AdapterInformation(int adapter)
		{
			Adapter = adapter;
			Details = new AdapterDetails();
		}

		/// <summary>The adapter ordinal.</summary>
		public int Adapter { get; private set; }

		public AdapterDetails Details { get; private set; }
	}

	public class AdapterDetails
	{
		internal AdapterDetails()
		{
			DeviceName = ScreenInfo.DeviceName;
			Description = "Stand-in Direct3D 9 adapter";
		}

		/// <summary>The display device name, the same as the primary Screen's DeviceName.</summary>
		public string DeviceName { get; private set; }

		public string Description { get; private set; }
	}

	/// <summary>What the stand-in device reports: a modern hardware device without power-of-two limits.</summary>
	public class Capabilities
	{
		internal Capabilities()
		{
			Caps2 = Capabilities2.AutoGenerateMipMap;
			TextureCaps = TextureCaps.None;
		}

		public Capabilities2 Caps2 { get; private set; }

		public TextureCaps TextureCaps { get; private set; }
	}

	public struct DisplayMode
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public int RefreshRate { get; set; }
		public Format Format { get; set; }
	}

	public struct Viewport
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public float MaxZ { get; set; }
	}

	/// <summary>Plain storage for the presentation settings of a device.</summary>
	public class PresentParameters
	{
		public PresentParameters()
		{
			Windowed = true;
			BackBufferCount = 1;
		}

		public int BackBufferWidth { get; set; }
		public int BackBufferHeight { get; set; }
		public Format BackBufferFormat { get; set; }
		public int BackBufferCount { get; set; }
		public MultisampleType Multisample { get; set; }
		public int MultisampleQuality { get; set; }
		public IntPtr DeviceWindowHandle { get; set; }
		public bool Windowed { get; set; }
		public bool EnableAutoDepthStencil { get; set; }
		public Format AutoDepthStencilFormat { get; set; }
		public PresentFlags PresentFlags { get; set; }
		public int FullScreenRefreshRateInHertz { get; set; }
		public PresentInterval PresentationInterval { get; set; }

		public PresentParameters Clone()
		{
			return (PresentParameters)MemberwiseClone();
		}
	}

	/// <summary>
	/// A Direct3D 9 device that keeps its render targets, viewport and buffers and draws and
	/// presents nothing. Like
	/// Direct3D 9, it fills in a zero back-buffer size from the window's client area and an Unknown
	/// windowed back-buffer format from the display format, writing them back into the
	/// PresentParameters it was given.
	/// </summary>
	public class Device : IDisposable
	{
		readonly IntPtr focusWindow;
		Viewport viewport;
		Surface backBuffer;
		readonly Surface[] renderTargets = new Surface[4];

		public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
		{
			focusWindow = controlHandle;
			if (!Apply(presentParameters[0]))
				throw Call.Exception(ResultCode.InvalidCall);
			Call.Ok();
		}

		public Capabilities Capabilities
		{
			get { return new Capabilities(); }
		}

		/// <summary>Starts as the whole back buffer; setting render target 0 resets it to that target's size.</summary>
		public Viewport Viewport
		{
			get { return viewport; }
			set { viewport = value; }
		}

		public Rectangle ScissorRect { get; set; }

		public IndexBuffer Indices { get; set; }

		public VertexFormat VertexFormat { get; set; }

		public Result Present()
		{
			return Call.Ok();
		}

		public Result TestCooperativeLevel()
		{
			return Call.Ok();
		}

		public Result Reset(params PresentParameters[] presentParameters)
		{
			if (!Apply(presentParameters[0]))
				return Call.Fail(ResultCode.InvalidCall);
			return Call.Ok();
		}

		public Result BeginScene()
		{
			return Call.Ok();
		}

		public Result EndScene()
		{
			return Call.Ok();
		}

		public Result Clear(ClearFlags clearFlags, int color, float zdepth, int stencil)
		{
			return Call.Ok();
		}

		/// <summary>A new reference to the current render target; disposing it leaves the device's own.</summary>
		public Surface GetRenderTarget(int index)
		{
			Surface current = renderTargets[index];
			if (current == null)
			{
				Call.Fail(ResultCode.NotAvailable);
				return null;
			}
			Call.Ok();
			return current.NewReference();
		}

		public Result SetRenderTarget(int index, Surface target)
		{
			renderTargets[index] = target;
			if (index == 0)
				viewport = FullViewport(target.Width, target.Height);
			return Call.Ok();
		}

		public Surface GetBackBuffer(int swapChain, int backBuffer)
		{
			Call.Ok();
			return this.backBuffer.NewReference();
		}

		public Result SetStreamSource(int stream, VertexBuffer streamData, int offsetInBytes, int stride)
		{
			return Call.Ok();
		}

		public Result DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertexIndex, int minimumVertexIndex, int vertexCount, int startIndex, int primitiveCount)
		{
			return Call.Ok();
		}

		public Result SetRenderState(RenderState state, bool value)
		{
			return Call.Ok();
		}

		public Result SetRenderState(RenderState state, int value)
		{
			return Call.Ok();
		}

		public Result SetRenderState<T>(RenderState state, T value) where T : struct, Enum
		{
			return Call.Ok();
		}

		public Result SetTransform(TransformState state, Matrix value)
		{
			return Call.Ok();
		}

		public Result SetTexture(int sampler, BaseTexture texture)
		{
			return Call.Ok();
		}

		public Result SetSamplerState(int sampler, SamplerState type, TextureFilter textureFilter)
		{
			return Call.Ok();
		}

		public Result SetSamplerState(int sampler, SamplerState type, TextureAddress textureAddress)
		{
			return Call.Ok();
		}

		public Result SetTextureStageState(int stage, TextureStage type, TextureArgument textureArgument)
		{
			return Call.Ok();
		}

		public Result SetTextureStageState(int stage, TextureStage type, TextureOperation textureOperation)
		{
			return Call.Ok();
		}

		public Result SetTextureStageState(int stage, TextureStage type, int value)
		{
			return Call.Ok();
		}

		/// <summary>Copies the source's texture memory into the destination where the levels match in size and format.</summary>
		public Result UpdateTexture(BaseTexture sourceTexture, BaseTexture destinationTexture)
		{
			var source = sourceTexture as Texture;
			var destination = destinationTexture as Texture;
			if (source != null && destination != null)
				Texture.CopyLevels(source, destination);
			return Call.Ok();
		}

		public void Dispose()
		{
			Indices = null;
		}

		bool Apply(PresentParameters pp)
		{
			if (pp.Windowed)
			{
				if (pp.BackBufferWidth <= 0 || pp.BackBufferHeight <= 0)
				{
					Size client = ClientSize(pp.DeviceWindowHandle != IntPtr.Zero ? pp.DeviceWindowHandle : focusWindow);
					if (pp.BackBufferWidth <= 0)
						pp.BackBufferWidth = client.Width;
					if (pp.BackBufferHeight <= 0)
						pp.BackBufferHeight = client.Height;
				}
				if (pp.BackBufferFormat == Format.Unknown)
					pp.BackBufferFormat = ScreenInfo.DisplayFormat;
			}
			else if (pp.BackBufferWidth <= 0 || pp.BackBufferHeight <= 0)
			{
				return false;
			}
			if (pp.BackBufferCount <= 0)
				pp.BackBufferCount = 1;

			backBuffer = new Surface(this, pp.BackBufferWidth, pp.BackBufferHeight, pp.BackBufferFormat);
			for (int i = 0; i < renderTargets.Length; i++)
				renderTargets[i] = null;
			renderTargets[0] = backBuffer;
			viewport = FullViewport(pp.BackBufferWidth, pp.BackBufferHeight);
			return true;
		}

		static Size ClientSize(IntPtr window)
		{
			try
			{
				Control control = window != IntPtr.Zero ? Control.FromHandle(window) : null;
				if (control != null && control.ClientSize.Width > 0 && control.ClientSize.Height > 0)
					return control.ClientSize;
			}
			catch (Exception)
			{
			}
			return ScreenInfo.Size;
		}

		static Viewport FullViewport(int width, int height)
		{
			return new Viewport { X = 0, Y = 0, Width = width, Height = height };
		}
	}

	public class DeviceEx : Device
	{
		public DeviceEx(Direct3DEx direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentParameters)
			: base(direct3D, adapter, deviceType, controlHandle, createFlags, presentParameters)
		{
		}
	}
}
