/*
 * Holds two pages of layered images, fore and back, and moves scripted image changes from the back
 * page to the screen. Load commands write into a page, and the page is then either swapped
 * straight in or turned into a Transition kept in transition_prepare. BeginTransF hands that
 * transition over through the modifier queue, which update drains before it updates the pages or
 * the running transition. update, draw, next_status and SwapPages hold system.DrawSync, and
 * building a transition holds system.PresentSync. getmeta and setmeta save and restore both pages
 * and mode_evh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using caltevia.Image;

namespace caltevia
{
	/// <summary>
	/// ApplyModifier accepts queued callbacks of either delegate type; LayerSetModifier callbacks
	/// are wrapped by Adapt before they are queued.
	/// </summary>
	public delegate void DrawableModifier(LazyDrawable drawable);
	public delegate void LayerSetModifier(LayerSet layerset);

	[Serializable]
	public class LayerSet : LazyDrawable
	{
		protected dalverex.DrawableState drawableState;

		public ImageSet back;
		public ImageSet fore;
		
		/// <summary>
		/// Maps position names to indices in a page's image list, so "bg" and "background" both
		/// reach index 1. Index 0 has no name and can only be reached with an int.
		/// </summary>
		protected Boo.Lang.Hash positions = new Boo.Lang.Hash() {
			{"bg",1},
			{"background",1},
			{"bg2",2},
			{"bg3",3},
			{"left",4},
			{"center",5},
			{"right",6}
		};
		/// <summary>
		/// Decides whether update and draw drive the pages or the running transition; every change
		/// is logged.
		/// </summary>
		protected bool onTransition_;
		public bool OnTransition {
			get { return onTransition_; }
			set
			{
				Dalverex.Scripting.CalteviaTrace.Verbose("OnTransition = " + value);
				onTransition_ = value;
			}
		}
		/// <summary>
		/// transition is the one running now, while transition_prepare has been built but not
		/// started; BeginTransF moves the prepared one across.
		/// </summary>
		public Transition transition;
		public Transition transition_prepare;
		
		/// <summary>
		/// Layer keys loaded into back by ChangeLayer, collected until
		/// PrepareTransitionForChangeLayer hands them to a transition and starts a fresh list.
		/// </summary>
		protected Boo.Lang.List newlayers = new Boo.Lang.List();
		
		protected bool Visible = true;
		protected bool Enable = true;
		
		/// <summary>
		/// Set true only by the evh paths; it is saved and restored with the page metadata.
		/// </summary>
		public bool mode_evh = false;
		
		protected MovieContainer movieContainer;

		/// <summary>
		/// Set once ChangeLayer has loaded into back and cleared by OnEndTransition. While it is
		/// true, ChangeLayer skips its shortcut and HasNextTransition reports true.
		/// </summary>
		protected bool ForceNormalChangeLayer;
		
		public LayerSet(CalteviaSystem system) : base(system)
		{
			this.drawableState = dalverex.DrawableState.Editable;
			back = new ImageSet(system);
			fore = new ImageSet(system);
			back.Initialize();
			fore.Initialize();
			this.mode_evh = false;
			movieContainer = new MovieContainer(system);
		}
		
		public void OnEndTransition()
		{
			// Checked before the fields are reset. The cache is switched off unless another
			// transition is already prepared and keeps it.
			if (transition_prepare == null) {
				fore.CacheEnable = false;
			}
			transition = null;
			OnTransition = false;
			ForceNormalChangeLayer = false;
			Dalverex.Scripting.CalteviaTrace.Verbose("ForceNormalChangeLayer = false");
			Dalverex.Scripting.CalteviaTrace.Info(@"transition end!");
		}
		
		/// <summary>
		/// Pops the oldest modifier (index 0) under the lock and invokes it after the lock is
		/// released. It returns true whenever an entry was taken, even one of neither delegate
		/// type, so update's loop empties the queue.
		/// </summary>
		public override bool ApplyModifier()
		{
			object func;
			lock(modifiers_) {
				if(modifiers_.Count == 0)
					return false;
				func = modifiers_.Pop(0);
			}
			var c = func as DrawableModifier;
			if(c != null)
				c.Invoke(this);
			var cc = func as LayerSetModifier;
			if(cc != null)
				cc.Invoke(this);
			return true;
		}
		
		public override void update()
		{
			while(ApplyModifier());
			movieContainer.update();
			lock(system.DrawSync) {
				// During a transition only the transition advances and the pages are left
				// untouched.
				if(!OnTransition) {
					fore.update();
					back.update();
				} else {
					if(transition != null)
						transition.update();
				}
			}
		}

		public override void draw()
		{
			lock(system.DrawSync) {
				// Only fore is drawn; back reaches the screen only through a transition or a swap.
				if(!OnTransition) {
					fore.draw();
				} else {
					if(transition != null)
						transition.draw();
				}
			}
		}
		
		public override void next_status()
		{
			lock(system.DrawSync) {
				back.next_status();
				fore.next_status();
			}
		}

		public override void updateconfig()
		{
		}

		public override void shutdown()
		{
		}

		public override bool call_updater() { return false; }
		public override void cancel_updater() {}
		
		
		/// <summary>
		/// An int is returned without a range check, and a name is looked up, so "center" gives 5.
		/// Any other value, null included, throws.
		/// </summary>
		public int GetImageIndex(object layer)
		{
			if(layer is int) {
				return (int)layer;
			} else if(layer != null && positions.ContainsKey(layer)) {
				return (int)positions[layer];
			} else
				throw new Exception(@"the layer [" + layer + "] is not correct!");
		}
		
		public ImageSet GetPage(string page)
		{
			// Any value other than "fore", null included, selects back.
			return page == "fore" ? fore : back;
		}

		public CalteviaImage GetImage(object layer)
		{
			return GetImage(layer, "fore");
		}

		public CalteviaImage GetImage(object layer, object page)
		{
			// "fore".Equals(page) makes a null or unmatched page select back.
			var board = "fore".Equals(page) ? fore : back;
			int index = GetImageIndex(layer);
			return (CalteviaImage)board.Images[index];
		}

		public void LoadImage(object layer, dalverex.Storage src, string page, int[] position, double size, double opacity)
		{
			// Defaults: visible, no updater, no options, mode "copy".
			LoadImage(layer, src, page, position, size, opacity, true, null, null, "copy");
		}
		
		public void LoadImage(object layer, dalverex.Storage src, string page, int[] position, double size, double opacity, bool visible, Boo.Lang.ICallable updater, Boo.Lang.Hash options, string mode)
		{
			Dalverex.Scripting.CalteviaTrace.Verbose(@"LayerSet.LoadImage! layer=" + layer + @" position=" + position + @" src=" + src.path + @" page=" + page + @" size=" + size + @" opacity=" + opacity);
			
			var image = GetImage(layer, page);
			image.ResetImage(src, updater, options);
			
			Dalverex.Scripting.CalteviaTrace.Info(@"SetPosition! position=" + position + @", size=" + size + @", opacity=" + opacity + @", mode=" + mode);
			image.SetPosition_prepare(dalverex.MathModule.ArrayConvert<float>(position), size, opacity, 0);
		}
		
		/// <summary>
		/// Loads into the "bg" slot (index 1), resolving the path with the caller's storage
		/// directly through baggage.
		/// </summary>
		public void SetBG_prepare(SetLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"SetBG! src=" + arg.src + @", page=" + arg.page + @", position=" + arg.position + @", size=" + arg.size + @", opacity=" + arg.opacity);
			mode_evh = false;
			system.ScenarioManager.CheckEv(arg.src, arg.storage);
			LoadImage("bg", system.baggage.GetPathFromStorage(arg.src, arg.storage), arg.page, (int[])arg.position, arg.size, arg.opacity);
		}
		
		/// <summary>
		/// Same slot as SetBG_prepare, but the storage is fixed to "ev" and the path goes through
		/// GetPathFromStorage.
		/// </summary>
		public void SetEv_prepare(SetLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"SetEV! src=" + arg.src + @", page=" + arg.page + @", position=" + arg.position + @", size=" + arg.size + @", opacity=" + arg.opacity);
			mode_evh = false;
			system.ScenarioManager.CheckEv(arg.src, "ev");
			var path = GetPathFromStorage(arg.src, "ev");
			LoadImage("bg", path, arg.page, (int[])arg.position, arg.size, arg.opacity);
		}
		
		public void SetEvh_prepare(SetLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"SetEVH! src=" + arg.src + @", page=" + arg.page + @", position=" + arg.position + @", size=" + arg.size + @", opacity=" + arg.opacity);
			mode_evh = true;
			system.ScenarioManager.CheckEv(arg.src, "evh");
			var path = GetPathFromStorage(arg.src, "evh");
			LoadImage("bg", path, arg.page, (int[])arg.position, arg.size, arg.opacity);
		}

		/// <summary>
		/// Called after a *_prepare load, advancing the status of both pages; SetStand does the
		/// same.
		/// </summary>
		public void SetBG()
		{
			fore.next_status();
			back.next_status();
			TraceLayersInfo();
		}

		public void SlideImage(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"SlideImage! layer=" + arg.layer + @", page=" + arg.page);
			
			var image = GetImage(arg.layer, arg.page);
			arg.position = CalteviaImage.GetNamedPosition(arg.position);
			
			Dalverex.Scripting.CalteviaTrace.Info(@"SlideImage! position=(" + (arg.position as int[])[0] + @"," + (arg.position as int[])[1] + @")");
			// Jumps straight to the final state when wait is 0 and timing is falsy, or when
			// skipping is allowed and either skipping is active or effect animation is off. For
			// example, wait=0 with timing=0 skips even when animation is on.
			if(((int)arg.wait == 0 && !Boo.Lang.Runtime.RuntimeServices.ToBool(arg.timing)) || (system.SkipManager.AllowSkipping() && (system.SkipManager.Skipping() || !Dalverex.Config.Current.AnimateEffect))) {
				Dalverex.Scripting.CalteviaTrace.Info(@"SlideImage: Skip!");
				// In the skip case only the default rule moves the image; "shuttle" or any other
				// rule leaves it where it is.
				if(arg.rule == null || arg.rule == @"default") {
					// Large images have their size multiplied by ScalingForLarge on both the skip
					// and the animated path.
					if(image.Large)
						arg.size = arg.size * CalteviaImage.ScalingForLarge;
					image.SetPosition(dalverex.MathModule.ArrayConvert<float>((int[])arg.position), arg.size, arg.opacity);
				}
				return;
			}
			
			var size = arg.size;
			if(image.Large)
				size *= CalteviaImage.ScalingForLarge;
			dalverex.Coroutine cor = null;
			// A rule other than default or shuttle leaves cor null, and that null is passed to
			// SetUpdater.
			if(arg.rule == null || arg.rule == @"default") {
				var gen = new TypicalUpdater.slide_image(system, image, arg.position, size, Boo.Lang.Runtime.RuntimeServices.UnboxDouble(arg.timing), (int)arg.wait, arg.opacity);
				cor = new dalverex.Coroutine(gen);
			} else if(arg.rule == @"shuttle") {
				var gen = new TypicalUpdater.shuttle_image(system, image, arg.position, size, Boo.Lang.Runtime.RuntimeServices.UnboxDouble(arg.timing), (int)arg.wait, arg.opacity);
				cor = new dalverex.Coroutine(gen);
			}
			// The second argument is true unless the slide is modeless.
			image.SetUpdater(cor, !arg.modeless);
		}
		
		public void SetStand_prepare(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"Stand.SetStand! position=" + arg.position + @" src=" + arg.src + @" page=" + arg.page + @" size=" + arg.size + @" opacity=" + arg.opacity);
			
			// Only event storages are passed to CheckEv here.
			if(arg.storage == @"ev" || arg.storage == @"evh") {
				system.ScenarioManager.CheckEv(arg.src, arg.storage);
			}
			var path = GetPathFromStorage(arg.src, arg.storage);
			int[] position = CalteviaImage.GetNamedPosition(arg.position);
			LoadImage(arg.layer, path, arg.page, position, arg.size, arg.opacity, arg.visible, (Boo.Lang.ICallable)arg.updater, arg.options, arg.mode);
		}

		public void SetStand()
		{
			fore.next_status();
			back.next_status();
			TraceLayersInfo();
		}

		/// <summary>
		/// True while a change-layer sequence is pending or a transition is prepared but not yet
		/// begun.
		/// </summary>
		public bool HasNextTransition()
		{
			var lastTransition = (ForceNormalChangeLayer || transition_prepare != null);
			return lastTransition;
		}

		public void ChangeLayer(SlideLayerParams arg)
		{
			var path = GetPathFromStorage(arg.src, arg.storage);
			// The direct load into fore is taken only when no ChangeLayer is already pending and
			// skipping is allowed. In that case it returns without building a transition.
			if(!ForceNormalChangeLayer && system.SkipManager.AllowSkipping()) {
				if(system.SkipManager.Skipping() || !Dalverex.Config.Current.AnimateEffect || !Dalverex.Config.Current.UseTransition) {
					Dalverex.Scripting.CalteviaTrace.Info(@"ChangeLayer: Skip!");
					LoadImage(arg.layer, path, "fore", (int[])arg.position, arg.size, arg.opacity);
					return;
				}
			}
			
			// Waits for the next update before loading into back under PresentSync.
			system.WaitForNextUpdate();
			lock(system.PresentSync) {
				ForceNormalChangeLayer = true;
				Dalverex.Scripting.CalteviaTrace.Verbose(@"ForceNormalChangeLayer = true");
				LoadImage(arg.layer, path, "back", (int[])arg.position, arg.size, arg.opacity);
				
				// A layer that is not a string must be an int, or the cast throws.
				if(arg.layer is string) {
					newlayers.Add((string)arg.layer);
				} else {
					newlayers.Add((int)arg.layer);
				}
				// With "following", no transition is built, so several calls gather their layers
				// in newlayers for one later transition.
				if(@"following".Equals(arg.timing)) {
					Dalverex.Scripting.CalteviaTrace.Verbose(@"ChangeLayer: following");
				} else {
					PrepareTransitionForChangeLayer(arg.timing);
				}
			}
		}
		
		/// <summary>
		/// page and page2 both start from fore's image list. page2 then takes back's images at each
		/// index in newlayers, so the transition runs from the current screen to the screen with
		/// only those layers changed.
		/// </summary>
		public void PrepareTransitionForChangeLayer(object timing)
		{
			var page = new ImageSet(system);
			page.Images = (Boo.Lang.List)fore.Images.GetRange(0);
			var page2 = new ImageSet(system, true);
			page2.Images = (Boo.Lang.List)fore.Images.GetRange(0);
			Dalverex.Scripting.CalteviaTrace.Verbose(@"n1");
			foreach(object layer in newlayers) {
				int index = GetImageIndex(layer);
				var b = back.Images[index] as CalteviaImage;
				page2.Images[index] = b;
				Dalverex.Scripting.CalteviaTrace.Verbose(@"n2");
			}
			Transition transition2 = null;
			Dalverex.Scripting.CalteviaTrace.Verbose(@"n3");
			// Nested inside ChangeLayer's PresentSync lock on the same thread; C# lock is
			// re-entrant, so this does not block.
			lock(system.PresentSync) {
				transition2 = new Transition(system, page2, Boo.Lang.Runtime.RuntimeServices.UnboxDouble(timing)) {
					fore = page,
					mode = @"changelayer",
					layers = newlayers,
					imageFrame = this,
				};
				Dalverex.Scripting.CalteviaTrace.Verbose(@"n4");
				// The transition keeps the old list; later ChangeLayer calls collect into a new
				// one.
				newlayers = new Boo.Lang.List();
				transition_prepare = transition2;
			}
		}

		public void ChangeStand(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"ChangeStand! src=" + arg.src + @" layer=" + arg.layer);
			// The storage is forced to "stand" whatever the caller passed.
			arg.storage = @"stand";
			ChangeLayer(arg);
		}

		public void ChangeBG(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info("ChangeBG! src=" + arg);
			Dalverex.Scripting.CalteviaTrace.Info("ChangeBG! src=" + arg.src + @" " + arg.storage);
			// CheckEv uses the caller's storage; ChangeEv and ChangeEvh set it before calling.
			system.ScenarioManager.CheckEv(arg.src, arg.storage);
			ChangeLayer(arg);
			// Runs after ChangeLayer returns; ChangeEvh then overwrites it, so the evh path ends
			// with true.
			mode_evh = false;
		}
		
		public void ChangeEv(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"ChangeEv! src=" + arg.src);
			arg.storage = "ev";
			ChangeBG(arg);
			mode_evh = false;
		}
		
		public void ChangeEvh(SlideLayerParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"ChangeEvh! src=" + arg.src);
			arg.storage = "evh";
			ChangeBG(arg);
			mode_evh = true;
		}

		public void ClearLayer(string layer, string page)
		{
			// "all" clears the whole page and skips the trace.
			if(layer == @"all") {
				var image = GetPage(page);
				image.Clear();
			} else {
				var image = GetImage(layer, page);
				image.Clear();
				TraceLayersInfo();
			}
		}
		
		public void Clear()
		{
			foreach(ImageSet image in new System.Collections.ArrayList() {fore, back}) {
				image.Clear();
			}
			ClearTransition();
			TraceLayersInfo();
		}
		
		/// <summary>
		/// Disposes and forgets both the running and the prepared transition.
		/// </summary>
		public void ClearTransition()
		{
			if(transition != null) {
				transition.Dispose();
				transition = null;
			}
			if(transition_prepare != null) {
				transition_prepare.Dispose();
				transition_prepare = null;
			}
		}
		
		public void BeginTransF_prepare(TransitionParams arg)
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"BeginTransF! src=" + arg.src + @" time=" + arg.timing);
			Dalverex.Scripting.CalteviaTrace.Verbose(@"Resources.Count: " + Dalverex.Game.Core.Resources.Count);
			
			// When skipping or when effects or transitions are off, the pages are swapped at once
			// and nothing is prepared.
			if(system.SkipManager.Skipping() || !Dalverex.Config.Current.AnimateEffect || !Dalverex.Config.Current.UseTransition) {
				SwapPages();
				return;
			}

			DateTime t1 = DateTime.Now;
			
			// A non-empty src names a rule image and is resolved to its path; an empty src builds
			// the transition without a rule.
			if(!string.IsNullOrEmpty(arg.src))
				arg.src = system.baggage.GetPathFromStorage(arg.src, "rule").path;
			object transition = null;
			lock(system.PresentSync) {
				Dalverex.Scripting.CalteviaTrace.Verbose("k1");
				// Enables caching on back before the transition is built over it.
				back.EnableCache();
				Dalverex.Scripting.CalteviaTrace.Verbose("k3");
				if(string.IsNullOrEmpty(arg.src)) {
					var param = new Transition(system, back, arg.timing) {
						fore = fore,
						imageFrame = this,
					};
					transition = param;
				} else {
					var param = new Transition(system, back, arg.timing, arg.src) {
						fore = fore,
						imageFrame = this,
					};
					transition = param;
				}
				Dalverex.Scripting.CalteviaTrace.Verbose("k4");
				transition_prepare = (Transition)transition;
			}
			DateTime t2 = DateTime.Now;
			// Logs the elapsed TimeSpan taken to build the transition.
			Dalverex.Scripting.CalteviaTrace.Verbose(@"prepare: " + (t2 - t1) + "ms");
		}

		/// <summary>
		/// Caches are kept while a prepared transition may still use them.
		/// </summary>
		public void DisableCacheState()
		{
			if(transition_prepare != null)
				return;
			fore.DisableCache();
			back.DisableCache();
		}
		
		public void BeginTransF()
		{
			// With nothing prepared, the queued modifier only advances the running transition, if
			// any, and both pages.
			if(transition_prepare == null) {
				Dalverex.Scripting.CalteviaTrace.Info(@"BeginTransF: not self.transition_prepare");
				LayerSetModifier cc = delegate(LayerSet layerset) {
					if(layerset.transition != null)
						layerset.transition.next_status();
					layerset.next_status();
				};
				AddModifier(Adapt(cc));
			} else {
				var transition_ = transition_prepare;
				// The field is cleared at once so a new transition can be prepared, while the
				// queued modifier installs the taken one. When ApplyModifier runs the modifier,
				// layerset is this object, so this.transition already holds it.
				transition_prepare = null;
				LayerSetModifier cc = delegate(LayerSet layerset) {
					layerset.transition = transition_;
					if(this.transition != null) {
						layerset.transition.next_status();
						layerset.OnTransition = true;
					}
				};
				AddModifier(Adapt(cc));
				TraceLayersInfo();
			}
		}

		/// <summary>
		/// The wrapper casts its argument, so it throws if it is applied to a drawable that is not
		/// a LayerSet.
		/// </summary>
		protected static DrawableModifier Adapt(LayerSetModifier modifier)
		{
			return delegate(LazyDrawable drawable) {
				modifier((LayerSet)drawable);
			};
		}
		
		public void SwapPages()
		{
			Dalverex.Scripting.CalteviaTrace.Info(@"SwapPages!");
			// Locks DrawSync, so this swap is serialised with update and draw.
			lock(system.DrawSync) {
				var temp = back;
				back = fore;
				fore = temp;
			}
		}

		public void PlayMovie(object src)
		{
			Dalverex.Scripting.CalteviaTrace.Info("LayerSet.PlayMovie!");
			// The movie path is the configured base with src appended; the click-cancel flag is
			// set before the wait.
			string path = app.config.MoviePathBase + src;
			Dalverex.Config.Volatile.MoviePath = path;
			Dalverex.Config.Volatile.MovieClickCancel = true;
			movieContainer.wait_movie();
		}
		
		/// <summary>
		/// Both branches resolve through system.baggage with the same src and storage.
		/// </summary>
		public dalverex.Storage GetPathFromStorage(string src, string storage)
		{
			if(storage == "stand" && Boo.Lang.Runtime.RuntimeServices.Mid(src, 0, 3) == "ST_") {
				return system.baggage.GetPathFromStorage((string)src, (string)storage);
			} else {
				return system.baggage.GetPathFromStorage((string)src, (string)storage);
			}
		}

		public void TraceLayersInfo()
		{
			Dalverex.Scripting.CalteviaTrace.Verbose(@"[TraceLayersInfo]");
			Dalverex.Scripting.CalteviaTrace.Verbose("  fore:\t\t       back:");
			
			// Assumes back has at least as many images as fore, because back is indexed by the
			// same i.
			for(int i = 0; i < fore.Images.Count; ++i) {
				string s = "";
				var iv = fore.Images[i] as CalteviaImage;
				if(iv.Visible && iv.src != null)
					s = "" + i + @": " + iv.src.src;
				else
					s = "" + i + @": None";
				// j tracks the text column as if it started at 18, and each tab rounds j up to the
				// next multiple of 8 until 48. For "1: None" (length 7), j goes 25 to 32 to 40 to
				// 48, giving three tabs.
				for(int j = s.Length + 18; j < 48; ) {
					s += "\t";
					if(j % 8 > 0) {
						j = (( j + 7 ) / 8 ) * 8;
					} else {
						j += 8;
					}
				}
				iv = back.Images[i] as CalteviaImage;
				if(iv.Visible && iv.src != null)
					s += iv.src.src;
				else
					s += "None";
				Dalverex.Scripting.CalteviaTrace.Verbose(s);
			}
		}
		
		public void CreateThumbnail(string path)
		{
			lock(system.PresentSync) {
				// Redirects rendering to a surface of the configured thumbnail size;
				// EndSwapRenderTarget restores the mode and writes the result to path.
				var mode = Dalverex.Drawing.SurfaceEx.BeginSwapRenderTarget(new Size(app.config.ThumbnailSize [0], app.config.ThumbnailSize [1]));
				// Draws fore, or the running transition, then the message and selection frames if
				// they are visible.
				this.draw();
				if(system.MessageFrame.Visible)
					system.MessageFrame.draw();
				if(system.Selective.Visible)
					system.Selective.draw();
				Dalverex.Drawing.SurfaceEx.EndSwapRenderTarget(mode, path);
			}
		}
		
		public Boo.Lang.Hash getmeta()
		{
			return new Boo.Lang.Hash() {
				{"fore", fore.getmeta()},
				{"back", back.getmeta()},
				{"mode_evh", mode_evh},
			};
		}

		public void setmeta(Boo.Lang.Hash data)
		{
			Dalverex.Scripting.CalteviaTrace.Verbose(@"LayerSet.setmeta!");
			// "fore" and "back" are required keys, while "mode_evh" is optional and keeps its
			// current value when absent.
			fore.setmeta((Boo.Lang.List)data["fore"]);
			back.setmeta((Boo.Lang.List)data["back"]);
			if(data.ContainsKey("mode_evh"))
				mode_evh = (bool)data["mode_evh"];
			// Any running or prepared transition is discarded after the restore.
			ClearTransition();
		}
		public override dalverex.DrawableState State {
			get { return this.drawableState; }
			set { this.drawableState = value; }
		}
		public MovieContainer MovieContainer {
			get { return this.movieContainer; }
			set { this.movieContainer = value; }
		}
	}
}
