/*
 * Builds the clickable frames of the extra menus: a plain button with a click callback, and CG and
 * scene gallery frames whose pages show thumbnail buttons. BaseFrame's constructor fetches the
 * config, installs the event handler table and calls Init. CGModeFrame then reads its button
 * groups from that config and creates a ThumbButtons child that shares its handlers. Changing page
 * reloads textures under system.DrawSync, updates titles and thumbnails, and shows each thumbnail
 * button whose labels appear in the scenario's shared state. A CG thumbnail steps through its
 * images in ImageFrame, while a scene thumbnail starts a replay through the scenario manager.
 */
#pragma warning disable 1591

namespace caltevia.frame {
    [System.Serializable]
    public class BaseFrame : dalverex.ClickableSheet
    {
        protected internal CalteviaSystem system;
        protected bool visible;
        public bool Visible
        {
          get
          {
            return this.visible;
          }
          set
          {
            global::Dalverex.Scripting.CalteviaTrace.Verbose(new global::System.Text.StringBuilder().Append((object)this).Append(": visible=").Append(value).ToString());
            this.visible = value;
          }
        }
        /// <summary>
        /// Order matters here: config is set before InitEventHandlers and Init, so both can read
        /// it. Subclasses must override GetMyConfig and InitEventHandlers, because the base
        /// versions throw. These virtual calls run before any derived constructor body, so
        /// overrides can't rely on fields that body assigns.
        /// </summary>
        public BaseFrame(CalteviaSystem system)
        {
            BaseFrame self = this;
            this.visible = true;
            this.system = system;
            dalverex.SheetParams item = this.GetMyConfig();
            base.config = item;
            this.InitEventHandlers();
            self.Init((object)(item));
        }
        public virtual void InitEventHandlers()
        {
            throw new global::System.NotImplementedException();
        }
        public virtual dalverex.SheetParams GetMyConfig()
        {
            throw new global::System.NotImplementedException();
        }
        public virtual dalverex.Storage GetFrameTexturePath()
        {
            throw new global::System.NotImplementedException();
        }
        /// <summary>
        /// Unloads only the first texture and leaves it in the render set, so ResetTexture can
        /// bring it back with UserReload instead of reading the file again. With no textures it
        /// does nothing.
        /// </summary>
        public virtual void ClearTexture()
        {
            BaseFrame self = this;
            if (self.RenderSet.Textures.Count <= 0) return;
            global::Dalverex.Drawing.TextureEx item = self.RenderSet.Textures[0];
            item.UserUnload();
        }
        /// <summary>
        /// On first use it loads the texture from GetFrameTexturePath and adds it. After that it
        /// only reloads the texture already held at index 0.
        /// </summary>
        public virtual void ResetTexture()
        {
            BaseFrame self = this;
            global::Dalverex.Drawing.TextureEx item;
            if (self.RenderSet.Textures.Count == 0)
            {
                item = this.system.baggage.TextureFromFile(this.GetFrameTexturePath().path);
                self.RenderSet.AddTexture(item);
                return;
            }
            item = self.RenderSet.Textures[0];
            item.UserReload();
        }
        public virtual void EnterMode()
        {
            throw new global::System.NotImplementedException();
        }
        public virtual void ExitMode()
        {
            throw new global::System.NotImplementedException();
        }
    }

    [System.Serializable]
    public class ButtonFrame : dalverex.ClickableSheet
    {
        protected CalteviaSystem system;
        protected bool visible;
        protected global::Boo.Lang.ICallable clicked;
        protected string name;
        protected dalverex.Storage texturePath;
        /// <summary>
        /// Unlike BaseFrame, handlers are installed before the config is fetched, and base.config
        /// is not assigned here. Init receives the config directly.
        /// </summary>
        public ButtonFrame(CalteviaSystem system)
        {
            ButtonFrame self = this;
            visible = true;
            this.name = ":button:";
            this.system = system;
            this.InitEventHandlers();
            dalverex.SheetParams item = this.GetMyConfig();
            self.Init((object)(item));
        }
        /// <summary>
        /// Maps the sheet's Click event to MyClicked, which forwards to the Clicked callable.
        /// </summary>
        public virtual void InitEventHandlers()
        {
            ButtonFrame self = this;
            self.EventHandlers = new global::Boo.Lang.Hash { 
                { (object)"Click", (object)new System.Action(MyClicked) } };
        }
        public virtual dalverex.SheetParams GetMyConfig()
        {
            return app.config.ItemButton;
        }
        public virtual dalverex.Storage GetFrameTexturePath()
        {
            return this.texturePath;
        }
        public void SetFrameTexturePath(dalverex.Storage path)
        {
            this.texturePath = path;
        }
        public virtual void ClearTexture()
        {
            ButtonFrame self = this;
            if (self.RenderSet.Textures.Count <= 0) return;
            self.RenderSet.ClearTexture();
        }
        /// <summary>
        /// Always drops any current texture and loads a fresh one from texturePath, so
        /// SetFrameTexturePath has to be called before the first reset.
        /// </summary>
        public virtual void ResetTexture()
        {
            ButtonFrame self = this;
            if (self.RenderSet.Textures.Count > 0)
            {
                this.ClearTexture();
            }
            global::Dalverex.Drawing.TextureEx texture = this.system.baggage.TextureFromFile(this.GetFrameTexturePath().path);
            self.RenderSet.AddTexture(texture);
        }
        /// <summary>
        /// Does nothing when no callable is assigned; otherwise calls it with no arguments.
        /// </summary>
        public void MyClicked()
        {
            ButtonFrame self = this;
            if (self.Clicked == null) return;
            self.Clicked.Call(new object[0]);
        }
        public bool Visible
        {
          get
          {
            return this.visible;
          }
          set
          {
            this.visible = value;
          }
        }
        public global::Boo.Lang.ICallable Clicked
        {
          get
          {
            return this.clicked;
          }
          set
          {
            this.clicked = value;
          }
        }
    }

    [System.Serializable]
    public partial class ThumbButtons : BaseFrame
    {
        protected CGModeFrame parent = building;
        /// <summary>
        /// Reuses the parent frame's handler table, so an event such as Cg03 raised on a thumbnail
        /// reaches the parent's OnThumb(2).
        /// </summary>
        public override void InitEventHandlers()
        {
            ThumbButtons self = this;
            self.EventHandlers = parent.EventHandlers;
        }
        /// <summary>
        /// Reads its layout from the ThumbButtons entry in the parent's config.Others table.
        /// </summary>
        public override dalverex.SheetParams GetMyConfig()
        {
            return ((global::System.Collections.Hashtable)(this.parent.config.Others))[(object)"ThumbButtons"] as dalverex.SheetParams;
        }
        /// <summary>
        /// The path depends on the parent's current page, so each page can have its own thumbnail
        /// image.
        /// </summary>
        public override dalverex.Storage GetFrameTexturePath()
        {
            return this.parent.GetThumbButtonsTexturePath();
        }
        public override void ClearTexture()
        {
            ThumbButtons self = this;
            if (self.RenderSet.Textures.Count <= 0) return;
            self.RenderSet.ClearTexture();
        }
        /// <summary>
        /// Loads only when the render set is empty. Callers that want the new page's texture call
        /// ClearTexture first, as ChangeThumbButtonEnable does.
        /// </summary>
        public override void ResetTexture()
        {
            ThumbButtons self = this;
            if (self.RenderSet.Textures.Count == 0)
            {
                global::Dalverex.Drawing.TextureEx texture = this.system.baggage.TextureFromFile(this.GetFrameTexturePath().path);
                self.RenderSet.AddTexture(texture);
            }
        }
    }

    [System.Serializable]
    public class CGModeFrame : BaseFrame
    {
        /// <summary>
        /// Set by EnterMode so that the next update skips input handling once. update clears it at
        /// the end of every call.
        /// </summary>
        protected bool entering_begin;
        protected bool beginning;
        protected int place_index;
        /// <summary>
        /// Remaining event labels for the thumbnail being viewed; NextViewing pops them from the
        /// front.
        /// </summary>
        protected global::Boo.Lang.List viewlist;
        /// <summary>
        /// Storage name used while viewing, evh or ev, set by OnThumb. While it is set, update
        /// sends input to the viewer instead of the sheet. ExitViewing nulls it together with
        /// viewlist.
        /// </summary>
        protected object view_storage;
        /// <summary>
        /// Key of the current page in the mapping tables. InitAdditional sets it to the configured
        /// first page and OnChange replaces it.
        /// </summary>
        protected string page;
        protected ThumbButtons thumbButtons;
        /// <summary>
        /// Names of the thumbnail buttons in slot order; slot i pairs with entry i of the current
        /// page's map.
        /// </summary>
        protected global::Boo.Lang.List PlaceButtons;
        /// <summary>
        /// Runs after the base constructor has installed handlers and called Init, so
        /// InitAdditional can read config.ButtonGroups and config.Others.
        /// </summary>
        public CGModeFrame(CalteviaSystem system) : base(system)
        {
            this.place_index = -1;
            this.viewlist = new global::Boo.Lang.List();
            this.page = ":page:";
            this.PlaceButtons = new global::Boo.Lang.List();
            this.InitAdditional();
        }
        /// <summary>
        /// Input is ignored on the first update after EnterMode. In viewing mode, key index 117,
        /// key index 100 or mouse button 0 advances to the next image, and mouse button 1 leaves
        /// viewing. Otherwise the sheet and the thumbnail buttons get their normal update.
        /// </summary>
        public override void update()
        {
            CGModeFrame self = this;
            system.UpdateState();
            if (!this.entering_begin)
            {
                this.prev_button = this.hover_button;
                if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(this.view_storage))
                {
                    bool[] pressed = global::Dalverex.Input.Keyboard.Pressed;
                    if (pressed[global::Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex((global::System.Array)pressed, 117)]
                        || pressed[global::Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex((global::System.Array)pressed, 100)]
                        || global::Dalverex.Input.Mouse.Pressed[0])
                    {
                        self.NextViewing();
                    }
                    if (global::Dalverex.Input.Mouse.Pressed[1])
                    {
                        self.ExitViewing();
                    }
                }
                else
                {
                    base.update();
                    if (this.thumbButtons != null)
                    {
                        this.thumbButtons.update();
                    }
                }
            }
            this.entering_begin = false;
        }
        /// <summary>
        /// Draws nothing while hidden; OnThumb hides the frame for as long as images are being
        /// viewed. Frame and thumbnails are drawn under DrawSync, the same lock that the texture
        /// swaps take.
        /// </summary>
        public override void draw()
        {
            CGModeFrame self = this;
            if (!self.Visible) return;
            lock (this.system.DrawSync)
            {
                self.RenderSet.Draw();
                if (this.thumbButtons != null)
                {
                    this.thumbButtons.draw();
                }
            }
        }
        public override void shutdown()
        {

        }
        public override void updateconfig()
        {

        }
        /// <summary>
        /// Thumbnail names count from 1 while OnThumb takes a 0-based index, so Cg01 calls
        /// OnThumb(0) and Cg15 calls OnThumb(14). Six page names route to OnChange, and this table
        /// has no ToCG entry.
        /// </summary>
        public override void InitEventHandlers()
        {
            CGModeFrame self = this;
            self.EventHandlers = new global::Boo.Lang.Hash { 
                { (object)"ToTitle", (object)new System.Action(OnExit) }, 
                { (object)"ToScene", (object)new System.Action(OnScene) }, 
                { (object)"ToBGM", (object)new System.Action(OnBGM) }, 
                { (object)"Page01", (object)new System.Action(() => OnChange("Page01")) }, 
                { (object)"Page02", (object)new System.Action(() => OnChange("Page02")) }, 
                { (object)"Page03", (object)new System.Action(() => OnChange("Page03")) }, 
                { (object)"Page04", (object)new System.Action(() => OnChange("Page04")) }, 
                { (object)"Page05", (object)new System.Action(() => OnChange("Page05")) }, 
                { (object)"Page06", (object)new System.Action(() => OnChange("Page06")) }, 
                { (object)"Cg01", (object)new System.Action(() => OnThumb(0)) }, 
                { (object)"Cg02", (object)new System.Action(() => OnThumb(1)) }, 
                { (object)"Cg03", (object)new System.Action(() => OnThumb(2)) }, 
                { (object)"Cg04", (object)new System.Action(() => OnThumb(3)) }, 
                { (object)"Cg05", (object)new System.Action(() => OnThumb(4)) }, 
                { (object)"Cg06", (object)new System.Action(() => OnThumb(5)) }, 
                { (object)"Cg07", (object)new System.Action(() => OnThumb(6)) }, 
                { (object)"Cg08", (object)new System.Action(() => OnThumb(7)) }, 
                { (object)"Cg09", (object)new System.Action(() => OnThumb(8)) }, 
                { (object)"Cg10", (object)new System.Action(() => OnThumb(9)) }, 
                { (object)"Cg11", (object)new System.Action(() => OnThumb(10)) }, 
                { (object)"Cg12", (object)new System.Action(() => OnThumb(11)) }, 
                { (object)"Cg13", (object)new System.Action(() => OnThumb(12)) }, 
                { (object)"Cg14", (object)new System.Action(() => OnThumb(13)) }, 
                { (object)"Cg15", (object)new System.Action(() => OnThumb(14)) }
            };
        }
        /// <summary>
        /// Creates ThumbButtons only when config.Others has a ThumbButtons entry. EnterMode and
        /// ChangeThumbButtonEnable expect thumbButtons to exist.
        /// </summary>
        public virtual void InitAdditional()
        {
            this.page = app.config.CGModeFirst;
            this.PlaceButtons = ((global::System.Collections.Hashtable)(this.config.ButtonGroups))[(object)"PlaceButtons"] as global::Boo.Lang.List;
            if (global::Boo.Lang.Runtime.RuntimeServices.op_Member((object)"ThumbButtons", (global::System.Collections.IDictionary)(this.config.Others)))
            {
                this.thumbButtons = new ThumbButtons(this);
            }
        }
        public override dalverex.SheetParams GetMyConfig()
        {
            return app.config.CGModeFrame;
        }
        /// <summary>
        /// Resolves the configured CGModeFramePath in the sys storage. Unlike the thumbnail
        /// texture, this path is the same for every page.
        /// </summary>
        public override dalverex.Storage GetFrameTexturePath()
        {
            return this.system.baggage.GetPathFromStorage(app.config.CGModeFramePath, "sys");
        }
        /// <summary>
        /// Resolves EventCGMapping[page]["base"] in the sys storage, so the result follows the
        /// current page.
        /// </summary>
        public virtual dalverex.Storage GetThumbButtonsTexturePath()
        {
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)app.config.EventCGMapping)[(object)this.page] as global::Boo.Lang.Hash;
            string target_path = ((global::System.Collections.Hashtable)(page_mapping))[(object)"base"] as string;
            return this.system.baggage.GetPathFromStorage(target_path, "sys");
        }
        /// <summary>
        /// Hides every page title, then shows only the titles that PageMapping lists for the
        /// current page. If PlaceThumbs is configured, it hides all of them and then shows the
        /// first N, where N is the length of the current page's map. For example, a 4-entry map
        /// shows PlaceThumbs[0] through [3].
        /// </summary>
        public virtual void ChangePageTitles()
        {
            global::Boo.Lang.List page_titles = ((global::System.Collections.Hashtable)(this.config.ButtonGroups))[(object)"PageTitles"] as global::Boo.Lang.List;
            foreach (string item in ((global::Boo.Lang.List<object>)(page_titles)))
            {
                global::dalverex.Static title = ((global::System.Collections.Hashtable)(this.StaticMap))[(object)item] as global::dalverex.Static;
                if (title == null)
                {
                    continue;
                }
                title.Visible = false;
            }
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)(this.config.ButtonGroups))[(object)"PageMapping"] as global::Boo.Lang.Hash;
            global::Boo.Lang.List visible_titles = ((global::System.Collections.Hashtable)(page_mapping))[(object)this.page] as global::Boo.Lang.List;
            foreach (object title_name in ((global::Boo.Lang.List<object>)(visible_titles)))
            {
                global::dalverex.Static title = ((global::System.Collections.Hashtable)(this.StaticMap))[title_name] as global::dalverex.Static;
                title.Visible = true;
            }
            global::Boo.Lang.List place_thumbs = ((global::System.Collections.Hashtable)(this.config.ButtonGroups))[(object)"PlaceThumbs"] as global::Boo.Lang.List;
            if (place_thumbs == null)
            {
                return;
            }
            foreach (object thumb_name in ((global::Boo.Lang.List<object>)(place_thumbs)))
            {
                global::dalverex.Static thumb = ((global::System.Collections.Hashtable)(this.StaticMap))[thumb_name] as global::dalverex.Static;
                thumb.Visible = false;
            }
            // SceneModeFrame inherits this method, so this type test picks SceneMapping for scene
            // pages and EventCGMapping for everything else.
            global::Boo.Lang.List map = null;
            if (this is SceneModeFrame)
                map = (global::Boo.Lang.List)((global::System.Collections.Hashtable)(((global::System.Collections.Hashtable)app.config.SceneMapping)[(object)this.page] as global::Boo.Lang.Hash))[(object)"map"];
            else
                map = (global::Boo.Lang.List)((global::System.Collections.Hashtable)(((global::System.Collections.Hashtable)app.config.EventCGMapping)[(object)this.page] as global::Boo.Lang.Hash))[(object)"map"];
            int max = ((global::Boo.Lang.List<object>)(map)).Count;
            for (int i = 0; i < max; i++)
            {
                global::dalverex.Static thumb = ((global::System.Collections.Hashtable)(this.StaticMap))[((global::Boo.Lang.List<object>)(place_thumbs))[i]] as global::dalverex.Static;
                thumb.Visible = true;
            }
        }
        /// <summary>
        /// Reloads the thumbnail texture for the current page under DrawSync and refreshes the
        /// titles. It then hides every thumbnail button and reveals them slot by slot. A slot's
        /// button becomes visible when any of its event labels is in the shared ev table, or always
        /// when CGModeAllON is set.
        /// </summary>
        public virtual void ChangeThumbButtonEnable()
        {
            lock (this.system.DrawSync)
            {
                this.thumbButtons.ClearTexture();
                this.thumbButtons.ResetTexture();
            }
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)app.config.EventCGMapping)[(object)this.page] as global::Boo.Lang.Hash;
            object map = ((global::System.Collections.Hashtable)(page_mapping))[(object)"map"] as object;
            global::Boo.Lang.Hash evs = this.system.ScenarioManager.Shared.ev;
            this.ChangePageTitles();
            foreach (dalverex.Button item in this.thumbButtons.Buttons)
            {
                item.Visible = false;
            }
            int index = 0;
            int to = ((global::Boo.Lang.List<object>)(this.PlaceButtons)).Count;
            while (index < to)
            {
                int i = index++;
                string place = ((global::Boo.Lang.List<object>)(this.PlaceButtons))[i] as string;
                // Slots past the end of the page's map stay hidden. With 15 place buttons and a
                // 4-entry map, the loop returns at i = 4.
                if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)i, global::Boo.Lang.Runtime.RuntimeServices.GetProperty(map, "Count"))))
                {
                    return;
                }
                // Takes map[i][1], the list of event labels for that thumbnail. Element 0 of
                // the entry is the storage selector that OnThumb uses.
                foreach (object ev_label in global::Boo.Lang.Runtime.RuntimeServices.GetEnumerable(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(map, string.Empty, new object[] { (object)i }), string.Empty, new object[] { (object)1 })))
                {
                    if (!app.config.CGModeAllON)
                    {
                        if (!global::Boo.Lang.Runtime.RuntimeServices.op_Member(ev_label, (global::System.Collections.IDictionary)evs))
                        {
                            continue;
                        }
                    }
                    // Shows the first button whose name matches this slot's place name. Further
                    // matching labels in the same slot only set it visible again.
                    foreach (dalverex.Button mb in this.thumbButtons.Buttons)
                    {
                        if (mb.name != place)
                        {
                            continue;
                        }
                        mb.Visible = true;
                        break;
                    }
                }
            }
        }
        public void ResetThumbnail()
        {
        }
        /// <summary>
        /// Hides the frame, loads its textures, refreshes the thumbnails and pushes the frame onto
        /// the system's stack before showing it again. entering_begin makes the first update after
        /// entry ignore input. Quick save, quick load, save and load are disabled here, while
        /// back-to-title stays enabled.
        /// </summary>
        public override void EnterMode()
        {
            CGModeFrame self = this;
            self.Visible = false;
            this.ResetTexture();
            this.thumbButtons.ResetTexture();
            this.entering_begin = true;
            this.ChangeThumbButtonEnable();
            system.PushFrame(this);
            self.Visible = true;
            this.entering_begin = true;
            global::Dalverex.Config.Volatile.QuickSave = global::Dalverex.ConfigState.Disabled;
            global::Dalverex.Config.Volatile.QuickLoad = global::Dalverex.ConfigState.Disabled;
            global::Dalverex.Config.Volatile.Save = global::Dalverex.ConfigState.Disabled;
            global::Dalverex.Config.Volatile.Load = global::Dalverex.ConfigState.Disabled;
            global::Dalverex.Config.Volatile.BackToTitle = global::Dalverex.ConfigState.Enabled;
        }
        /// <summary>
        /// Unloads the frame texture but keeps its entry for ResetTexture, then pops this frame off
        /// the system's stack.
        /// </summary>
        public override void ExitMode()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("CGMode.ExitCGMode!");
            this.ClearTexture();
            this.system.PopFrame();
        }
        public void Clear()
        {

        }
        public bool IsCleared()
        {
            return false;
        }
        /// <summary>
        /// Each of these handlers leaves this mode first, so the popped frame is replaced by the
        /// target frame's EnterMode.
        /// </summary>
        public virtual void OnExit()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("CGMode.OnExit!");
            this.ExitMode();
            this.system.TitleFrame.EnterMode();
        }
        public void OnCg()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("CGMode.OnCg!");
            this.ExitMode();
            this.system.CGModeFrame.EnterMode();
        }
        public void OnScene()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("CGMode.OnScene!");
            this.ExitMode();
            ((CGModeFrame)this.system.SceneModeFrame).EnterMode();
        }
        public void OnBGM()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("CGMode.OnBGM!");
            this.ExitMode();
            this.system.BGMModeFrame.EnterMode();
        }
        /// <summary>
        /// The texture file is read before DrawSync is taken, so only the swap happens under the
        /// lock. ChangeThumbButtonEnable then updates the thumbnails for the new page.
        /// </summary>
        public virtual void OnChange(string place)
        {
            CGModeFrame self = this;
            global::Dalverex.Scripting.CalteviaTrace.Info(new global::System.Text.StringBuilder("CGMode.OnChange: ").Append(place).ToString());
            this.page = place;
            global::Dalverex.Drawing.TextureEx texture = this.system.baggage.TextureFromFile(this.GetFrameTexturePath().path);
            lock (this.system.DrawSync)
            {
                self.RenderSet.ClearTexture();
                self.RenderSet.AddTexture(texture);
            }
            this.ChangeThumbButtonEnable();
        }
        /// <summary>
        /// Pops labels from the front until it finds one present in the shared ev table, dropping
        /// the unseen ones. It shows that label as the background from view_storage at size 1.0.
        /// When the list runs out, viewing ends and the image frame is cleared. Example: for
        /// viewlist [a, b, c] with only b and c recorded, the first call shows b, the second shows
        /// c and the third ends viewing.
        /// </summary>
        public void NextViewing()
        {
            CGModeFrame self = this;
            while (((global::Boo.Lang.List<object>)this.viewlist).Count > 0)
            {
                object ev_label = ((global::Boo.Lang.List<object>)this.viewlist).Pop(0);
                if (!global::Boo.Lang.Runtime.RuntimeServices.op_Member(ev_label, (global::System.Collections.IDictionary)this.system.ScenarioManager.Shared.ev))
                {
                    continue;
                }
                LayerSet image_frame = this.system.ImageFrame;
                SetLayerParams layer_params = new SetLayerParams();
                layer_params.src = (string)ev_label;
                layer_params.storage = (string)this.view_storage;
                layer_params.size = 1.0;
                image_frame.SetBG_prepare(layer_params);
                this.system.ImageFrame.SetBG();
                return;
            }
            self.ExitViewing();
            this.system.ImageFrame.Clear();
        }
        /// <summary>
        /// Nulling view_storage is what returns update to normal sheet input; the frame becomes
        /// visible again.
        /// </summary>
        public void ExitViewing()
        {
            CGModeFrame self = this;
            this.viewlist = null;
            this.view_storage = null;
            self.Visible = true;
            this.system.ImageFrame.Clear();
        }
        /// <summary>
        /// An index past the page's map is ignored, so unused slots do nothing. The labels come
        /// from element 1 of map[idx]. Element 0 picks the storage: evh normally, and ev when it
        /// equals string.Empty. Hiding the frame and calling NextViewing shows the first recorded
        /// image at once.
        /// </summary>
        public virtual void OnThumb(int idx)
        {
            CGModeFrame self = this;
            global::Dalverex.Scripting.CalteviaTrace.Info(string.Format("CGMode.OnThumb: CG{0:D2}", (object)(idx + 1)));
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)(app.config.EventCGMapping))[(object)self.page] as global::Boo.Lang.Hash;
            global::Boo.Lang.List items = ((global::System.Collections.Hashtable)(page_mapping))[(object)"map"] as global::Boo.Lang.List;
            if (idx >= ((global::Boo.Lang.List<object>)(items)).Count) return;
            this.viewlist = (global::Boo.Lang.List)(object)((global::Boo.Lang.List<object>)(((global::Boo.Lang.List<object>)(((global::Boo.Lang.List<object>)(items))[idx] as global::Boo.Lang.List))[1] as global::Boo.Lang.List)).GetRange(0);
            this.view_storage = "evh";
            if (((global::Boo.Lang.List<object>)(((global::Boo.Lang.List<object>)(items))[idx] as global::Boo.Lang.List))[0] as string == string.Empty) this.view_storage = "ev";
            self.Visible = false;
            self.NextViewing();
        }
    }

    [System.Serializable]
    public class SceneModeFrame : CGModeFrame
    {
        /// <summary>
        /// InitAdditional is virtual, so the CGModeFrame constructor has already dispatched to this
        /// override; this line runs it once more.
        /// </summary>
        public SceneModeFrame(CalteviaSystem system) : base(system)
        {
            this.InitAdditional();
        }
        /// <summary>
        /// Same shape as the CG table, but with ToCG in place of ToScene and four pages. Scene01 to
        /// Scene15 map to OnThumb(0) to OnThumb(14).
        /// </summary>
        public override void InitEventHandlers()
        {
            SceneModeFrame self = this;
            self.EventHandlers = new global::Boo.Lang.Hash { 
                { ((object)("ToTitle")), new System.Action(OnExit) }, 
                { ((object)("ToCG")), new System.Action(OnCg) }, 
                { ((object)("ToBGM")), new System.Action(OnBGM) }, 
                { ((object)("Page01")), new System.Action(() => OnChange(((string)("Page01")))) }, 
                { ((object)("Page02")), new System.Action(() => OnChange(((string)("Page02")))) }, 
                { ((object)("Page03")), new System.Action(() => OnChange(((string)("Page03")))) }, 
                { ((object)("Page04")), new System.Action(() => OnChange(((string)("Page04")))) }, 
                { ((object)("Scene01")), new System.Action(() => OnThumb(0)) }, 
                { ((object)("Scene02")), new System.Action(() => OnThumb(1)) }, 
                { ((object)("Scene03")), new System.Action(() => OnThumb(2)) }, 
                { ((object)("Scene04")), new System.Action(() => OnThumb(3)) }, 
                { ((object)("Scene05")), new System.Action(() => OnThumb(4)) }, 
                { ((object)("Scene06")), new System.Action(() => OnThumb(5)) }, 
                { ((object)("Scene07")), new System.Action(() => OnThumb(6)) }, 
                { ((object)("Scene08")), new System.Action(() => OnThumb(7)) }, 
                { ((object)("Scene09")), new System.Action(() => OnThumb(8)) }, 
                { ((object)("Scene10")), new System.Action(() => OnThumb(9)) }, 
                { ((object)("Scene11")), new System.Action(() => OnThumb(10)) }, 
                { ((object)("Scene12")), new System.Action(() => OnThumb(11)) }, 
                { ((object)("Scene13")), new System.Action(() => OnThumb(12)) }, 
                { ((object)("Scene14")), new System.Action(() => OnThumb(13)) }, 
                { ((object)("Scene15")), new System.Action(() => OnThumb(14)) }
            };
        }
        /// <summary>
        /// Starts on SceneModeFirst and creates thumbButtons whether or not config.Others has a
        /// ThumbButtons entry.
        /// </summary>
        public override void InitAdditional()
        {
            this.page = app.config.SceneModeFirst;
            this.PlaceButtons = ((global::System.Collections.Hashtable)(this.config.ButtonGroups))[(object)"PlaceButtons"] as global::Boo.Lang.List;
            this.thumbButtons = new ThumbButtons(this);
        }
        /// <summary>
        /// Same lookup as the CG version, but taken from SceneMapping.
        /// </summary>
        public override dalverex.Storage GetThumbButtonsTexturePath()
        {
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)app.config.SceneMapping)[(object)this.page] as global::Boo.Lang.Hash;
            string target_path = ((global::System.Collections.Hashtable)(page_mapping))[((object)("base"))] as string;
            return this.system.baggage.GetPathFromStorage(target_path, "sys");
        }
        /// <summary>
        /// Unlike the CG version, the whole map entry map[i] is checked against the scenario's
        /// seen lines. Any one member found there, or CGModeAllON, shows the button.
        /// </summary>
        public override void ChangeThumbButtonEnable()
        {
            lock (this.system.DrawSync)
            {
                this.thumbButtons.ClearTexture();
                this.thumbButtons.ResetTexture();
            }
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)app.config.SceneMapping)[(object)this.page] as global::Boo.Lang.Hash;
            object map = ((global::System.Collections.Hashtable)(page_mapping))[((object)("map"))] as object;
            global::Boo.Lang.Hash scenes = this.system.ScenarioManager.Shared.lines;
            this.ChangePageTitles();
            foreach (dalverex.Button item in this.thumbButtons.Buttons)
            {
                item.Visible = false;
            }
            int index = 0;
            int to = ((global::Boo.Lang.List<object>)(this.PlaceButtons)).Count;
            while (index < to)
            {
                int i = index++;
                string place = ((global::Boo.Lang.List<object>)(this.PlaceButtons))[i] as string;
                if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(global::Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", ((object)(i)), global::Boo.Lang.Runtime.RuntimeServices.GetProperty(map, "Count"))))
                {
                    return;
                }
                // Each element of map[i] is tested as a label. Element 0 is also the scene that
                // OnThumb starts for this slot.
                foreach (object scene_label in global::Boo.Lang.Runtime.RuntimeServices.GetEnumerable(global::Boo.Lang.Runtime.RuntimeServices.GetSlice(map, string.Empty, new object[] { (object)i })))
                {
                    if (!app.config.CGModeAllON)
                    {
                        if (!global::Boo.Lang.Runtime.RuntimeServices.op_Member(scene_label, (global::System.Collections.IDictionary)scenes))
                        {
                            continue;
                        }
                    }
                    foreach (dalverex.Button mb in this.thumbButtons.Buttons)
                    {
                        if (mb.name != place)
                        {
                            continue;
                        }
                        mb.Visible = true;
                        break;
                    }
                }
            }
        }
        public override dalverex.SheetParams GetMyConfig()
        {
            return app.config.SceneModeFrame;
        }
        /// <summary>
        /// Matches the CG version apart from the trace text; the ChangeThumbButtonEnable override
        /// does the scene-specific part.
        /// </summary>
        public override void OnChange(string place)
        {
            SceneModeFrame self = this;
            global::Dalverex.Scripting.CalteviaTrace.Info(new global::System.Text.StringBuilder("SceneMode.OnChange: ").Append(place).ToString());
            this.page = place;
            global::Dalverex.Drawing.TextureEx texture = this.system.baggage.TextureFromFile(((CGModeFrame)this).GetFrameTexturePath().path);
            lock (this.system.DrawSync)
            {
                self.RenderSet.ClearTexture();
                self.RenderSet.AddTexture(texture);
            }
            this.ChangeThumbButtonEnable();
        }
        /// <summary>
        /// Starts a replay of the scene named by map[idx][0]; an index past the map does nothing.
        /// History is cleared, music is stopped and the scenario state is set to scene_repeat_begin
        /// before NextScene. This frame is then popped, and after stage_pulse the message frame
        /// takes over.
        /// </summary>
        public override void OnThumb(int idx)
        {
            SceneModeFrame self = this;
            global::Dalverex.Scripting.CalteviaTrace.Info(string.Format(((string)("SceneMode.OnThumb: CG{0:D2}")), ((object)((idx + 1)))));
            global::Boo.Lang.Hash page_mapping = ((global::System.Collections.Hashtable)app.config.SceneMapping)[(object)self.page] as global::Boo.Lang.Hash;
            global::Boo.Lang.List map = ((global::System.Collections.Hashtable)(page_mapping))[((object)("map"))] as global::Boo.Lang.List;
            if (idx >= ((global::Boo.Lang.List<object>)(map)).Count) return;
            global::Boo.Lang.List entry = ((global::Boo.Lang.List<object>)(map))[((int)(idx))] as global::Boo.Lang.List;
            string scene_label = ((global::Boo.Lang.List<object>)entry)[0] as string;
            self.Visible = false;
            this.system.HistoryFrame.Clear();
            this.system.Bgm.Stop();
            this.system.ScenarioManager.SetState("scene_repeat_begin");
            this.system.ScenarioManager.NextScene(scene_label, false);
            ((CGModeFrame)this).ExitMode();
            this.system.stage_pulse();
            this.system.MessageFrame.EnterMode();
        }
        /// <summary>
        /// Reverses OnThumb's hand-off. The state returns to extra, the scenario is cleared,
        /// skipping is disabled and ClearFrame runs before this mode is entered again.
        /// </summary>
        public void BackToSceneMode()
        {
            global::Dalverex.Scripting.CalteviaTrace.Info("シーン回想モードに戻ります");
            this.system.ScenarioManager.SetState("extra");
            this.system.ScenarioManager.ClearScenario();
            this.system.SkipManager.DisableSkipping();
            this.system.ClearFrame();
            ((CGModeFrame)this).EnterMode();
            this.system.ImageFrame.Clear();
        }
    }
}
