/*
 * Groups CalteviaImages, which may sit inside nested Boo lists, and passes update, draw,
 * next_status and clear to each of them through DoAll under system.DrawSync. With the cache on,
 * images draw into RenderTarget only until something changes: any image whose update sets Updated
 * resets Cached, so the next draw renders again. EnableCache and DisableCache swap the target and
 * its CachedImage under system.PresentSync.
 */
using System;
using Dalverex.Scripting;
using static dalverex.MathModule;

namespace caltevia.Image
{
	[Serializable]
	public  class ImageSet 
	{
		protected CalteviaSystem system;
		protected Boo.Lang.List images = new Boo.Lang.List();
		public Dalverex.Drawing.TextureEx RenderTarget;
		protected bool Updated;
		protected CalteviaImage CachedImage;
		public bool CacheEnable;
		protected bool Cached = false;
		public  ImageSet(CalteviaSystem system): this(system, false)
		{
		}
		public  ImageSet(CalteviaSystem system, bool cacheable)
		{
			this.system=system;
			ResetCache();
			if ( cacheable ) EnableCache();
		}
		public 
		Boo.Lang.List Images
		{
			get
			{
				return images;
			}
			set
			{
				images = value ;
			}
		}
		public 
		void update()
		{
			if ( CachedImage is not null ) CachedImage.update();
			DoAll((caltevia.Image.CalteviaImage image) => updateImage( image ));
		}
		/// <summary>
		/// Without the cache, every visible image draws on each call. With it, the images draw into
		/// RenderTarget once and then not again until ResetCache.
		/// </summary>
		public 
		void draw()
		{
			if ( !CacheEnable ) {
				DoAll((caltevia.Image.CalteviaImage image) => drawImage( image ));
			}
			else if ( !Cached ) {
				DoAll((caltevia.Image.CalteviaImage image) => drawImage( image ));
				Cached = true;
			};
		}
		public 
		void next_status()
		{
			CalteviaTrace.Verbose( (("next_status!")) );
			DoAll((caltevia.Image.CalteviaImage image) => next_statusImage( image ));
			if ( CachedImage is not null ) CachedImage.next_status();
		}
		/// <summary>
		/// Fills eight hidden slots, which setmeta later addresses by index.
		/// </summary>
		public 
		void Initialize()
		{
			images.Add( new CalteviaImage(system){Visible=false} );
			for (int x = 1; x <= 7; x += 1)
			{
				images.Add( new CalteviaImage(system){Visible=false} );
			}
		}
		public 
		void append(object image)
		{
			images.Add( image );
		}
		public 
		void Clear()
		{
			this.DisableCache();
			DoAll((caltevia.Image.CalteviaImage image) => ClearImage( image ));
		}
		/// <summary>
		/// Entries that are not images are treated as Boo lists and walked one level deep, skipping
		/// null members. The per-image helpers take DrawSync again, which the lock allows because
		/// it is reentrant on the same thread.
		/// </summary>
		public 
		void DoAll(Action<caltevia.Image.CalteviaImage> method)
		{
			lock (system.DrawSync) 
			{
				foreach (var obj in images)
				{
					var image = obj as CalteviaImage;
					if ( image is not null)
						method(image);
					else {
						var imgs =(Boo.Lang.List)obj;
						foreach (CalteviaImage img in imgs){
							if ( img is not null)
								method(img);
						}
					}
				}
			}
		}
		public 
		void updateImage(CalteviaImage image)
		{
			lock (system.DrawSync)
			{
				if ( image.Enable ) image.update();
				if ( image.Updated ) ResetCache();
			}
		}
		public 
		void drawImage(CalteviaImage image)
		{
			lock (system.DrawSync)
			{
				if ( image.Visible ){
					if ( CacheEnable ) {
						image.draw( this.RenderTarget );
					}
					else {
						image.draw();
					}
				}
			}
		}
		public 
		void next_statusImage(CalteviaImage image)
		{
			lock (system.DrawSync)
			{
				image.next_status();
			}
		}
		public 
		void ClearImage(CalteviaImage image)
		{
			CalteviaTrace.Verbose( (("ClearImage!")) );
			image.Clear();
		}
		public 
		void EnableCache()
		{
			EnableCache( true );
		}
		/// <summary>
		/// Does nothing when the cache is already enabled. The cached image receives the new render
		/// target as its texture through ResetTexture, so it shows only after its next_status.
		/// </summary>
		public 
		void EnableCache(bool cacheenable)
		{
			CalteviaTrace.Verbose( (("ImagSet.EnableCache!")) );
			if ( this.CacheEnable )
				return ;
			var _target = Dalverex.Drawing.TextureEx.RenderTarget();
			var _cached = new caltevia.Image.CalteviaImage(system){Center = ArrayConvert<float>( app.config.CenterPosition )}
			;
			_cached.ResetTexture(_target);
			lock (system.PresentSync)
			{
				ResetCache();
				this.CachedImage=_cached;
				this.RenderTarget=_target;
				this.CacheEnable=cacheenable;
			}
		}
		/// <summary>
		/// The cached image is taken out under the lock and cleared only after the lock is
		/// released.
		/// </summary>
		public 
		void DisableCache()
		{
			CalteviaTrace.Verbose( (("ImagSet.DisableCache!")) );
			CalteviaImage image = null;
			lock (system.PresentSync)
			{
				image=CachedImage;
				ResetCache();
				RenderTarget=null;
				CacheEnable=false;
				CachedImage=null;
			}
			if ( image is not null)
				image.Clear();
		}
		public 
		void ResetCache()
		{
			this.Cached=false;
		}
		/// <summary>
		/// An entry that is not a CalteviaImage makes the cast throw; the error is logged and null
		/// is returned.
		/// </summary>
		public 
		Boo.Lang.List getmeta()
		{
			try {
				var metalist = new Boo.Lang.List();
				foreach (CalteviaImage image in images){
					metalist.Add( image.getmeta() );
				}
				return metalist;
			}
			catch  (System.Exception x) 
			{
				CalteviaTrace.Error( x.ToString() );
			}
			return null;
		}
		/// <summary>
		/// Entries are matched to images by index, so data must keep the order that getmeta
		/// produced.
		/// </summary>
		public 
		void setmeta(Boo.Lang.List data)
		{
			CalteviaTrace.Verbose( (("ImageSet.setmeta!")) );
			for (int i = 0, _max = data.Count; i < _max; i++)
			{
				var image = images[ i ] as CalteviaImage;
				image.setmeta( ((Boo.Lang.Hash)(data[ i ])) );
			}
		}
	}
}
