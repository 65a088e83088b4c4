/*
 * Draws text whose glyph quads are prebuilt in a TextRecords vertex buffer and whose glyph images
 * live in a GlyphCache texture. Setting GlyphCache binds that texture as g_texture0. DrawInternal
 * then locks the records and their buffer and issues one indexed draw. When drawing to the screen,
 * it clips to the centered game area with a scissor rectangle. MeasureString defers to the cache.
 */
using System;
using System.Collections.Generic;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;

namespace Dalverex.Drawing
{
    public class TextRenderSet2 : RenderSet
    {
        private GlyphCache glyphCache;
        private TextRecords textRecords;

        public GlyphCache GlyphCache
        {
            get { return glyphCache; }
            set
            {
                this.glyphCache = value;
                // Replaces the whole dictionary, so textures added earlier are dropped; a null
                // value fails when CacheTexture is read.
                Textures = new Dictionary<string, TextureEx>();
                Textures.Add("g_texture0", glyphCache.CacheTexture);
            }
        }

        public TextRecords TextRecords 
        {
            get { return textRecords; }
            set
            {
                textRecords = value;
            }
        }

        public TextRenderSet2()
            : base()
        {
        }

        protected override void DrawInternal()
        {
            // Without records nothing is drawn and no exception is raised.
            if (textRecords == null)
                return;

            // The records and then their vertex buffer are locked, so other code that locks the
            // same objects cannot replace or refill them during the draw.
            lock (textRecords)
            {
                DrawRecords();
            }
        }

        private void DrawRecords()
        {
            if (textRecords.VertexBufferEx == null)
            {
                return;
            }

            var vb = textRecords.VertexBufferEx;
            lock (vb)
            {
            if (Effect == null)
            {
                throw new DalverexException("Effectが未設定です");
            }
            if (vb == null)
            {
                throw new DalverexException("VertexBufferが未設定です");
            }
            if (!Game.Device.Equals(Effect.Device))
            {
                Trace.Warning("Draw: Not Equal!");
            }

            Effect.Begin();
            Effect.BeginPass(Technique);
            if (!NoUseScissor)
            {
                if (RenderTarget == null)  // ！必ずしもオフスクリーンではないので注意
                {
                    var size = Game.Core.GameView.ClientSize;
                    var gs = Game.Core.Window.GameSize;
                    // Uses the same centered rectangle as RenderSet's viewport: a 1024x768 client
                    // with an 800x600 game gives (112, 84, 800, 600).
                    Game.Device.ScissorRect = new System.Drawing.Rectangle(new Point((size.Width - gs.Width) / 2,
                                                                                     (size.Height - gs.Height) / 2),
                                                                           gs);
                    Game.Device.SetRenderState(RenderState.ScissorTestEnable, true);
                }
            }

            Game.Device.SetStreamSource(0, vb.VertexBuffer, 0, vb.SizeInBytes);
            Game.Device.Indices = vb.IndexBuffer;
            Game.Device.VertexFormat = vb.VertexFormat;

            Game.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vb.VertexLength, 0,
                                              vb.PrimitiveLength);
            }
            Effect.EndPass();
            Effect.End();
        }

        public System.Drawing.Size MeasureString(string text)
        {
            return GlyphCache.MeasureString(text);
        }

    }
}
