/*
 * Sets up Direct3D 9 fixed-function state for one textured, indexed triangle-list draw and then
 * issues that draw. DrawInternal drives the work in order: it picks the vertex buffer, optionally
 * scissors to the centred game area, then calls prepare_transform, render_common_before,
 * render_operation and render_common_after, and finally binds the buffers and draws. Texture stage
 * 0 combines the bound texture with vertex colour according to RenderMode. Stage 1 and the
 * frame-buffer blend factors then apply BlendState, with Opacity entering through a constant or
 * the texture factor. The glyph cache and text records supply the texture and geometry used in
 * BltText mode.
 */
using System;
using System.Collections.Generic;
using SlimDX;
using SlimDX.Direct3D9;
using System.Drawing;

namespace Dalverex.Drawing
{
	/// <summary>
	/// DirectX固定機能による描画指示を表します。
	/// </summary>
	public class RenderSetFixed : RenderSet
	{
		/// <summary>
		/// Assigning a cache replaces Textures with a new dictionary whose only entry is the cache
		/// texture under "g_texture0", the key render_common_before binds to stage 0. Any textures
		/// added earlier are discarded.
		/// </summary>
		public GlyphCache GlyphCache
		{
			get
			{
				return this.glyphCache;
			}

			set
			{
				this.glyphCache = value;

				this.Textures = new Dictionary<string, TextureEx>();
				this.Textures.Add("g_texture0", this.glyphCache.CacheTexture);
			}
		}

		/// <summary>
		/// Supplies the vertex buffer drawn in BltText mode in place of VertexBufferEx; while it is
		/// null, text-mode draws return without drawing.
		/// </summary>
		public TextRecords TextRecords
		{
			get
			{
				return this.textRecords;
			}

			set
			{
				this.textRecords = value;
			}
		}

		/// <summary>
		/// RenderMode を取得・設定します。
		/// </summary>
		public RenderMode RenderMode
		{
			get;
			set;
		}

		/// <summary>
		/// BlendState を取得・設定します。
		/// </summary>
		public BlendState BlendState
		{
			get;
			set;
		}

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public RenderSetFixed()
			: base()
		{
			// Textures starts empty, so stage 0 gets no texture from this object until an entry is
			// added or GlyphCache is set. Scaling and Opacity default to 1, which means no scaling
			// and fully opaque.
			this.Textures = new Dictionary<string, TextureEx>();
			this.Values = new Dictionary<string, double>();
			this.Vector4 = new Dictionary<string, SlimDX.Vector4>();
			this.RenderTarget = null;
			this.Scaling = 1.0;
			this.VertexBufferEx = null;
			this.Opacity = 1.0;
		}

		protected override void DrawWithPrepareEffectParam()
		{
			// Holding the device lock across BeginScene, the state changes and EndScene keeps
			// other code that locks Game.Device from changing device state in the middle of this
			// draw.
			lock (Game.Device)
			{
				Game.Device.BeginScene();

				this.DrawInternal();

				Game.Device.EndScene();
			}
		}

		protected override void DrawInternal()
		{
			// BltText swaps in the text records' buffer, and a missing buffer in either mode ends
			// the call before any device state is touched.
			VertexBufferEx vb = this.VertexBufferEx;

			if (this.RenderMode == RenderMode.BltText)
			{
				if (this.textRecords == null)
				{
					return;
				}

				vb = this.textRecords.VertexBufferEx;
			}

			if (vb == null)
			{
				return;
			}

			// Applies only when drawing to the back buffer. The scissor rectangle is the game area
			// centred in the client area. For example, a 1280x720 window with a 960x720 game size
			// gives a rectangle at (160, 0) of size 960x720, which clips anything drawn into the
			// side bars.
			if (NoUseScissor == false && this.RenderTarget == null)
			{
				Size wndsize = Game.Core.GameView.ClientSize;
				Size vrtsize = Game.Core.Window.GameSize;

				Game.Device.ScissorRect = new Rectangle(new Point((wndsize.Width - vrtsize.Width) / 2, (wndsize.Height - vrtsize.Height) / 2), vrtsize);
				Game.Device.SetRenderState(RenderState.ScissorTestEnable, true);
			}

			// All transform, texture-stage, blend and sampler state must be in place before
			// DrawIndexedPrimitives, because the draw uses whatever state the device holds at that
			// moment.
			this.prepare_transform();

			this.render_common_before();

			this.render_operation();

			this.render_common_after();

			Game.Device.SetStreamSource(0, vb.VertexBuffer, 0, vb.SizeInBytes);
			Game.Device.Indices = vb.IndexBuffer;
			Game.Device.VertexFormat = vb.VertexFormat;
			// Draws VertexLength vertices as PrimitiveLength triangles, starting at index 0 with
			// no base-vertex offset.
			Game.Device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, vb.VertexLength, 0, vb.PrimitiveLength);
		}

		private void prepare_transform()
		{
			// Pre-transformed (RHW) vertices bypass the world, view and projection matrices, so
			// those transforms are left as they are.
			if (this.VertexBufferEx != null && (this.VertexBufferEx.VertexFormat & VertexFormat.PositionRhw) != 0)
			{
				return;
			}

			// With near fixed at 1 the divisions by near leave the values unchanged. The world
			// matrix first moves Center to the origin, then scales, rotates by Rotation degrees
			// converted to radians (for example 90 becomes PI/2), and translates to Location.
			float near = 1.0f;
			// 移動
			Matrix transOrigin = Matrix.Translation(new Vector3(-this.Center.X / near, -this.Center.Y / near, 0));

			// 2D変換
			Matrix trans = Matrix.AffineTransformation2D((float)this.Scaling, new Vector2(), (float)(Math.PI * this.Rotation / 180), this.Location);

			Viewport viewport = Game.Device.Viewport;
			// The projection's aspect ratio starts as the viewport's; the render-target branch
			// below rescales it.
			float aspect = (float)viewport.Width / (float)viewport.Height;

			// カメラ
			Vector2 basesize = new Vector2(Game.Core.Window.BaseSize.Width, Game.Core.Window.BaseSize.Height); // カメラ幅
			Point viewsize = new Point(viewport.Width, viewport.Height); // ビューポート大きさ
			Point basesizei = new Point(Game.Core.Window.BaseSize.Width, Game.Core.Window.BaseSize.Height); // カメラ幅
			Matrix view;
			// The projection uses a 90 degree vertical field of view, so at distance pos the
			// visible half-height on the z=0 plane equals pos. The camera distance therefore fixes
			// how many world units fit on screen.
			if (this.RenderTarget == null)
			{
				Vector2 vrtsize = basesize; // バーチャルスクリーン幅 
				// If the viewport is relatively narrower than the base size, the distance is
				// chosen so the full base width fits; otherwise the full base height fits. For
				// example, with a base of 800x600 and a viewport of 1000x600, 600000 is not less
				// than 480000, so pos is 300: exactly 600 units tall and 1000 wide are visible.
				float pos = (viewsize.X * basesizei.Y < viewsize.Y * basesizei.X) ? vrtsize.X / 2f / aspect : vrtsize.Y / 2f;
				// The up vector points along negative y, so y increases downward on screen as in
				// window coordinates, with the camera on the positive z axis looking at the
				// origin.
				view = Matrix.LookAtLH(new Vector3(0, 0, pos / near), new Vector3(0, 0, 0), new Vector3(0, -1, 0));
			}
			else
			{
				// For a render target, the aspect ratio and visible area are scaled by Size over
				// SizeImage. For example, base 800x600, SizeImage 800x600 and Size 1024x1024 give
				// vrtsize 1024x1024.
				aspect *= (basesize.X * RenderTarget.SizeImage.Height / (RenderTarget.SizeImage.Width * basesize.Y));
				float x0 = basesize.X * RenderTarget.Size.Width / RenderTarget.SizeImage.Width;
				float y0 = basesize.Y * RenderTarget.Size.Height / RenderTarget.SizeImage.Height;
				Vector2 vrtsize = new Vector2(x0, y0);
				// Shifting the camera by half the extra size keeps the left and top edges of the
				// visible area where the base-size screen's edges are. In the 1024x1024 example
				// the offset is (112, 212), and with pos 512 the visible y range is -300 to 724.
				Vector2 vrtoffset = new Vector2((vrtsize.X - basesize.X) / 2f, (vrtsize.Y - basesize.Y) / 2f);  // 画像の位置offset
				float pos = vrtsize.Y / 2f;
				view = Matrix.LookAtLH(new Vector3(vrtoffset.X, vrtoffset.Y, pos), new Vector3(vrtoffset.X, vrtoffset.Y, 0), new Vector3(0, -1, 0));

				// Flags the target as having been drawn into by this call.
				RenderTarget.Updated = true;
			}

			// 投影
			Matrix proj = Matrix.PerspectiveFovLH((float)Math.PI * 0.5f, aspect, 0.1f, 3000f);//前方視野角,アスペクト比,最近接点,最遠接点

			// Under SlimDX's row-vector convention the origin shift is applied before the scale,
			// rotation and placement.
			Matrix world = transOrigin * trans;

			Game.Device.SetTransform(TransformState.World, world);
			Game.Device.SetTransform(TransformState.View, view);
			Game.Device.SetTransform(TransformState.Projection, proj);
		}

		private void render_common_before()
		{
			// A stage-0 texture whose Texture is null is reloaded before binding. Stage 1 is then
			// explicitly cleared, so that stage only combines the result of stage 0 and never
			// samples a texture.
			if (this.Textures.Count > 0)
			{
				if (this.Textures["g_texture0"].Texture == null)
				{
					this.Textures["g_texture0"].UserReload();
				}

				Game.Device.SetTexture(0, this.Textures["g_texture0"].Texture);
			}

			Game.Device.SetTexture(1, null);

			Game.Device.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear); // 縮小時フィルタリング
			Game.Device.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear); // 拡大時フィルタリング
			// The mip filter is set only when the configuration enables automatically generated
			// mipmaps.
			if (Config.Base.AutoGeneratedMipMap == true)
			{
				Game.Device.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);
			}

			switch (this.RenderMode)
			{
				case RenderMode.Blt:
					// Blt multiplies the vertex colour and alpha by the texture's colour and
					// alpha.
					Game.Device.SetTextureStageState(0, TextureStage.ColorArg1, TextureArgument.Diffuse);
					Game.Device.SetTextureStageState(0, TextureStage.ColorArg2, TextureArgument.Texture);
					Game.Device.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.Modulate);

					Game.Device.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Diffuse);
					Game.Device.SetTextureStageState(0, TextureStage.AlphaArg2, TextureArgument.Texture);
					Game.Device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.Modulate);
					break;

				case RenderMode.BltMask:
					// BltMask takes its colour from the texture multiplied by the incoming colour,
					// but ignores the vertex alpha. The texture alpha is instead scaled by a
					// constant derived from Opacity.
					Game.Device.SetTextureStageState(0, TextureStage.ColorArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(0, TextureStage.ColorArg2, TextureArgument.Texture);
					Game.Device.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.Modulate);

					// The constant's alpha is 255 times Opacity, truncated; for example, an
					// Opacity of 0.5 gives 127. Its colour is white.
					Game.Device.SetTextureStageState(0, TextureStage.Constant, Color.FromArgb((int)(0xff * this.Opacity), Color.White).ToArgb());

					Game.Device.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Constant);
					Game.Device.SetTextureStageState(0, TextureStage.AlphaArg2, TextureArgument.Texture);
					Game.Device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.Modulate);
					break;

				case RenderMode.BltText:
					// In text mode the colour comes only from the vertices and the alpha only from
					// the texture, so the glyph texture acts as a coverage mask.
					Game.Device.SetTextureStageState(0, TextureStage.ColorArg1, TextureArgument.Diffuse);
					Game.Device.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.SelectArg1);

					Game.Device.SetTextureStageState(0, TextureStage.AlphaArg1, TextureArgument.Texture);
					Game.Device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					break;

				// BltMix leaves stage 0 with whatever state an earlier draw set.
				case RenderMode.BltMix:
					break;
			}
		}

		private void render_common_after()
		{
			// The alpha test passes only pixels whose final alpha is above 0x10, and it runs
			// alongside alpha blending.
			Game.Device.SetRenderState(RenderState.Lighting, false);
			Game.Device.SetRenderState(RenderState.AlphaBlendEnable, true);
			Game.Device.SetRenderState(RenderState.AlphaTestEnable, true);
			Game.Device.SetRenderState(RenderState.AlphaFunc, Compare.Greater);
			Game.Device.SetRenderState(RenderState.AlphaRef, 0x10);

			Game.Device.SetRenderState(RenderState.SourceBlendAlpha, Blend.SourceColor);

			// Text mode wraps the V texture coordinate, while every other mode clamps it to the
			// texture's edge.
			if (this.RenderMode == RenderMode.BltText)
			{
				Game.Device.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Wrap);
			}
			else
			{
				Game.Device.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Clamp);
			}
		}

		private void render_operation()
		{
			// Stage 1 post-processes the stage-0 result, and the blend states combine it with the
			// frame buffer. A value not listed leaves stage 1 and the blend settings as an earlier
			// draw left them.
			switch (this.BlendState)
			{
				// Alpha multiplies the alpha by the texture factor (Opacity) and blends src*a +
				// dest*(1-a).
				case Drawing.BlendState.Alpha:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.SelectArg1);

					// テクスチャ情報は使用しないので全て255にしておく。α値のみこの情報を乗算に使うため。
					Game.Device.SetRenderState(RenderState.TextureFactor, Color.FromArgb((int)(0xff * this.Opacity), Color.White).ToArgb());

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg2, TextureArgument.TFactor);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.Modulate);

					// Stage 2 is disabled only in the Alpha and Add cases.
					Game.Device.SetTextureStageState(2, TextureStage.ColorOperation, TextureOperation.Disable);
					Game.Device.SetTextureStageState(2, TextureStage.AlphaOperation, TextureOperation.Disable);
					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.SourceAlpha);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.InverseSourceAlpha);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				// Add uses the same opacity scaling as Alpha but adds src*a to the destination
				// without darkening it.
				case Drawing.BlendState.Add:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.SelectArg1);

					// テクスチャ情報は使用しないので全て255にしておく。α値のみこの情報を乗算に使うため。
					Game.Device.SetRenderState(RenderState.TextureFactor, Color.FromArgb((int)(0xff * this.Opacity), Color.White).ToArgb());

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg2, TextureArgument.TFactor);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.Modulate);

					Game.Device.SetTextureStageState(2, TextureStage.ColorOperation, TextureOperation.Disable);
					Game.Device.SetTextureStageState(2, TextureStage.AlphaOperation, TextureOperation.Disable);
					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.SourceAlpha);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				case Drawing.BlendState.Screen:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					// Blends the colour toward the constant by the current alpha, so transparent
					// areas become black, which the screen blend below leaves unchanged.
					Game.Device.SetTextureStageState(1, TextureStage.Constant, 0);

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					// Screen computes src + dest*(1-src).
					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.InverseSourceColor);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				// Mul blends the colour toward white by the current alpha, because white leaves
				// the destination unchanged under dest*src.
				case Drawing.BlendState.Mul:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					Game.Device.SetTextureStageState(1, TextureStage.Constant, Color.White.ToArgb());

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.Zero);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.SourceColor);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				// Reverse computes src*(1-dest) + dest*(1-src), using a black constant so
				// transparent areas add nothing.
				case Drawing.BlendState.Reverse:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					Game.Device.SetTextureStageState(1, TextureStage.Constant, 0);

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.InverseDestinationColor);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.InverseSourceColor);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				// Sub disables stage 1 and subtracts src*alpha from the destination
				// (ReverseSubtract computes dest minus src). Opacity is not applied here because
				// the texture factor is not set in this case.
				case Drawing.BlendState.Sub:
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.Disable);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.Disable);
					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.SourceAlpha);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.ReverseSubtract);
					break;

				// Lightten keeps the per-channel maximum of source and destination, so transparent
				// areas, blended to black, change nothing.
				case Drawing.BlendState.Lightten:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					Game.Device.SetTextureStageState(1, TextureStage.Constant, 0);

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Maximum);
					break;

				// Darken keeps the per-channel minimum, with transparent areas blended to white.
				case Drawing.BlendState.Darken:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					Game.Device.SetTextureStageState(1, TextureStage.Constant, Color.White.ToArgb());

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Minimum);
					break;

				// Contrast computes src*dest + dest, which brightens the destination in proportion
				// to the source colour.
				case Drawing.BlendState.Contrast:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					Game.Device.SetTextureStageState(1, TextureStage.Constant, 0);

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.DestinationColor);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.One);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;

				case Drawing.BlendState.MulX2:
					Game.Device.SetTextureStageState(1, TextureStage.ColorArg1, TextureArgument.Current);

					// The constant is mid-grey (0x80 per channel). The blend below computes
					// 2*src*dest, so transparent areas, blended to grey, give roughly dest.
					Game.Device.SetTextureStageState(1, TextureStage.Constant, 0x00808080);

					Game.Device.SetTextureStageState(1, TextureStage.ColorArg2, TextureArgument.Constant);
					Game.Device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendCurrentAlpha);

					Game.Device.SetTextureStageState(1, TextureStage.AlphaArg1, TextureArgument.Current);
					Game.Device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.SelectArg1);

					Game.Device.SetRenderState(RenderState.SourceBlend, Blend.DestinationColor);
					Game.Device.SetRenderState(RenderState.DestinationBlend, Blend.SourceColor);
					Game.Device.SetRenderState(RenderState.BlendOperation, BlendOperation.Add);
					break;
			}
		}

		public object Clone()
		{
			// MemberwiseClone copies every field by reference. Textures and Values then get their
			// own dictionaries, but those dictionaries still hold the same TextureEx objects. The
			// Vector4 dictionary, the glyph cache and the text records remain shared with the
			// original.
			RenderSetFixed clone = this.MemberwiseClone() as RenderSetFixed;

			clone.Textures = new Dictionary<string, TextureEx>(this.Textures);
			clone.Values = new Dictionary<string, double>(this.Values);

			// The vertex buffer is copied through VertexBufferEx.Clone only when one is present.
			if (this.VertexBufferEx != null)
			{
				clone.VertexBufferEx = VertexBufferEx.Clone(this.VertexBufferEx);
			}

			return clone;
		}

		/// <summary>
		/// Passing null throws a NullReferenceException from the instance call.
		/// </summary>
		public static RenderSetFixed Clone(RenderSetFixed one)
		{
			return one.Clone() as RenderSetFixed;
		}

		private GlyphCache glyphCache;
		private TextRecords textRecords;
	}
}
