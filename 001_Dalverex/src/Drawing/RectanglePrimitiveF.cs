/*
 * Builds a screen-space quad for a texture region as four vertices, ordered top-left, top-right,
 * bottom-left, bottom-right, each with its own ARGB color, plus two triangles over them.
 * Constructors store position, size, texture part and colors. Every BuildVertex variant and
 * BuildVertexBytes derive corners and texture coordinates through the private Info struct, so all
 * outputs share one geometry. The vertex formats differ only in whether they carry texture
 * coordinates and a w component.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Runtime.InteropServices;

using SlimDX;
using SlimDX.Direct3D9;

using Dalverex;

namespace Dalverex.Drawing
{
	public class RectanglePrimitiveF : PrimitiveBuilder
	{
		private Vector2 _point;
		private Vector2 _size;
		private TexturePart _texture;
		private float z = 0f;
		/// <summary>
		/// One packed ARGB value per corner, in the vertex order top-left, top-right, bottom-left,
		/// bottom-right.
		/// </summary>
		private int[] _colors = new int[4];
		/// <summary>
		/// The w of 1 is written only into the transformed vertices, which carry a four-component
		/// position.
		/// </summary>
		private float w = 1f;


		// Size taken from the texture image
		public RectanglePrimitiveF(TexturePart part, Vector2 point)
		{
			// The quad takes the full image size of the part's texture, so part must not be null
			// here.
			Size sz = part.TextureEx.SizeImage;
			Init(part, point, new Vector2(sz.Width, sz.Height));
			InitColor(Color.White);
		}

		public RectanglePrimitiveF(TexturePart part, Vector2 point, Color color)
		{
			Size sz = part.TextureEx.SizeImage;
			Init(part, point, new Vector2(sz.Width, sz.Height));
			InitColor(color);
		}

		public RectanglePrimitiveF(TexturePart part, Vector2 point, Color[] colors)
		{
			Size sz = part.TextureEx.SizeImage;
			Init(part, point, new Vector2(sz.Width, sz.Height));
			InitColor(colors);
		}


		// Explicit size
		public RectanglePrimitiveF(TexturePart part, Vector2 point, Vector2 size)
		{
			// Only the explicit-size constructors do not dereference part; with a null part, Info
			// leaves both UV corners at zero.
			Init(part, point, size);
			InitColor(Color.White);
		}

		public RectanglePrimitiveF(TexturePart part, Vector2 point, Vector2 size, Color color)
		{
			Init(part, point, size);
			InitColor(color);
		}

		public RectanglePrimitiveF(TexturePart part, Vector2 point, Vector2 size, Color[] colors)
		{
			Init(part, point, size);
			InitColor(colors);
		}

		// Impl 
		private void Init(TexturePart part, Vector2 point, Vector2 size)
		{
			_texture = part;
			_point = point;
			_size = size;
		}

		private void InitColor(Color color)
		{
			for (int i = 0; i < _colors.Length; ++i)
			{
				_colors[i] = color.ToArgb();
			}
		}

		private void InitColor(Color[] colors)
		{
			for (int i = 0; i < _colors.Length; ++i)
			{
				// Reads exactly the first four entries: fewer than four colors throws
				// IndexOutOfRangeException, and extra colors are ignored.
				_colors[i] = colors[i].ToArgb();
			}
		}

		#region IPrimitive メンバー

		public override int BuildVertexBytes(ref byte[] outbytes, int offset)
		{
			Info info = new Info(this);

			ColoredTexturedVertex[] vertices = {
				new ColoredTexturedVertex(new Vector3(info.xy1, z), _colors[0], info.uv1),
				new ColoredTexturedVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
				new ColoredTexturedVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
				new ColoredTexturedVertex(new Vector3(info.xy2, z), _colors[3], info.uv2)
			};

			// StructureToPtr needs unmanaged memory, so one buffer the size of a single vertex is
			// reused for all four copies into outbytes. The caller's array must hold four vertex
			// sizes starting at offset.
			int size = Marshal.SizeOf(vertices[0]);
			IntPtr ptr = Marshal.AllocHGlobal(size);

			foreach (ColoredTexturedVertex v in vertices)
			{
				Marshal.StructureToPtr(v, ptr, false);
				Marshal.Copy(ptr, outbytes, offset, size);
				offset += size;
			}

			Marshal.FreeHGlobal(ptr);

			// Returns the bytes written, four times the marshaled vertex size, so the caller can
			// advance its own offset.
			return size * vertices.Length;
		}

		public override void BuildVertex(out List<TransformedColoredTexturedVertex> vertex)
		{
			Info info = new Info(this);			

			vertex = new List<TransformedColoredTexturedVertex> {
				new TransformedColoredTexturedVertex(new Vector4(info.xy1, z, w), _colors[0], info.uv1),
				new TransformedColoredTexturedVertex(new Vector4(info.xy2.X, info.xy1.Y, z, w), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
				new TransformedColoredTexturedVertex(new Vector4(info.xy1.X, info.xy2.Y, z, w), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
				new TransformedColoredTexturedVertex(new Vector4(info.xy2, z, w), _colors[3], info.uv2) 
			};
		}

		public override void BuildVertex(out List<ColoredTexturedVertex> vertex)
		{
			Info info = new Info(this);

			vertex = new List<ColoredTexturedVertex> {
				new ColoredTexturedVertex(new Vector3(info.xy1, z), _colors[0], info.uv1),
				new ColoredTexturedVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
				new ColoredTexturedVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
				new ColoredTexturedVertex(new Vector3(info.xy2, z), _colors[3], info.uv2) 
			};
		}

		public override void BuildVertex(out List<ColoredVertex> vertex)
		{
			Info info = new Info(this);

			vertex = new List<ColoredVertex> {
				new ColoredVertex(new Vector3(info.xy1, z), _colors[0]),
				new ColoredVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1]),
				new ColoredVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2]),
				new ColoredVertex(new Vector3(info.xy2, z), _colors[3])
			};
		}

		public override List<short> BuildIndex()
		{
			// 0 1
			// 2 3
			return new List<short> { 0, 1, 2, 1, 3, 2 };
		}

		public override int ByteSize()
		{
			return 4 * TransformedColoredTexturedVertex.SizeInBytes;
		}

		public override int Length { get { return 4; } }
		public override int IndexLength { get { return 6; } }

		#endregion
		
		#region Private Memb
		private struct Info
		{
			public Vector2 xy1; // Left Top
			public Vector2 xy2; // Right Bottom
			public Vector2 uv1;
			public Vector2 uv2;

			public Info(RectanglePrimitiveF r)
			{
				float x1 = r._point.X;
				float y1 = r._point.Y;
				xy1 = new Vector2(x1, y1);
				// The right-bottom corner is position plus size; for example, point (10,20) with
				// size (32,16) gives (42,36).
				xy2 = new Vector2(x1 + r._size.X, y1 + r._size.Y);

				if (r._texture != null)
				{
					// "c"enter
					Vector2 uvc = r._texture.UV;
					Vector2 size = r._texture.UVSize;

					// Half a texel in UV units moves sampling to texel centers; for a
					// 256-pixel-wide texture, cx is 1/256/2 = 0.001953.
					float cx = 1f / r._texture.Size.Width / 2f;
					float cy = 1f / r._texture.Size.Height / 2f;

					uv1 = new Vector2(uvc.X + cx, uvc.Y + cy);
					// The far corner adds the region's UVSize to its UV origin, with the same
					// half-texel shift.
					uv2 = new Vector2(uvc.X + size.X + cx, uvc.Y + size.Y + cy);
				}
				else
				{
					uv1 = new Vector2();
					uv2 = new Vector2();
				}
			}
		}
		#endregion

	}
}
