/*
 * Plain record for one character glyph: its code, size, cache position and offset, texture
 * coordinates, index, registration time and id. ToString prints the code, index and RegisterId.
 */
using System;
using System.Linq;

using Dalverex;
using Dalverex.Collections;
using Dalverex.Rendering;

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using SlimDX;
using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{	
	public class GlyphInfo
	{
		public char Code;
		public bool HalfSize;
		public Vector2 UV;
		public Vector2 UVSize;
		public int Index;
		public DateTime Registered;

		public System.Drawing.Size Size;

		public Point BasePosOfCache;
		public Point Offset;
		public long RegisterId;

		public override string ToString()
		{
			return string.Format("char:[{0}] index:{1} tick:{2}", this.Code, this.Index, this.RegisterId);
		}
	}

}
