/*
 * Keeps image state in two places: BackClearer fills a render target with one color, and
 * ImageWorkSet queues changes for a CalteviaImage and applies them in one UpdateStatus call.
 * BackClearer stores its color and cleared flag both in its own fields and in its ClearRenderSet.
 * It draws under the system.DrawSync lock. ImageWorkSet hands its texture and vertex buffer over
 * to the image and then forgets them, so Dispose releases only what was never handed over, plus
 * the vertex buffer the image held before. Scaling and opacity start at -1, which UpdateStatus
 * treats as "leave the image's value alone". Once Dispose has run, UpdateStatus does nothing.
 */
using System;
using System.Drawing;
using System.Text;
using Boo.Lang.Compiler;
using Boo.Lang.Compiler.Ast;
using dalverex;
using dalverex.Config;
using dalverex.Scripting;
using dalverex.Coroutining;
using dalverex.ScenarioManaging;
using Dalverex.Drawing;
using Dalverex.Scripting;

namespace caltevia.Image
{
	/// <summary>
	/// ClearColor and Cleared are copies of the same values in RenderSet; the constructor and
	/// SetColor write both, so change them together.
	/// </summary>
	[Serializable]
	public class BackClearer : LazyDrawable
	{
		public string src;
		public ClearRenderSet RenderSet;
		public Color ClearColor;
		public bool Cleared;
		public bool Visible;
		public bool Enable;
		public bool Updated;

		public BackClearer(CalteviaSystem system) : base(system)
		{
			src = ":BackClearer:";
			RenderSet = new ClearRenderSet();
			Visible = true;
			Enable = true;
		}

		public BackClearer(CalteviaSystem system, Color clearcolor, bool cleared) : base(system)
		{
			src = ":BackClearer:";
			RenderSet = new ClearRenderSet();
			Visible = true;
			Enable = true;
			src = ":BackClearer:";
			RenderSet.ClearColor = clearcolor;
			RenderSet.Cleared = cleared;
			ClearColor = clearcolor;
			Cleared = cleared;
			Visible = true;
			Enable = true;
			Updated = false;
		}

		/// <summary>
		/// Only raises Updated; a solid clear has nothing to recompute per frame.
		/// </summary>
		public override void update()
		{
			// doing nothing
			Updated = true;
		}

		public void draw(TextureEx target)
		{
			if (!Visible)
				return;
			// The target swap below happens inside the lock, so other code holding system.DrawSync
			// never sees the borrowed target.
			lock (system.DrawSync)
			{
				// The render set's own target takes priority. The passed target is swapped in only
				// when it is non-null and RenderSet has no target of its own, and the old value is
				// put back straight after drawing.
				if (target == null || RenderSet.RenderTarget != null)
				{
					RenderSet.Draw();
				}
				else
				{
					var tmp = RenderSet.RenderTarget;
					RenderSet.RenderTarget = target;
					RenderSet.Draw();
					RenderSet.RenderTarget = tmp;
				}
			}
		}

		public void SetColor(Color color)
		{
			ClearColor = color;
			RenderSet.ClearColor = color;
		}

		public override void next_status()
		{
		}

		/// <summary>
		/// Resets only the color, through SetColor so both copies change; the Cleared flag is left
		/// as it is.
		/// </summary>
		public void Clear()
		{
			this.SetColor(Color.Black);
		}

		public override void shutdown()
		{
		}
	}


	/// <summary>
	/// Holds image changes that are queued for later and applies them to a CalteviaImage all at once in
	/// UpdateStatus.
	/// </summary>
	[Serializable]
	public class ImageWorkSet : IDisposable
	{
		protected CalteviaSystem system;
		protected bool visible;
		protected Coroutine updater;
		protected TextureEx texture;
		protected VertexBufferEx vertex;
		protected float[] center;
		protected TextureEx oldtexture;
		protected VertexBufferEx oldvertex;
		protected float[] location;
		/// <summary>
		/// Negative means "not set": UpdateStatus skips scaling and opacity while they stay below
		/// zero.
		/// </summary>
		protected double scaling = -1.0;
		protected double opacity = -1.0;
		/// <summary>
		/// Has no "not set" value: UpdateStatus casts it to BlendState and writes it every time, so
		/// the default 0 is also applied.
		/// </summary>
		protected int technique;
		public bool Large;

		protected bool disposed_;

		public ImageWorkSet(CalteviaSystem system)
		{
			this.system = system;
		}

		public ImageWorkSet(CalteviaSystem system, bool visible, TextureEx texture, VertexBufferEx vertex, float[] center)
			: this(system, visible, texture, vertex, center, null)
		{
		}

		public ImageWorkSet(CalteviaSystem system, bool visible, TextureEx texture, VertexBufferEx vertex, float[] center, Coroutine updater)
		{
			this.system = system;
			this.Visible = visible;
			this.Updater = updater;
			this.Texture = texture;
			this.Vertex = vertex;
			this.Center = center;
		}

		public void UpdateStatus(CalteviaImage image)
		{
			if (this.disposed_)
				return;

			// Visible and Large are always copied. Large is set first, so the scaling branch below
			// tests this work set's Large value.
			image.Visible = this.Visible;
			image.Large = this.Large;

			if (this.Updater != null)
				image.SetUpdater(this.Updater);

			if (this.Texture != null)
			{
				// Clearing first makes the new texture replace the current one rather than sit
				// beside it.
				if (image.RenderSet.Textures.Count > 0)
				{
					image.RenderSet.ClearTexture();
					image.RenderSet.AddTexture(this.Texture);
				}
				else
				{
					image.RenderSet.AddTexture(this.Texture);
				}
				// The image's previous vertex buffer is kept so Dispose can release it. Texture
				// and Vertex are nulled because the image now holds them, and Dispose must not
				// release them.
				oldvertex = image.RenderSet.VertexBufferEx;
				image.RenderSet.VertexBufferEx = this.Vertex;
				// Center is applied only together with a new texture; Location below is applied on
				// its own whenever it is non-null.
				image.RenderSet.Center = MathModule.single2Vector2(this.Center);
				this.Texture = null;
				this.Vertex = null;
			}

			if (this.Location != null)
				image.RenderSet.Location = MathModule.single2Vector2(this.Location);

			if (this.Scaling >= 0)
			{
				if (image.Large)
				{
					CalteviaTrace.Verbose(new StringBuilder("self.Scaling: ").Append(this.Scaling * CalteviaImage.ScalingForLarge).ToString());

					// Large images get the extra CalteviaImage.ScalingForLarge factor; with a factor of
					// 2, a scaling of 0.5 becomes 1.0.
					image.RenderSet.Scaling = this.Scaling * CalteviaImage.ScalingForLarge;
				}
				else
				{
					CalteviaTrace.Verbose(new StringBuilder("self.Scaling: ").Append(this.Scaling).ToString());

					image.RenderSet.Scaling = this.Scaling;
				}
			}

			if (this.Opacity >= 0)
				image.RenderSet.Opacity = this.Opacity;

			CalteviaTrace.Verbose(new StringBuilder("self.Technique: ").Append(this.Technique).ToString());

			image.RenderSet.BlendState = (BlendState)this.Technique;
		}

		/// <summary>
		/// Releases through system.baggage and nulls each field, so a second call releases nothing
		/// again. After this, disposed_ turns UpdateStatus into a no-op.
		/// </summary>
		public virtual void Dispose()
		{
			CalteviaTrace.Verbose("ImageWorkSet.Finalize!");

			if (this.oldvertex != null)
			{
				system.baggage.Release(this.oldvertex);
				this.oldvertex = null;
			}

			if (this.Texture != null)
			{
				system.baggage.Release(this.Texture);
				this.Texture = null;
			}

			if (this.Vertex != null)
			{
				system.baggage.Release(this.Vertex);
				this.Vertex = null;
			}

			disposed_ = true;
		}

		/// <summary>
		/// Same as Dispose.
		/// </summary>
		public virtual void shutdown()
		{
			Dispose();
		}

		public CalteviaSystem System
		{
			get { return system; }
			set { system = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public Coroutine Updater
		{
			get { return updater; }
			set { updater = value; }
		}

		public TextureEx Texture
		{
			get { return texture; }
			set { texture = value; }
		}

		public VertexBufferEx Vertex
		{
			get { return vertex; }
			set { vertex = value; }
		}

		public float[] Center
		{
			get { return center; }
			set { center = value; }
		}

		public TextureEx Oldtexture
		{
			get { return oldtexture; }
			set { oldtexture = value; }
		}

		public VertexBufferEx OldVertex
		{
			get { return oldvertex; }
			set { oldvertex = value; }
		}

		public float[] Location
		{
			get { return location; }
			set { location = value; }
		}

		public double Scaling
		{
			get { return scaling; }
			set { scaling = value; }
		}

		public double Opacity
		{
			get { return opacity; }
			set { opacity = value; }
		}

		public int Technique
		{
			get { return technique; }
			set { technique = value; }
		}
	}
}
