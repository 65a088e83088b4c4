using System.Runtime.InteropServices;
using SlimDX;
using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{
	/// <summary>
	/// <para>VertexFormat.Position | VertexFormat.Diffuse | VertexFormat.Texture1</para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ColoredTexturedVertex
	{
		/// <summary>
		/// Field order fixes the layout: 12 bytes of position, 4 of packed colour, 8 of texture
		/// coordinates, 24 in total.
		/// </summary>
		public Vector3 Position;
		public int Color;
		public Vector2 TexCoord;

		public static int SizeInBytes
		{
			get { return Marshal.SizeOf(typeof(ColoredTexturedVertex)); }
		}

		public static VertexInfo VertexInfo
		{
			get
			{
				return new VertexInfo()
				{
					Format = Format,
					SizeInBytes = SizeInBytes,
				};
			}
		}

		public static VertexFormat Format
		{
			get
			{
				return VertexFormat.Position | VertexFormat.Diffuse | VertexFormat.Texture1;
			}
		}

		public ColoredTexturedVertex(Vector3 position, int color, Vector2 texCoord)
		{
			Position = position;
			Color = color;
			TexCoord = texCoord;
		}
	}

	/// <summary>
	/// <para>VertexFormat.PositionRhw | VertexFormat.Diffuse | VertexFormat.Texture1</para>
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TransformedColoredTexturedVertex
	{
		/// <summary>
		/// 16 bytes of screen position and rhw, 4 of packed colour, 8 of texture coordinates, 28 in
		/// total.
		/// </summary>
		public Vector4 Position;
		public int Color;
		public Vector2 TexCoord;

		public static int SizeInBytes
		{
			get { return Marshal.SizeOf(typeof(TransformedColoredTexturedVertex)); }
		}

		public TransformedColoredTexturedVertex(Vector4 position, int color, Vector2 texCoord)
		{
			Position = position;
			Color = color;
			TexCoord = texCoord;
		}
	}

	/// <summary>
	/// A vertex format and its stride, as SetStreamSource takes it.
	/// </summary>
	public class VertexInfo
	{
		public VertexFormat Format { get; set; }
		public int SizeInBytes { get; set; }
	}
}
