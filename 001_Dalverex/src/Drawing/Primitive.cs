/*
 * Declares the vertex contract for drawable shapes. A subclass fills vertex lists in three vertex
 * formats, writes raw vertex bytes into a buffer, builds a 16-bit index list, and reports its
 * counts and byte size.
 */
using System.Collections.Generic;
using Dalverex.Rendering;

namespace Dalverex.Drawing
{
	/// <summary>
	/// DrawTextをポリゴンレンダリングするためのクラスです
	/// </summary>
	public class TextPrimitive
	{
		/// <summary>
		/// 文字を指定して、初期化
		/// </summary>
		/// <param name="text"></param>
		public TextPrimitive(string text)
		{
		}
	}

	/// <summary>
	/// 頂点情報を保持するクラスです
	/// </summary>
	public abstract class Primitive
	{
		#region Abstract Methods
		/// <summary>
		/// Each overload returns its list through out, so an implementation must assign it on every
		/// path.
		/// </summary>
		public abstract void BuildVertex(out List<TransformedColoredTexturedVertex> vertex);
		public abstract void BuildVertex(out List<ColoredTexturedVertex> vertex);
		public abstract void BuildVertex(out List<ColoredVertex> vertex);

		/// <summary>
		/// Because outbytes is passed by ref, an implementation may replace the caller's array as
		/// well as write into it.
		/// </summary>
		public abstract int BuildVertexBytes(ref byte[] outbytes, int offset);
		public abstract List<short> BuildIndex();

		public abstract int ByteSize();

		public abstract int Length
		{
			get;
		}

		public abstract int IndexLength
		{
			get;
		}
		#endregion // Abstract Methods
	}
}
