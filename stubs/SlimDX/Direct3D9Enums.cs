// Stand-in for SlimDX (DirectX wrapper): the Direct3D 9 enumerations the project uses; numbers follow the Direct3D 9 / D3DX headers wherever the project's logic tests them (flags, Format names, MultisampleType).
using System;

namespace SlimDX.Direct3D9
{
	/// <summary>Surface formats (D3DFORMAT numbers). The names are printed by the project.</summary>
	public enum Format
	{
		Unknown = 0,
		A8R8G8B8 = 21,
		X8R8G8B8 = 22,
		A8L8 = 51,
	}

	[Flags]
	public enum VertexFormat
	{
		None = 0,
		Position = 0x2,
		PositionRhw = 0x4,
		Diffuse = 0x40,
		Texture1 = 0x100,
	}

	public enum DeclarationType
	{
		Float3 = 2,
		Color = 4,
	}

	public enum DeclarationUsage
	{
		PositionTransformed = 9,
		Color = 10,
	}

	public enum DeclarationMethod
	{
	}

	public enum Pool
	{
		Default = 0,
		Managed = 1,
		SystemMemory = 2,
	}

	[Flags]
	public enum Usage
	{
		None = 0,
		RenderTarget = 0x1,
		WriteOnly = 0x8,
		Dynamic = 0x200,
		AutoGenerateMipMap = 0x400,
	}

	[Flags]
	public enum LockFlags
	{
		None = 0,
		Discard = 0x2000,
	}

	/// <summary>D3DX image filters.</summary>
	public enum Filter
	{
		None = 1,
		Box = 5,
	}

	public enum ImageFileFormat
	{
		Jpg = 1,
		Png = 3,
	}

	/// <summary>The value is the sample count for the counted types (None = 0, NonMaskable = 1).</summary>
	public enum MultisampleType
	{
		None = 0,
		NonMaskable = 1,
	}

	public enum PrimitiveType
	{
		TriangleList = 4,
	}

	[Flags]
	public enum ShaderFlags
	{
		None = 0,
	}

	[Flags]
	public enum SpriteFlags
	{
		AlphaBlend = 0x10,
	}

	/// <summary>D3DX text format flags; None (= 0, top-left) is the project's own name.</summary>
	[Flags]
	public enum DrawTextFormat
	{
		None = 0,
	}

	[Flags]
	public enum CreateFlags
	{
		FpuPreserve = 0x2,
		Multithreaded = 0x4,
		SoftwareVertexProcessing = 0x20,
		HardwareVertexProcessing = 0x40,
		MixedVertexProcessing = 0x80,
	}

	public enum DeviceType
	{
		Hardware = 1,
		Reference = 2,
		Software = 3,
	}

	[Flags]
	public enum PresentFlags
	{
		LockableBackBuffer = 0x1,
	}

	/// <summary>No code names a value; the project tests for Immediate, 0x80000000.</summary>
	[Flags]
	public enum PresentInterval
	{
	}

	[Flags]
	public enum ClearFlags
	{
		Target = 0x1,
	}

	public enum RenderState
	{
		AlphaTestEnable = 15,
		SourceBlend = 19,
		DestinationBlend = 20,
		AlphaRef = 24,
		AlphaFunc = 25,
		AlphaBlendEnable = 27,
		TextureFactor = 60,
		Lighting = 137,
		BlendOperation = 171,
		ScissorTestEnable = 174,
		SourceBlendAlpha = 207,
	}

	public enum Compare
	{
		Greater = 5,
	}

	public enum Blend
	{
		Zero = 1,
		One = 2,
		SourceColor = 3,
		InverseSourceColor = 4,
		SourceAlpha = 5,
		InverseSourceAlpha = 6,
		DestinationColor = 9,
		InverseDestinationColor = 10,
	}

	public enum BlendOperation
	{
		Add = 1,
		Subtract = 2,
		ReverseSubtract = 3,
		Minimum = 4,
		Maximum = 5,
	}

	public enum TransformState
	{
		View = 2,
		Projection = 3,
		World = 256,
	}

	public enum SamplerState
	{
		AddressV = 2,
		MagFilter = 5,
		MinFilter = 6,
		MipFilter = 7,
	}

	public enum TextureFilter
	{
		Linear = 2,
	}

	public enum TextureAddress
	{
		Wrap = 1,
		Clamp = 3,
	}

	public enum TextureStage
	{
		ColorOperation = 1,
		ColorArg1 = 2,
		ColorArg2 = 3,
		AlphaOperation = 4,
		AlphaArg1 = 5,
		AlphaArg2 = 6,
		Constant = 32,
	}

	public enum TextureArgument
	{
		Diffuse = 0,
		Current = 1,
		Texture = 2,
		TFactor = 3,
		Constant = 6,
	}

	public enum TextureOperation
	{
		Disable = 1,
		SelectArg1 = 2,
		Modulate = 4,
		BlendCurrentAlpha = 16,
	}

	[Flags]
	public enum TextureCaps
	{
		None = 0,
		Pow2 = 0x2,
	}

	/// <summary>Device capability bits; AutoGenerateMipMap is the project's name for D3DCAPS2_CANAUTOGENMIPMAP.</summary>
	[Flags]
	public enum Capabilities2
	{
		AutoGenerateMipMap = 0x40000000,
	}
}
