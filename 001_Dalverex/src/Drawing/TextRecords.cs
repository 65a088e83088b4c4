/*
 * Holds the structured strings of one text, together with the vertex buffer, rendered text,
 * per-character wait data and compile time built from them. Each instance registers itself in
 * Game.Core.Resources on construction and removes itself on Dispose. Add, Clear and Dispose lock
 * the instance while they change its state.
 */
using Dalverex.Collections;
using Dalverex.Rendering;
using System;
using System.Collections.Generic;

namespace Dalverex.Drawing
{
	public class TextRecords : ManagedResource
	{
		public VertexBufferEx VertexBufferEx;
		public string RenderedText;
		public struct CharWait
		{
			public int Wait;
			public int Count;
		}
		public CharWait[] Chars4Waits;
		public DateTime CompiledTime;

		public bool Empty { get { return List.Count == 0; } }
		public List<StructuredString> List = new List<StructuredString>();

		public TextRecords() : base()
		{
			Game.Core.Resources.Add(this);
			CompiledTime = new DateTime();
		}

		public override void Dispose()
		{
			lock (this)
			{
				if (VertexBufferEx != null && !VertexBufferEx.Disposed)
				{
					VertexBufferEx.Dispose();
				}
				VertexBufferEx = null;

				Game.Core.Resources.SafeRemove(this);

				base.Dispose();

				CompiledTime = new DateTime();
			}
		}


		public void Add(StructuredString str)
		{
			lock (this)
			{
				List.Add(str);
			}
		}

		public void Clear()
		{
			lock (this)
			{
				List.Clear();
				ClearVertex();
				Chars4Waits = null;
				RenderedText = "";
				// CompiledTime goes back to default(DateTime), the same value the constructor and
				// Dispose set.
				CompiledTime = new DateTime();
			}
		}

		public void ClearVertex()
		{
			if (VertexBufferEx != null)
			{
				lock (VertexBufferEx)
				{
					VertexBufferEx.Dispose();
					VertexBufferEx = null;
				}
			}
		}

	}
}
