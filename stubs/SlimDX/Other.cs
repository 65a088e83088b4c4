// Stand-in for SlimDX (DirectX wrapper): the DXGI and Direct3D 10 types the project only names, and one internal type for each namespace it only imports (Windows, Direct2D); nothing here computes.

namespace SlimDX.DXGI
{
	public class Factory
	{
		internal Factory()
		{
		}
	}

	public class Output
	{
		internal Output()
		{
		}
	}

	public struct OutputDescription
	{
	}

	public struct ModeDescription
	{
	}

	public enum Format
	{
		Unknown = 0,
	}
}

namespace SlimDX.Direct3D10
{
	public enum DriverType
	{
		Hardware = 0,
		Reference = 1,
	}
}

namespace SlimDX.Windows
{
	/// <summary>Only here so that the namespace exists; the project imports it and uses nothing from it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace SlimDX.Direct2D
{
	/// <summary>Only here so that the namespace exists; the project imports it and uses nothing from it.</summary>
	internal static class NamespaceMarker
	{
	}
}
