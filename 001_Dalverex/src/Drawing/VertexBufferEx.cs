/*
 * Packs the vertices and indices of one or more PrimitiveBuilder objects into a single Direct3D
 * vertex buffer and a 16-bit index buffer, and registers the result with Game.Core.Resources. Init
 * sizes both buffers from the builders. InitVertex then writes each builder's vertex bytes one
 * after another and shifts its indices by the number of vertices placed before it. The vertex
 * bytes, the combined indices and each builder's own shifted index list are kept in memory. Clone
 * uses them to fill fresh buffers, and the Reset overloads use them to rewrite the index buffer so
 * only a chosen subset of primitives is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SlimDX.Direct3D9;
using SlimDX;
using SlimDX.Windows;

using Dalverex.Collections;

using Threading = System.Threading;

namespace Dalverex.Drawing
{
 	/// <summary>
	/// </summary>
  public class VertexBufferEx: ManagedResource, ICloneable
	{
    #region Vertex関連
    /// <summary>
    /// Primitive別の格納済み頂点インデックスリスト
    /// </summary>
    List<short>[] PrimitiveIndices;
    /// <summary>
    /// CPU copies of what was last written to the buffers, reused by Clone and Reset.
    /// </summary>
    byte[] RawVertexBuffer;
    short[] RawIndexBuffer;

    /// <summary>
    /// 格納済み頂点バッファ
    /// </summary>
    public VertexBuffer VertexBuffer { get; private set; }

    /// <summary>
    /// 格納済み頂点フォーマット
    /// </summary>
    public VertexFormat VertexFormat { get; private set; }

    /// <summary>
    /// 点リストに対するインデックスバッファ
    /// </summary>
    public IndexBuffer IndexBuffer { get; private set; }

    /// <summary>
    /// 一頂点のバイト数
    /// </summary>
    public int SizeInBytes { get; private set; }
    #endregion

    #region Size関連
    /// <summary>
    /// 格納済み頂点配列の要素数
    /// </summary>
    public int VertexLength { get; private set; }

    /// <summary>
    /// 
    /// </summary>
    public int PrimitiveLength { get; private set; }
    #endregion

    #region Constructor Destructor
    public VertexBufferEx(PrimitiveBuilder primitive)
		{//頂点バッファ、インデックスバッファを作成
      // Buffer creation runs under the device lock; a failure is logged, what was created is
      // disposed and the exception goes on to the caller.
      lock (Game.Device)
      {
        try
        {
          Init(new PrimitiveBuilder[] { primitive });
        }
        catch (Exception ex)
        {
          Trace.Error(ex.ToString());
          Dispose();
          throw;
        }
      }
    }

    public VertexBufferEx(PrimitiveBuilder[] primitives)
    {
      lock (Game.Device)
      {
        try
        {
          Init(primitives);
        }
        catch (Exception ex)
        {
          Trace.Error(ex.ToString());
          Dispose();
          throw;
        }
      }
    }

    void Init(PrimitiveBuilder[] primitives)
    {
      int size = 0;
      int indexSize = 0;

      foreach (PrimitiveBuilder item in primitives)
      {
        size += item.ByteSize();
        indexSize += item.IndexLength;
      }
      // With no vertex bytes or no indices, nothing is created: the buffers stay null and the
      // object is not registered.
      if (size == 0 || indexSize == 0) return;

      VertexBuffer = new VertexBuffer(Game.Device, size, Usage.WriteOnly, ColoredTexturedVertex.Format, Config.Base.PoolForManaged);
      // Two bytes per index; the final true makes the indices 16-bit, matching the short arrays.
      IndexBuffer = new IndexBuffer(Game.Device, indexSize * 2, Usage.WriteOnly, Config.Base.PoolForManaged, true);

      PrimitiveIndices = new List<short>[primitives.Length];

      var info = InitVertex(primitives, default(ColoredTexturedVertex), size);

      VertexFormat = info.Format;
      SizeInBytes = info.SizeInBytes;

      // Counts follow the builders: their vertices, and one triangle for each 3 indices.
      VertexLength = primitives.Sum(item => item.Length);
      PrimitiveLength = indexSize / 3;

      Game.Core.Resources.Add(this);
      
      // 成功
    }

    public static VertexBufferEx FromRectangle(TexturePart texturePart, System.Drawing.Point point)
    {
      lock (Game.Device)
      {
        var rect = new RectanglePrimitive(texturePart, point);
        return new VertexBufferEx(rect);
      }
    }

    /// <summary>
    /// Indices from each builder are offset by the vertex count of the builders before it. If the
    /// first builder has 4 vertices and indices 0,1,2,0,2,3, a second builder's 0,1,2 become 4,5,6.
    /// </summary>
    VertexInfo InitVertex(PrimitiveBuilder[] primitives, ColoredTexturedVertex dummy, int size)
		{
      var total_index = new List<short>();
      int primitive_sum = 0;
      int primitive_count = 0;
      int byte_offset = 0;

      RawVertexBuffer = new byte[size];

      foreach (PrimitiveBuilder item in primitives)
      {
        // 頂点格納
        byte_offset += item.BuildVertexBytes(ref RawVertexBuffer, byte_offset);

        var raw_indices = item.BuildIndex();
        var indices = new List<short>();
        foreach (short index in raw_indices)
        {
          indices.Add((short)(primitive_sum + index));
        }

        total_index.AddRange(indices);
        // The shifted list is kept per builder so Reset can pick primitives out later.
        PrimitiveIndices[primitive_count] = indices;

        primitive_sum += item.Length;
        primitive_count++;
      }

      //頂点とインデックスを格納
      var stream = VertexBuffer.Lock(0, 0, LockFlags.None);
      stream.Write(RawVertexBuffer, 0, size);
      VertexBuffer.Unlock();

      stream = IndexBuffer.Lock(0, 0, LockFlags.None);
      RawIndexBuffer = total_index.ToArray();
      stream.WriteRange(RawIndexBuffer);
      IndexBuffer.Unlock();


      return ColoredTexturedVertex.VertexInfo;
    }

    public override void Dispose()
    {
      lock (Game.Device)
      {
        if (Disposed) return;

        if (VertexBuffer != null) VertexBuffer.Dispose();
        VertexBuffer = null;
        if (IndexBuffer != null) IndexBuffer.Dispose();
        IndexBuffer = null;

        Game.Core.Resources.SafeRemove(this);
        base.Dispose();
      }
    }
    #endregion

    #region ICloneable インターフェイスの実装
    public object Clone()
    {
      // MemberwiseClone shares the raw arrays and the PrimitiveIndices lists with the original.
      // Only the device buffers are new, and they are filled from the raw copies.
      var ret = MemberwiseClone() as VertexBufferEx;
      ret.VertexBuffer = new VertexBuffer(Game.Device, ret.RawVertexBuffer.Length, Usage.WriteOnly, VertexFormat.None, Config.Base.PoolForManaged);
      // Sized from the current RawIndexBuffer, which after a Reset holds only the selected
      // primitives' indices.
      ret.IndexBuffer = new IndexBuffer(Game.Device, ret.RawIndexBuffer.Length * sizeof(short), Usage.WriteOnly, Config.Base.PoolForManaged, true);

      var strm = ret.VertexBuffer.Lock(0, 0, LockFlags.None);
      strm.Write(ret.RawVertexBuffer, 0, ret.RawVertexBuffer.Length);
      ret.VertexBuffer.Unlock();

      strm = ret.IndexBuffer.Lock(0, 0, LockFlags.None);
      strm.WriteRange(ret.RawIndexBuffer);
      ret.IndexBuffer.Unlock();

      Game.Core.Resources.Add(ret);

      return ret;
    }

    public static VertexBufferEx Clone(VertexBufferEx one)
    {
      return one.Clone() as VertexBufferEx;
    }
    #endregion

    /// <summary>
    /// Rewrites the index buffer with the indices of every primitive whose flag is true, in
    /// primitive order, and recounts PrimitiveLength. Flags past the end of either array are
    /// ignored. The buffer keeps its allocated size; only its start is overwritten.
    /// </summary>
    public void Reset(bool[] PrimitiveInUse)
    {
      lock (Game.Device)
      {
        PrimitiveLength = 0;

        var total_index = new List<short>();
        for (int i = 0; i < Math.Min(PrimitiveInUse.Length, PrimitiveIndices.Length); i++)
        {
          if (PrimitiveInUse[i])
          {
            var item = PrimitiveIndices[i];
            total_index.AddRange(item);
            PrimitiveLength += item.Count / 3;
          }
        }
        var strm = IndexBuffer.Lock(0, 0, LockFlags.None);
        RawIndexBuffer = total_index.ToArray();
        strm.WriteRange(RawIndexBuffer);
        IndexBuffer.Unlock();
      }
    }

    /// <summary>
    /// Takes primitive numbers instead of flags and writes their indices in the given order, so {2,
    /// 0} puts primitive 2 before primitive 0. At most PrimitiveIndices.Length numbers are read.
    /// </summary>
    public void Reset(int[] PrimitiveInUse)
    {
      lock (Game.Device)
      {
        PrimitiveLength = 0;
        var total_index = new List<short>();

        for (int i = 0; i < Math.Min(PrimitiveInUse.Length, PrimitiveIndices.Length); i++)
        {
          var item = PrimitiveIndices[PrimitiveInUse[i]];
          total_index.AddRange(item);
          PrimitiveLength += item.Count / 3;
        }

        // With nothing selected, the index buffer and RawIndexBuffer are left unchanged, while
        // PrimitiveLength is already 0.
        if (PrimitiveLength == 0 || IndexBuffer == null) return;

        var strm = IndexBuffer.Lock(0, 0, LockFlags.None);
        RawIndexBuffer = total_index.ToArray();
        strm.WriteRange(RawIndexBuffer);
        IndexBuffer.Unlock();
      }
    }
  }
}
