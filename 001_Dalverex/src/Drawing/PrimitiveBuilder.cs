/*
 * Defines a contract for turning a drawable primitive into vertex lists, raw vertex bytes and an
 * index list, plus one implementation that makes a textured, per-corner-colored quad from a
 * texture part, a top-left point and a size. Each build method first creates an Info that works
 * out corner positions and texture coordinates from the current fields. It then emits the four
 * vertices in the order top-left, top-right, bottom-left, bottom-right. BuildIndex joins them into
 * two triangles, and the per-corner colors follow that same vertex order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

using SlimDX;
using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{
    public abstract class PrimitiveBuilder
    {
        abstract public void BuildVertex(out List<TransformedColoredTexturedVertex> vertex);

        abstract public void BuildVertex(out List<ColoredTexturedVertex> vertex);
        abstract public void BuildVertex(out List<ColoredVertex> vertex);

        /// <summary>
        /// Writes the vertices into outbytes from offset on and returns the byte count written; the
        /// array is not grown here, so the caller must size it.
        /// </summary>
        abstract public int BuildVertexBytes(ref byte[] outbytes, int offset);
        abstract public List<short> BuildIndex();

        abstract public int ByteSize();
        abstract public int Length { get; }
        abstract public int IndexLength { get; }
    }

    //共に左上、右下の順
    public class RectanglePrimitive : PrimitiveBuilder
    {
        Point _point;
        Size _size;
        TexturePart _texture;
        /// <summary>
        /// Divides the half-texel offset in Info: at the default 1 the shift is half a texel, and
        /// larger values make it smaller.
        /// </summary>
        public double Scaling = 1;
        /// <summary>
        /// ARGB corner colors, indexed like the emitted vertices: 0 top-left, 1 top-right, 2
        /// bottom-left, 3 bottom-right.
        /// </summary>
        int[] _colors = new int[4];
        /// <summary>
        /// Shared depth for every vertex; w is written only into the transformed vertex form.
        /// </summary>
        float z = 0; float w = 1;
        /// <summary>
        /// Without an explicit size the quad takes the texture part's image size, and without a
        /// color every corner is white.
        /// </summary>
        public RectanglePrimitive(TexturePart part, Point point)
        {
            Init(part, point, part.SizeImage);
            InitColor(Color.White);
        }
        public RectanglePrimitive(TexturePart part, Point point, Color color)
        {
            Init(part, point, part.SizeImage);
            InitColor(color);
        }
        public RectanglePrimitive(TexturePart part, Point point, Color[] colors)
        {
            Init(part, point, part.SizeImage);
            InitColor(colors);
        }
        public RectanglePrimitive(TexturePart part, Point point, Size size)
        {
            Init(part, point, size);
            InitColor(Color.White);
        }
        public RectanglePrimitive(TexturePart part, Point point, Size size, Color color)
        {
            Init(part, point, size);
            InitColor(color);
        }
        public RectanglePrimitive(TexturePart part, Point point, Size size, Color[] colors)
        {
            Init(part, point, size);
            InitColor(colors);
        }
        void Init(TexturePart part, Point point, Size size)
        {
            _texture = part;
            _point = point;
            _size = size;
        }
        void InitColor(Color color)
        {
            for (int i = 0; i < _colors.Length; i++) _colors[i] = color.ToArgb();
        }
        void InitColor(Color[] colors)
        {
            // Reads only the first four entries, so a shorter array throws
            // IndexOutOfRangeException and extra entries are ignored.
            for (int i = 0; i < _colors.Length; i++) _colors[i] = colors[i].ToArgb();
        }

        /// <summary>
        /// Produces the same four vertices as the ColoredTexturedVertex overload and copies each
        /// one through one reusable unmanaged buffer; e.g. if Marshal.SizeOf gives 24, offset 0
        /// fills bytes 0 to 95 and 96 is returned.
        /// </summary>
        public override int BuildVertexBytes(ref byte[] outbytes, int offset)
        {
            var info = new Info(this);
            ColoredTexturedVertex[] vertexes = new []
            {
                new ColoredTexturedVertex(new Vector3(info.xy1, z), _colors[0], info.uv1),
                new ColoredTexturedVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
                new ColoredTexturedVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
                new ColoredTexturedVertex(new Vector3(info.xy2, z), _colors[3], info.uv2)
            };
            int tSize = Marshal.SizeOf(vertexes[0]);
            IntPtr ptr = Marshal.AllocHGlobal(tSize);
            foreach (var v in vertexes)
            {
                // The buffer holds no earlier structure that would need freeing, so fDeleteOld is
                // false.
                Marshal.StructureToPtr(v, ptr, false);
                Marshal.Copy(ptr, outbytes, offset, tSize);
                offset += tSize;
            }
            Marshal.FreeHGlobal(ptr);
            return tSize * vertexes.Length;
        }

        //こいつらは全て、ソート順に並んでる
        public override void BuildVertex(out List<TransformedColoredTexturedVertex> vertex)
        {
            var info = new Info(this);
            vertex = new List<TransformedColoredTexturedVertex>()
            {
                new TransformedColoredTexturedVertex(new Vector4(info.xy1, z, w), _colors[0], info.uv1),
                new TransformedColoredTexturedVertex(new Vector4(info.xy2.X, info.xy1.Y, z, w), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
                new TransformedColoredTexturedVertex(new Vector4(info.xy1.X, info.xy2.Y, z, w), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
                new TransformedColoredTexturedVertex(new Vector4(info.xy2, z, w), _colors[3], info.uv2)
            };
        }
        public override void BuildVertex(out List<ColoredTexturedVertex> vertex)
        {
            var info = new Info(this);
            vertex = new List<ColoredTexturedVertex>()
            {
                new ColoredTexturedVertex(new Vector3(info.xy1, z), _colors[0], info.uv1),
                new ColoredTexturedVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1], new Vector2(info.uv2.X, info.uv1.Y)),
                new ColoredTexturedVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2], new Vector2(info.uv1.X, info.uv2.Y)),
                new ColoredTexturedVertex(new Vector3(info.xy2, z), _colors[3], info.uv2)
            };
        }
        public override void BuildVertex(out List<ColoredVertex> vertex)
        {
            var info = new Info(this);
            vertex = new List<ColoredVertex>()
            {
                new ColoredVertex(new Vector3(info.xy1, z), _colors[0]),
                new ColoredVertex(new Vector3(info.xy2.X, info.xy1.Y, z), _colors[1]),
                new ColoredVertex(new Vector3(info.xy1.X, info.xy2.Y, z), _colors[2]),
                new ColoredVertex(new Vector3(info.xy2, z), _colors[3])
            };
        }
        public override List<short> BuildIndex()
        {
            // Triangle 0-1-2 is top-left, top-right, bottom-left and 3-2-1 is bottom-right,
            // bottom-left, top-right; both wind the same way, so neither is culled apart from the
            // other.
            return new List<short>() { 0, 1, 2, 3, 2, 1 };
        }
        /// <summary>
        /// Counts four vertices at the transformed-vertex size.
        /// </summary>
        public override int ByteSize()
        {
            return 4 * TransformedColoredTexturedVertex.SizeInBytes;
        }
        public override int Length { get { return 4; } }
        public override int IndexLength { get { return 6; } }
        /// <summary>
        /// Snapshot of corner positions and UVs taken from the primitive's fields at build time, so
        /// later changes to Scaling show up on the next build.
        /// </summary>
        private struct Info
        {
            public Vector2 xy1, xy2;
            public Vector2 uv1, uv2;
            public Info(RectanglePrimitive r)
            {
                double x = r._point.X;
                double y = r._point.Y;
                xy1 = new Vector2((float)x, (float)y);
                // The far corner is point plus size; e.g. point (10,20) with size (32,16) gives
                // xy1 (10,20) and xy2 (42,36).
                xy2 = new Vector2((float)x + r._size.Width, (float)y + r._size.Height);
                if (r._texture != null)
                {
                    Vector2 uv = r._texture.UV;
                    Vector2 uvs = r._texture.UVSize;
                    // Half a texel of the texture width, scaled down by Scaling; with width 256
                    // and Scaling 1, xn = 1/512. Both UV corners get the same shift, so the
                    // sampled window moves without shrinking.
                    float xn = (float)(1.0 / r._texture.Size.Width / 2.0 / r.Scaling);
                    float yn = (float)(1.0 / r._texture.Size.Height / 2.0 / r.Scaling);
                    uv1 = new Vector2(uv.X + xn, uv.Y + yn);
                    uv2 = new Vector2(uv.X + uvs.X + xn, uv.Y + uvs.Y + yn);
                }
                else
                {
                    // Without a texture, UVs cover the whole 0..1 range with no half-texel shift.
                    uv1 = new Vector2();
                    uv2 = new Vector2(1, 1);
                }
            }
        }
    }
}
