/*
 * Describes a vertex made of a 3D position and a color packed into one int, and supplies the
 * stride and fixed-function format that Direct3D 9 needs to draw it. SizeInBytes and Format are
 * combined into VertexInfo. Equality, hashing and ToString all work from the two fields.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using SlimDX;
using SlimDX.Direct3D9;


namespace Dalverex.Drawing
{
	/// <summary>
	/// <para>一部抜粋し独自の表現としている</para>
	/// <para>VertexFormat.Position | VertexFormat.Diffuse</para>
	/// </summary>
	public struct ColoredVertex : IEquatable<ColoredVertex>
	{
		private Vector3 m_Position;
		/// <summary>
		/// Packed color; ToString reads it as ARGB through Color.FromArgb.
		/// </summary>
		private int m_Color;

		[Rendering.VertexElement(DeclarationType.Float3, DeclarationUsage.PositionTransformed)]
		public Vector3 Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		[Rendering.VertexElement(DeclarationType.Color, DeclarationUsage.Color)]
		public int Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		/// <summary>
		/// Gets the size of an instance of this vertex format, in bytes.
		/// </summary>
		public static int SizeInBytes
		{
			// Marshal.SizeOf gives the unmanaged size, so the stride follows any field change: 12
			// bytes of Vector3 plus 4 of int make 16.
			get { return Marshal.SizeOf(typeof(ColoredVertex)); }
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
				return VertexFormat.Position | VertexFormat.Diffuse;
			}
		}

		public ColoredVertex(Vector3 position, int color)
			: this()
		{
			Position = position;
			Color = color;
		}
		public static bool operator ==(ColoredVertex left, ColoredVertex right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(ColoredVertex left, ColoredVertex right)
		{
			return !(left == right);
		}

		public override int GetHashCode()
		{
			// Summing the two hashes keeps equal vertices on equal hashes, though distinct
			// vertices can collide.
			return Position.GetHashCode() + Color.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			// The exact type check lets only a boxed ColoredVertex through; anything else compares
			// unequal.
			if (GetType() != obj.GetType())
				return false;

			return Equals((ColoredVertex)obj);
		}

		public bool Equals(ColoredVertex other)
		{
			return Position == other.Position && Color == other.Color;
		}

		public override string ToString()
		{
			return String.Format(
				CultureInfo.CurrentCulture, "{0} ({1})", Position.ToString(), System.Drawing.Color.FromArgb(Color).ToString());
		}
	}
}
