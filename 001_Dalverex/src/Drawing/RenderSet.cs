/*
 * Holds everything one draw call needs: an effect with named texture, scalar and vector
 * parameters, a vertex and index buffer wrapper, and a 2D transform (Center, Scaling, Rotation,
 * Location, Opacity). It issues that call on the shared Game.Device. Draw locks the device, and
 * DrawWithRenderTarget then picks the destination: either the back buffer with a viewport centered
 * on the game area, or level 0 of RenderTarget. DrawWithPrepareEffectParam pushes the parameters
 * and the matrix from GetViewMatrix into the effect, then wraps DrawInternal in BeginScene and
 * EndScene, so subclasses can replace only DrawInternal. Clone copies the parameter dictionaries
 * but shares the effect and the textures.
 */
using System;
using System.Collections.Generic;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;
using System.Windows.Forms;

namespace Dalverex.Drawing
{
    public class RenderSet : ICloneable
    {
        /// <summary>
        /// マスク演算を禁止。動作速度優先
        /// </summary>
        public static bool NoUseScissor = false;

        /// <summary>
        /// When its format includes PositionRhw the vertices are pre-transformed, so GetViewMatrix
        /// returns null and g_wvp is left as it was.
        /// </summary>
        public VertexBufferEx VertexBufferEx { get; set; }
        /// <summary>
        /// Keyed by effect parameter name; every entry is bound with SetTexture on each draw.
        /// </summary>
        public Dictionary<string, TextureEx> Textures { get; set; }
        /// <summary>
        /// Scalar effect parameters, narrowed to float when they are set.
        /// </summary>
        public Dictionary<string, double> Values { get; set; }
        public Dictionary<string, Vector4> Vector4 { get; set; }
        public Effect Effect { get; set; }
        /// <summary>
        /// Passed to Effect.BeginPass, so it picks a pass index within the effect's current
        /// technique.
        /// </summary>
        public Int32 Technique { get; set; }

        /// <summary>
        /// Null draws to the current back buffer; otherwise drawing goes to surface level 0 of this
        /// texture.
        /// </summary>
        public TextureEx RenderTarget { get; set; }
        /// <summary>
        /// Pivot point: it is moved to the origin before scaling and rotation, so the object turns
        /// around it and then lands at Location.
        /// </summary>
        public Vector2 Center { get; set; }
        public Double Scaling { get; set; }
        public Double Opacity { get; set; }
        public Vector2 Location { get; set; }
        /// <summary>
        /// In degrees; GetViewMatrix converts the value to radians.
        /// </summary>
        public double Rotation { get; set; }

        public RenderSet()
        {
            Textures = new Dictionary<string, TextureEx>();
            Values = new Dictionary<string, double>();
            Vector4 = new Dictionary<string, Vector4>();

            Technique = 0;
            RenderTarget = null;
            Scaling = 1;
            VertexBufferEx = null;
            Opacity = 1;
        }

        /// <summary>
        /// 描画
        /// </summary>
        public void Draw()
        {
            // Locking the shared device keeps the render-target and viewport swaps of concurrent
            // draws from interleaving.
            lock (Game.Device)
            {
                DrawWithRenderTarget();
            }
        }

        protected void DrawWithRenderTarget()
        {
            if (RenderTarget == null)
            {
                var oldviewport = Game.Device.Viewport; // 避難

                // With NoUseScissor the current viewport is used as it is, so drawing is not
                // limited to the game area.
                if (NoUseScissor) //マスク禁止時
                {
                    DrawWithPrepareEffectParam();
                    return;
                }

                var size = Game.Core.GameView.ClientSize;
                var gs = Game.Core.Window.GameSize;
                // Centers a GameSize viewport in the client area, which clips drawing to the game
                // area. For example, a 1024x768 client and an 800x600 game give X=112 and Y=84;
                // integer division drops an odd pixel.
                var vp = new Viewport()
                {
                    // 形を合わせる フレームバッファと実際に表示で使うサイズが異なるとき
                    X = (size.Width - gs.Width) / 2,
                    Y = (size.Height - gs.Height) / 2,
                    Width = Game.Core.Window.GameSize.Width,
                    Height = Game.Core.Window.GameSize.Height,
                    MaxZ = 1000f
                };
                Game.Device.Viewport = vp;

                DrawWithPrepareEffectParam();

                Game.Device.Viewport = oldviewport; // 戻す
            }
            else
            {
                // A target whose device texture is gone (Texture is null) is rebuilt before its
                // surface is taken.
                if (RenderTarget.Texture == null)
                {
                    RenderTarget.UserReload();
                }

                var destSurface = RenderTarget.GetSurfaceLevel(0);
                // The previous target is kept as a surface reference, put back after drawing, and
                // then released with Dispose.
                var oldRenderTarget = Game.Device.GetRenderTarget(0);
                Game.Device.SetRenderTarget(0, destSurface);

                DrawWithPrepareEffectParam();

                Game.Device.SetRenderTarget(0, oldRenderTarget);
                oldRenderTarget.Dispose();
            }
        }

        protected virtual void DrawWithPrepareEffectParam()
        {
            // Without an effect no parameters are pushed and DrawInternal runs alone; the base
            // DrawInternal then throws.
            if (Effect != null)
            {
                Effect.SetValue("g_alpha", (float)Opacity);
                foreach (var i in Textures)
                {
                    // Updated marks changed content, such as a render target flagged by
                    // GetViewMatrix. Its mip chain is rebuilt once and the flag is cleared, so
                    // later draws skip that work.
                    if (i.Value.Updated)
                    {
                        if (i.Value.AutoGenerateMipMap)
                        {
                            if (i.Value.Texture == null)
                            {
                                i.Value.UserReload();
                            }
                            i.Value.Texture.GenerateMipSublevels();
                        }

                        i.Value.Updated = false;
                    }
                    Effect.SetTexture(i.Key, i.Value.Texture);
                }

                foreach (var i in Values)
                {
                    Effect.SetValue(i.Key, (float)i.Value);
                }

                foreach (var i in Vector4)
                {
                    Effect.SetValue(i.Key, i.Value);
                }

                // A null result means pre-transformed vertices, and g_wvp keeps the value it last
                // had.
                var gt = GetViewMatrix();

                if (gt != null)
                {
                    Effect.SetValue("g_wvp", gt.Value);
                }

                Effect.CommitChanges();
            }

            // Every draw, including subclass overrides of DrawInternal, runs inside its own scene.
            Game.Device.BeginScene();
            DrawInternal();
            Game.Device.EndScene();
        }

        /// <summary>
        /// ビューマトリクス
        /// VertexBufferExにて設定しない時はnullとなる(変える必要がない)
        /// </summary>
        protected Matrix? GetViewMatrix()
        {
            if (VertexBufferEx != null) 
            {
                //全画面Quadは設定変えない
                if ((this.VertexBufferEx.VertexFormat & VertexFormat.PositionRhw) != 0)
                    return null;
            }

            // The product below moves Center to the origin, scales and rotates about it, moves the
            // result to Location, and then applies the view and projection.
            var worldMatrix = Matrix.Translation(new Vector3(-Center, 0));
            var localMatrix = Matrix.AffineTransformation2D((float)Scaling, new Vector2(), (float)(Math.PI * Rotation / 180.0), Location);

            var vp = Game.Device.Viewport;
            var aspect = ((float)vp.Width) / vp.Height;
            var baseSize = new Vector2(Game.Core.Window.BaseSize.Width, Game.Core.Window.BaseSize.Height);

            var DispSize = new Point(vp.Width, vp.Height);
            var BackBufferSize = new Point(Game.Core.Window.BaseSize.Width, Game.Core.Window.BaseSize.Height);
            Vector2 backBufferSize;
            float eyedist;
            float backBufferAspect;
            Matrix viewMatrix;

            if (RenderTarget == null)
            {
                backBufferSize = baseSize;

                // Fits the base area into the viewport: width decides the eye distance when the
                // viewport is relatively narrower, otherwise height does. For base 640x480 in a
                // 640x600 viewport, 640*480 < 600*640, so eyedist = 320/(640/600) = 300, and x=320
                // maps to 320/300*600/640 = 1, the right edge.
                eyedist = (DispSize.X * BackBufferSize.Y < DispSize.Y * BackBufferSize.X) ?
                    backBufferSize.X / 2 / aspect :
                    backBufferSize.Y / 2;

                // An up vector of (0,-1,0) makes y grow downward, as in screen coordinates.
                viewMatrix = Matrix.LookAtLH(new Vector3(0, 0, eyedist), new Vector3(0, 0, 0), new Vector3(0, -1, 0));
            }
            else
            {
                // Size and SizeImage differ when the texture is larger than the image it holds.
                // The back buffer size is enlarged to match, and the eye is shifted by half the
                // extra size, so the base area fills the image part of the texture rather than its
                // center.
                var texAspect = baseSize.X * RenderTarget.SizeImage.Height /
                                        (RenderTarget.SizeImage.Width * baseSize.Y);

                var backBufferWidth = baseSize.X * RenderTarget.Size.Width / RenderTarget.SizeImage.Width;
                var backBufferHeight = baseSize.Y * RenderTarget.Size.Height / RenderTarget.SizeImage.Height;

                backBufferSize = new Vector2(backBufferWidth, backBufferHeight);
                var viewOffset = new Vector2((backBufferSize.X - baseSize.X) / 2, (backBufferSize.Y - baseSize.Y) / 2);

                aspect *= texAspect;
                eyedist = backBufferSize.Y / 2;

                viewMatrix = Matrix.LookAtLH(new Vector3(viewOffset.X, viewOffset.Y, eyedist),
                                             new Vector3(viewOffset.X, viewOffset.Y, 0), new Vector3(0, -1, 0));

                // Flags the target so that a later RenderSet using it as an input texture
                // regenerates its mipmaps.
                RenderTarget.Updated = true;
            }

            // Gives w = z (M34 = 1, M44 = 0) and z' = z - 1. At the eye distance, y = ±eyedist
            // maps to ±1 and x is further divided by aspect.
            var projMatrix = new Matrix
            {
                M11 = 1 / aspect,
                M22 = 1,
                M33 = 1f / 1,
                M43 = -1,
                M34 = 1
            };

            return worldMatrix * localMatrix * viewMatrix * projMatrix;
        }

        /// <summary>
        /// 基本的なDrawIndexedPrimitiveを行うサンプル
        /// </summary>
        protected virtual void DrawInternal()
        {
            if (Effect == null)
            {
                throw new DalverexException("Effectが未設定です");
            }
            if (VertexBufferEx == null)
            {
                throw new DalverexException("VertexBufferが未設定です");
            }
            // A device mismatch is only logged, and drawing continues.
            if (!Game.Device.Equals(Effect.Device))
            {
                Trace.Warning("Draw: Not Equal!");
            }

            Effect.Begin();
            Effect.BeginPass(Technique);

            // VertexBufferEx.SizeInBytes is the stride of one vertex.
            Game.Device.SetStreamSource(0, VertexBufferEx.VertexBuffer, 0, VertexBufferEx.SizeInBytes);
            // The stream, index buffer and vertex format all come from one wrapper. VertexLength
            // bounds the vertex range and PrimitiveLength counts triangles.
            Game.Device.Indices = VertexBufferEx.IndexBuffer;
            Game.Device.VertexFormat = VertexBufferEx.VertexFormat;

            // イマイチ不安全
            Game.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, 
                                              VertexBufferEx.VertexLength, 0, VertexBufferEx.PrimitiveLength);

            Effect.EndPass();
            Effect.End();
        }

        //-------------------------------------------------------------

        #region ICloneable メンバ

        public object Clone()
        {
            // MemberwiseClone shares Effect, RenderTarget and the TextureEx objects. Only the
            // containers below are replaced, so adding or removing parameters on a clone leaves
            // the original alone.
            var one = MemberwiseClone() as RenderSet;
            one.Textures = new Dictionary<string,TextureEx>(Textures);
            one.Values = new Dictionary<string, double>(Values);
            if (Vector4 != null) one.Vector4 = new Dictionary<string, Vector4>(Vector4);
            if (VertexBufferEx != null) one.VertexBufferEx = Drawing.VertexBufferEx.Clone(VertexBufferEx);
            return one;
        }

        /// <summary>
        /// Throws NullReferenceException when one is null.
        /// </summary>
        public static RenderSet Clone(RenderSet one)
        {
            return one.Clone() as RenderSet;
        }
        #endregion
    }
}
