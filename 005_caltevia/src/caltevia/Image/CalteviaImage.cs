/*
 * Holds one 2D image whose changes are staged and then committed between frames. ResetTexture,
 * SetPosition_prepare and setmeta fill a pending ImageWorkSet in NextStatus. next_status queues
 * that set through AddModifier, and call_updater drains the queued modifiers before stepping an
 * optional coroutine Updater. draw renders the RenderSet under system.DrawSync, and
 * getmeta/setmeta save and restore the image's source path and placement.
 */
using System;
using static dalverex.MathModule;
using Dalverex.Drawing;
using System.Drawing;
using Dalverex.Scripting;
using static Dalverex.Config;
using System.Text;
namespace caltevia.Image
{
	[Serializable]
	public  class CalteviaImage: LazyDrawable, IDisposable
	{
		protected Boo.Lang.Hash modes =new Boo.Lang.Hash(){{"default" , Dalverex.Drawing.BlendState.Default},{"copy" , Dalverex.Drawing.BlendState.Default},{"srccopy" , Dalverex.Drawing.BlendState.Default},{"add" , Dalverex.Drawing.BlendState.Add},{"sub" , Dalverex.Drawing.BlendState.Subtract},{"mul" , Dalverex.Drawing.BlendState.Multiply},{"screen" , Dalverex.Drawing.BlendState.Screen},{"darken" , Dalverex.Drawing.BlendState.Darken},{"lighten" , Dalverex.Drawing.BlendState.Lighten},{"reverse" , Dalverex.Drawing.BlendState.Reverse}};
		public dalverex.Storage src;
		public Dalverex.Drawing.RenderSet2D RenderSet;
		public float[] Center
		{
			set
			{
				RenderSet.Center=single2Vector2( value );
			}
		}
		public bool Visible=true;
		public bool Enable=true;
		protected caltevia.Image.ImageWorkSet NextStatus;
		protected System.Collections.IEnumerable UpdateFunc;
		protected Boo.Lang.Hash appendValue =new Boo.Lang.Hash();
		public bool Updated;
		public bool Large;
		private void 
		__initialize__(CalteviaSystem system)
		{
			this.RenderSet =  new  RenderSet2D();
		}
		public  CalteviaImage(CalteviaSystem system): base(system)
		{
			__initialize__( system );
			return;
		}
		/// <summary>
		/// The technique argument is not read here; location and center go straight to the
		/// RenderSet, and only when they are non-null.
		/// </summary>
		public  CalteviaImage(CalteviaSystem system, Dalverex.Drawing.EffectEx effect, bool visible, int technique, Boo.Lang.Hash appendValue, float[] location, float[] center): base(system)
		{
			__initialize__( system );
			this.src =  null;
			if ( (location != null) )
			{
				this.RenderSet.Location=single2Vector2( location );
			}
			if ( (center != null) )
			{
				this.RenderSet.Center=single2Vector2( center );
			}
			this.Visible=visible;
			this.NextStatus=null;
			this.appendValue=appendValue;
		}
		protected dalverex.DrawableState state=dalverex.DrawableState.Updatable;
		public 
		override
		dalverex.DrawableState State
		{
			get
			{
				return state;
			}
			set
			{
				state = value ;
			}
		}
		public 
		override
		void update()
		{
			this.Updated=false;
			if ( call_updater() )
			{
				this.Updated=true;
			}
		}
		public 
		override
		void draw()
		{
			draw( null );
		}
		/// <summary>
		/// Draws the RenderSet as it is when no target is given or when the RenderSet already has
		/// its own target. Otherwise the given target is attached only for this draw, and the
		/// previous (null) target is restored afterwards.
		/// </summary>
		public  void draw(Dalverex.Drawing.TextureEx target)
		{
			if ( !Visible || (RenderSet is null)) return ;
			lock (system.DrawSync)
			{
				if ( (target is null) || (RenderSet.RenderTarget is not null) )
				{
					RenderSet.Draw();
					return ;
				}
				var _prev_target = RenderSet.RenderTarget;
				RenderSet.RenderTarget=target;
				RenderSet.Draw();
				RenderSet.RenderTarget=_prev_target;
			}
		}
		/// <summary>
		/// The pending set is detached under its own lock. The queued action applies the set and
		/// then disposes it, so each staged set is committed once.
		/// </summary>
		public 
		override
		void next_status()
		{
			if ( NextStatus is null ) return ;
			var updater = NextStatus;
			lock (updater)
			{
				NextStatus=null;
				AddModifier((caltevia.Image.CalteviaImage image) => {
					updater.UpdateStatus(image);
					updater.Dispose();
				});
			}
		}
		/// <summary>
		/// Pops the oldest modifier (index 0) under the lock but runs it outside the lock. Entries
		/// that match neither delegate type are dropped. Returns false only when the queue is
		/// empty.
		/// </summary>
		public 
		override
		bool ApplyModifier()
		{
			object value_;
			lock (modifiers_)
			{
				if ( modifiers_.Count == 0 )
				{
					return false;
				}
				value_=modifiers_.Pop(0);
			}
			var method = value_  as Func<caltevia.LazyDrawable, object>;
			if ( method is not null)
			{
				method( this );
			}
			var callable = value_  as Action<caltevia.Image.CalteviaImage>;
			if ( callable is not null)
			{
				callable( this );
			}
			return true;
		}
		/// <summary>
		/// Drains every queued modifier before stepping the coroutine, so staged changes land
		/// first. When next() reports the end, the image leaves system.Actings, the updater is
		/// cleared and the call returns false.
		/// </summary>
		public 
		override
		bool call_updater()
		{
			while ( ApplyModifier() ) {
			}
			if ( Updater is null) return false;
			lock (system.DrawSync)
			{
				if ( !Updater.next() )
				{
					CalteviaTrace.Verbose( (("self.Updater: StopIteration!")) );
					system.Actings.Remove(this);
					Updater=null;
					return false;
				}
			}
			return true;
		}
		public 
		void ResetTexture(dalverex.Storage path)
		{
			ResetTexture( path ,  new float[]{(0f),(0f)} );
		}
		public 
		void ResetTexture(Dalverex.Drawing.TextureEx texture)
		{
			((Action)(() => {
				system.baggage.append( texture );
			}))();
			ResetTexture( texture ,  new float[]{(0f),(0f)}, false );
		}
		public 
		void ResetTexture(dalverex.Storage path, float[] size)
		{
			src=path;
			((Action)(() => {
				var texture = system.baggage.TextureFromFile( path.path );
				var is_large = path.large;
				ResetTexture( texture, size, is_large );
			}))();
		}
		/// <summary>
		/// When size[0] == 0, the rectangle takes the texture's pixel size, for example 800×600.
		/// The work-set center always halves the image size with integer division, so an 801×600
		/// image gives {400, 300} whatever size is passed. Large images draw at Scaling 0.5.
		/// </summary>
		public 
		void ResetTexture(Dalverex.Drawing.TextureEx newtexture, float[] size, bool large)
		{
			if ( (size[0] == 0) ){
				size=new float[] {(float)(newtexture.SizeImage.Width), (float)(newtexture.SizeImage.Height)};
			}
			else{
				CalteviaTrace.Verbose( new StringBuilder("size=").Append( size ).Append( ", SizeImage=" ).Append( newtexture.SizeImage ).ToString() );
			}
			var _builder = new Dalverex.Drawing.RectanglePrimitive(newtexture.ToTexturePart(), default(Point), single2Size( size ));
			if ( large ){
				_builder.Scaling=0.5;
			}
			var _vertexbuffer =  new  VertexBufferEx(_builder);
			((Action)(() => {
				system.baggage.append( _vertexbuffer );
			}))();
			this.NextStatus= new caltevia.Image.ImageWorkSet(system, true, newtexture, _vertexbuffer, ArrayConvert<float>( new int[]{(newtexture.SizeImage.Width / 2),(newtexture.SizeImage.Height / 2)} ));
			this.NextStatus.Large=large;
		}
		/// <summary>
		/// The texture is staged first so that NextStatus exists before the updater is attached to
		/// it. options["values"] must be a Dictionary&lt;string, double&gt;; its entries are copied
		/// into RenderSet.Values at once rather than staged.
		/// </summary>
		public 
		void ResetImage(dalverex.Storage path, Boo.Lang.ICallable updater, Boo.Lang.Hash options)
		{
			CalteviaTrace.Verbose( (("ResetImage!")) );
			ResetTexture( path );
			lock (system.PresentSync)
			{
				if ( (updater is not null) )
				{
					this.NextStatus.Updater=((dalverex.Coroutine)updater);
				}
				if ( ((options is not null) && (options.ContainsKey( "values" ))) ){
					var dict = ((System.Collections.Generic.Dictionary<string, double>) options["values"]);
					foreach (string key in dict.Keys){
						this.RenderSet.Values.Add(key,dict[key]);
					}
				}
			}
		}
		/// <summary>
		/// Bypasses the work set: the queued modifier writes the placement straight onto the
		/// RenderSet.
		/// </summary>
		public 
		void SetPosition(float[] position, double size, double opacity)
		{
			AddModifier((caltevia.Image.CalteviaImage image) => {
				image.RenderSet.Location=single2Vector2( GetNamedPosition( position ) );
				image.RenderSet.Scaling=size;
				image.RenderSet.Opacity=opacity;
			});
		}
		public 
		void SetPosition_prepare(float[] position, double size, double opacity, int technique)
		{
			if ( NextStatus is null ) {
				this.NextStatus= new caltevia.Image.ImageWorkSet(system){Location = ArrayConvert<float>( GetNamedPosition( position ) ), Scaling = size, Opacity = opacity, Technique = technique};
				return ;
			}
			var pending = NextStatus;
			lock (pending)
			{
				this.NextStatus.Location=ArrayConvert<float>( GetNamedPosition( position ) );
				this.NextStatus.Scaling=size;
				this.NextStatus.Opacity=opacity;
				this.NextStatus.Technique=technique;
			}
		}
		/// <summary>
		/// "leftout" and "rightout" lie two base widths off-screen, so a base width of 1280 gives
		/// {-2560, 0} or {2560, 0}. A float[] is truncated toward zero ({10.7, -3.9} becomes {10,
		/// -3}). An int[] is returned as the same array, and anything else, null included, throws.
		/// </summary>
		public static
		int[] GetNamedPosition(object position)
		{
			if ( object.Equals( position, "leftout" ) ) return  new int[]{(-2 * Dalverex.Config.Base.BaseSize.Width),(0)};
			if ( object.Equals( position, "rightout" ) ) return  new int[]{(2 * Dalverex.Config.Base.BaseSize.Width),(0)};
			if ( (position is float[]) ){
				var xy = ((float[])(position));
				return  new int[]{((int)(xy[0])),((int)(xy[1]))};
			}
			if ( (position is int[]) ){
				return ((int[])(position));
			}
			throw new  System.Exception( new StringBuilder("設定されていない位置名です。").Append( position ).ToString() );
		}
		public 
		void SetUpdater(dalverex.Coroutine updater)
		{
			SetUpdater( updater, true );
		}
		/// <summary>
		/// A null updater is ignored. The coroutine is installed through the modifier queue and
		/// stepped once at that point. Only a cancelable updater joins system.Actings, and
		/// call_updater removes the image from there when the coroutine ends.
		/// </summary>
		public 
		void SetUpdater(dalverex.Coroutine updater, bool updater_cancelable)
		{
			if ( (updater is null) )
			{
				return ;
			}
			AddModifier((caltevia.Image.CalteviaImage image) => {
				image.Updater=updater;
				image.Updater.next();
				if ( updater_cancelable ) image.system.Actings.Add(image);
				CalteviaTrace.Verbose( (("self.Updater: ") + ( image.Updater).ToString()) );
			});
		}
		/// <summary>
		/// Clear does nothing once RenderSet is null, so on a repeated call the block below is what
		/// drops the updater.
		/// </summary>
		public 
		virtual
		void Dispose()
		{
			Clear();
			this.RenderSet=null;
			if ( (Updater is not null) )
			{
				system.Actings.Remove(this);
				Updater=null;
			}
		}
		/// <summary>
		/// Resets to a blank, hidden image while holding system.PresentSync. The vertex buffer goes
		/// back to system.baggage; placement, blend, scaling and opacity return to defaults; the
		/// updater and source are dropped.
		/// </summary>
		public 
		void Clear()
		{
			if ( (RenderSet is null) ) return ;
			lock (system.PresentSync)
			{
				if ( (RenderSet.Textures.Count > 0) )
				{
					RenderSet.ClearTexture();
				}
				var _buff = RenderSet.VertexBufferEx;
				if ( (_buff is not null) )
				{
					system.baggage.Release( _buff );
					RenderSet.VertexBufferEx=null;
				}
				this.RenderSet.Location=single2Vector2(new float[]{((float)(0f)),((float)(0f))});
				this.RenderSet.Center=single2Vector2(new float[]{((float)(0f)),((float)(0f))});
				this.RenderSet.BlendState=Dalverex.Drawing.BlendState.Default;
				this.RenderSet.Scaling=1;
				this.RenderSet.Opacity=1;
				this.Visible=false;
				system.Actings.Remove(this);
				this.Updater=null;
				this.src=null;
				// A pending work set that was never applied is disposed here, not through the
				// modifier path.
				if ( (this.NextStatus is not null) ){
					this.NextStatus.Dispose();
					this.NextStatus=null;
				}
			}
		}
		public static double ScalingForLarge = 0.5;
		public 
		Boo.Lang.Hash getmeta()
		{
			var _src_path = string.Empty;
			if ( (this.src is not null) ){
				_src_path=this.src.path;
			}
			return new Boo.Lang.Hash{{"src" , _src_path},{"Location" , new float[]{(RenderSet.Location.X), (RenderSet.Location.Y)}},{"Center" , new float[]{(RenderSet.Center.X), (RenderSet.Center.Y)}},{"Opacity" , RenderSet.Opacity},{"Visible" , Visible},{"BlendState" , RenderSet.BlendState},{"Scaling" , RenderSet.Scaling}};
		}
		/// <summary>
		/// Clears first, so a missing or null "src" leaves a blank image. A non-empty path is
		/// reloaded as a "stand" entry, marked large when config.LargeMap holds its prefix up to
		/// and including the last "/" ("a/b/c.png" checks "a/b/"). An empty path stages a work set
		/// with no texture. The saved placement shows only after next_status.
		/// </summary>
		public 
		void setmeta(Boo.Lang.Hash data)
		{
			CalteviaTrace.Verbose( (("Image.setmeta!")) );
			Clear();
			if ( ((data is null) || ( (!data.ContainsKey( "src" )) ) || (data["src"] is null)) ) return ;
			var path = data["src"] as string;
			Console.Write( path );
			Console.Write( (" ") );
			Console.WriteLine( path.Length );
			if ( ( path.Length > 0 ) ){
				((Action)(() => {
					var newargs = new dalverex.Storage("stand");
					newargs.path=path;
					var val = newargs;
					val.large=((System.Collections.IDictionary) app.config.LargeMap).Contains( path.Substring(0, ( path.LastIndexOf( "/" ) + 1 ) ) );
					ResetTexture( val );
				}))();
			}
			else{
				this.NextStatus=new caltevia.Image.ImageWorkSet(system);
			}
			this.NextStatus.Location=( data["Location"] as float[] );
			this.NextStatus.Center=( data["Center"] as float[] );
			this.NextStatus.Opacity=Convert.ToDouble( data["Opacity"] );
			this.NextStatus.Scaling=Convert.ToDouble( data["Scaling"] );
			// For large images the saved scaling is divided by ScalingForLarge, so a stored 0.5
			// becomes 1.0 with the default of 0.5.
			if ( NextStatus.Large ) NextStatus.Scaling=Convert.ToDouble( data["Scaling"] ) / ScalingForLarge;;
			this.NextStatus.Visible=Convert.ToBoolean( data["Visible"] );
			this.Updated=false;
		}
	}
}
