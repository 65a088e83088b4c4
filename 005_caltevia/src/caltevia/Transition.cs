/*
 * Blends from a back image set to the front, using a rule image as a mask when a rule path is
 * given. The constructor builds a full-screen quad over the back set's render target and gives it
 * a coroutine updater. next_status then swaps pages or chosen layers in the image frame, once, and
 * hands that updater to the quad image. update and draw hold system.DrawSync over the back, fore
 * and quad, and Dispose ends the transition on the image frame and drops its references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Boo.Lang;
using Drawing=System.Drawing;
using static Dalverex.Game;
using Dalverex.Drawing;
using Dalverex.Scripting;
using System.Security.Principal;
using SlimDX.Direct2D;
using dalverex;

namespace caltevia
{
	[Serializable]
	public class Transition : LazyDrawable,IDisposable{
		/// <summary>
		/// fore, imageFrame and layers are not set by the constructor, so they must be assigned
		/// before update, draw or next_status run.
		/// </summary>
		public caltevia.Image.ImageSet fore;
		protected caltevia.Image.ImageSet back;
		public LayerSet imageFrame;
		
		public List layers;
		public string mode;
		
		public object rule;
		public BaseUpdater clearimage;
		public caltevia.Image.CalteviaImage image;
		protected bool NextStatus;
		protected double timing;
		protected DrawableState state;
		protected bool disposed;
		bool defaults_set;
		
		public Transition(CalteviaSystem system,caltevia.Image.ImageSet _back,double _timing):this(system,_back,_timing,null){
		}
		public Transition(CalteviaSystem system,caltevia.Image.ImageSet _back,double _timing,String _rule):base(system){
			CalteviaTrace.Verbose("Transition.__init__!");
			// The defaults_set flag guards the defaults, and the later assignments then overwrite
			// timing, so the 1.0 default is never the one kept.
			if (!defaults_set) {
				mode="transition";
				clearimage=new BaseUpdater();
				NextStatus=true;
				timing=1.0f;
				state=DrawableState.Updatable;
				defaults_set=true;
			}
			rule=_rule;
			back=_back;
			timing=_timing;
			// The updater gets this transition and the timing just set, and next_status later
			// hands it to the quad image.
			Updater=new Coroutine(new TypicalUpdater.UpdateTransition(system,timing,this));
			
			image = new caltevia.Image.CalteviaImage(this.system);
			image.Visible=true;
			if (_back.RenderTarget==null)
			{
				
				throw new System.Exception("back.RenderTarget is empty!");
			}
			// A rule path switches to two-texture rendering with linear blending. The rule texture
			// is added after the back render target, so it is the second texture.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(rule)) {
				CalteviaTrace.Verbose("m10");
				image.RenderSet.RenderMode=Dalverex.Drawing.RenderMode.Texture2;
				image.RenderSet.BlendState=BlendState.Linear;
			} 
			image.RenderSet.AddTexture(_back.RenderTarget);
			system.baggage.append(_back.RenderTarget);
			TextureEx rule_image =null;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(rule)) {
				CalteviaTrace.Verbose("m8");
				rule_image =   system.baggage.TextureFromFile((string)rule);
				CalteviaTrace.Verbose("m9");
				image.RenderSet.AddTexture(rule_image);
			}
			var origin=new int[]{0,0};
			var display_size=Dalverex.Game.Core.Window.GameSize;
			var rendersize= _back.RenderTarget.Size;
			var param=new TexturePart ();
			param.TextureEx=_back.RenderTarget as TextureEx;
			
			param.UV=new SlimDX.Vector2( origin[0],origin[1]);
			// UVs cover only the screen-sized part of the render target: a 1280x720 game on a
			// 2048x1024 target gives 0.625 by 0.703125.
			param.UVSize= new SlimDX.Vector2((float)(1.0*display_size.Width/rendersize.Width  ),(float)(1.0*display_size.Height /rendersize.Height) );
			param.Size=_back.RenderTarget.Size;
			param.SizeImage=_back.RenderTarget.SizeImage;
			var primitive=new RectanglePrimitive(param,new Drawing.Point(),new Drawing.Size(app.config.GameSize[0],app.config.GameSize[1]));
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(rule)) {
				// g_maskratio scales the used fraction of the rule texture by render size over
				// display size on each axis.
				var f=new SlimDX.Vector4((float) (1.0*rule_image.SizeImage.Width /rule_image.Size.Width /display_size.Width *rendersize.Width ),(float)(1.0*rule_image.SizeImage.Height/rule_image.Size.Height/display_size.Height *rendersize.Height),(float)0,(float)0);
				image.RenderSet.Vector4.Add("g_maskratio",f);
				CalteviaTrace.Verbose("m16");
				
			}
			var vertex_buffer=new VertexBufferEx(primitive);
			system.baggage.append(vertex_buffer);
			
			image.RenderSet.VertexBufferEx=vertex_buffer;
			image.RenderSet.Values.Add("mixrate",0.5);
			image.RenderSet .Center=new SlimDX.Vector2(app.config.CenterPosition[0],app.config.CenterPosition[1]);
		}
		public override void update(){
			if (system==null)
				return;
			lock(system.DrawSync){
				back.update();
				fore.update();
				image.update();
			}
		}
		/// <summary>
		/// The quad image is drawn last, over both image sets.
		/// </summary>
		public override void draw(){
			if (system==null)
				return;
			lock(system.DrawSync){
				fore.draw();
				back.draw();
					image.draw();
			}
		}
		
		/// <summary>
		/// Runs once, because NextStatus turns false at the end. "transition" swaps all pages,
		/// while "changelayer" swaps only the images of the listed layers between front and back
		/// storage, by each layer's index.
		/// </summary>
		public override void next_status(){
			Transition self=this;
			if (!NextStatus) { return ;
			}
			back.CacheEnable=true;
			if (mode=="transition"){
				imageFrame.SwapPages();
			}
			if (mode=="changelayer") {
				var storage=imageFrame.fore;
				var storageB=imageFrame.back;
				foreach( object layer in layers){
					int index=imageFrame.GetImageIndex(layer);
					object  tmp=storage.Images[index];
					storage.Images[index]=storageB.Images[index];
					storageB.Images[index]=tmp;
				}
			}
			fore.next_status();
			back.next_status();
			
			// The quad takes over the transition's updater and is updated once right away.
			image.SetUpdater(self.Updater);
			
			image.update();
			NextStatus=false;
		}
		
		/// <summary>
		/// DisposeImp runs at most once, and disposed is set even when DisposeImp returns early.
		/// </summary>
		public virtual void Dispose(){
			Transition self=this;
			if (!disposed) {
				self.DisposeImp();
			}
			disposed=true;
			System.GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Returns at once when imageFrame is null, as it is after a finished run. Otherwise, for
		/// modes other than "transition", the back cache is dropped and, unless another transition
		/// is queued, a front image is cleared under DrawSync. Then the frame is told the
		/// transition ended and the quad is disposed.
		/// </summary>
		public  void DisposeImp() {
			if (imageFrame==null)
				return;
			system.ImageFrame.TraceLayersInfo ();
			CalteviaTrace.Verbose("Transition::Finalize!");
			if (mode=="transition") {
				imageFrame.DisableCacheState();
			} else {
				back.DisableCache();
				lock(system.DrawSync){
					if (imageFrame.HasNextTransition()) {
						CalteviaTrace.Verbose("次のトランジションが控えているため背面画像の消去はスキップ");
					} else {
						int index = 0;
						foreach (object layer in layers)
							index = imageFrame.GetImageIndex(layer);
						(fore.Images[index] as caltevia.Image.CalteviaImage).Clear();
					}
				}
			}
			imageFrame.OnEndTransition();
			if (image!=null)
				image.Dispose();
				
			CalteviaTrace.Verbose(new StringBuilder("Resources.Count: ").Append(((System.Collections.ObjectModel.Collection<Dalverex.Collections.IResource>)Dalverex.Game.Core.Resources).Count ).ToString());
			system.ImageFrame.TraceLayersInfo ();
			// With system null, update and draw return early from now on.
			system=null;
			back=null;
			fore=null;
			imageFrame=null;
			Updater=null;
		}
		public override  void shutdown(){
			this.Dispose();
		}
		public override DrawableState State { get { return state; } set { state=value;} }
		

	}//end of class Transition

}//end of namespace
