/*
 * Runs scenario commands by name and tracks drawables whose updaters are still running, so a
 * script can hold until they finish. IsnCommands fills a name-to-handler table in its constructor.
 * Invoke looks up a name and passes an untyped params object to the handler, usually a Boo Hash or
 * one of the parameter classes here. Each handler unpacks optional keys with defaults and calls
 * the message frame, sound, selection, layer or scenario subsystems taken from CalteviaSystem.
 * Image commands come in prepare_ and command_ pairs: the prepare handler hands its parameter
 * object to LayerSet, and the command handler calls LayerSet with no arguments. ActingCollection
 * keeps the acting drawables and a wait set; WaitForImp calls system.stage_wait, and Remove or
 * Clear call stage_pulse once the wait set is empty.
 */
namespace caltevia
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Threading;
    using System.Collections;
    using System.Collections.ObjectModel;
    using Dalverex.Scripting;
    using Boo.Lang;
    using Boo.Lang.Runtime;
    using Dalverex.IO;
    using dalverex;
    using caltevia.frame;

    /// <summary>
    /// Every handler in IsnCommands.mapping has this signature. The argument is whatever the script
    /// passed, so each handler casts it itself.
    /// </summary>
    public delegate void command_x(object @params);

    /// <summary>
    /// Tracks drawables whose updaters are running (actings) and the subset a script is waiting on
    /// (waitset). waiting is true only between a WaitForImp that found a running Updater and the
    /// UnlockWait that empties waitset.
    /// </summary>
    [Serializable]
    public class ActingCollection
    {
        protected Collection<IDrawable> actings;
        protected CalteviaSystem system;
        protected bool waiting;
        protected Collection<IDrawable> waitset;

        public ActingCollection(CalteviaSystem system)
        {
            this.actings = new Collection<IDrawable>();
            this.waitset = new Collection<IDrawable>();
            this.system = system;
        }

        public void Add(IDrawable act)
        {
            // Add, Remove and Clear lock this object, so Clear cannot swap the list in midway.
            lock (this)
            {
                // A drawable that is already present is logged and skipped, so adding it twice
                // still needs only one Remove.
                if (!this.actings.Contains(act))
                {
                    this.actings.Add(act);
                    CalteviaTrace.Verbose(new StringBuilder("Acting.Add(").Append(act).Append("(").Append(act.GetHashCode()).Append(")), count: ").Append(this.actings.Count).ToString());
                }
                else
                {
                    CalteviaTrace.Verbose(new StringBuilder("Acting.Add(").Append(act).Append("(").Append(act.GetHashCode()).Append(")): skiped, count: ").Append(this.actings.Count).ToString());
                }
            }
        }

        public void Clear()
        {
            // The old list is captured under the lock, and its updaters are cancelled after the
            // lock is released. A Remove on any of them then finds nothing in the new list and
            // only logs a skip.
            Collection<IDrawable> oldactings;
            lock (this)
            {
                oldactings = this.actings;
                this.actings = new Collection<IDrawable>();
                this.waitset = new Collection<IDrawable>();
            }
            // waitset is already the new empty collection, so UnlockWait(null) removes nothing. If
            // a WaitForImp had set waiting, it clears the flag and pulses the stage.
            this.UnlockWait(null);
            // This reads the freshly swapped list, so the logged count is normally 0.
            CalteviaTrace.Verbose(new StringBuilder("Acting.Clear!, count: ").Append(this.actings.Count).ToString());
            foreach (IDrawable act in oldactings)
            {
                act.cancel_updater();
            }
        }

        public bool Empty
        {
            get
            {
                // Read without the lock, so a concurrent Add, Remove or Clear can change the
                // answer right after it is returned.
                return this.actings.Count == 0;
            }
        }

        public void Remove(IDrawable act)
        {
            lock (this)
            {
                if (this.actings.Contains(act))
                {
                    // Remove unlocks only drawables that were found in actings. UnlockWait runs
                    // here while this object is still locked.
                    this.actings.Remove(act);
                    this.UnlockWait(act);
                    CalteviaTrace.Verbose(new StringBuilder("Acting.Remove(").Append(act).Append("(").Append(act.GetHashCode()).Append(")), count: ").Append(this.actings.Count).ToString());
                }
                else
                {
                    CalteviaTrace.Verbose(new StringBuilder("Acting.Remove(").Append(act).Append("(").Append(act.GetHashCode()).Append(")): skiped, count: ").Append(this.actings.Count).ToString());
                }
            }
        }

        /// <summary>
        /// Logs any failure from WaitForImp, including the exception for an unknown name, and
        /// rethrows it with its stack trace intact.
        /// </summary>
        public void WaitFor(string name)
        {
            try
            {
                this.WaitForImp(name);
            }
            catch (Exception e)
            {
                CalteviaTrace.Error(new StringBuilder("an expected error: ").Append(e.ToString()).ToString());
                throw;
            }
        }

        /// <summary>
        /// Resolves name to a drawable. If that drawable's Updater is set, it records the drawable
        /// in waitset and calls system.stage_wait; the stage_pulse from UnlockWait, once waitset is
        /// empty, is what that wait pairs with.
        /// </summary>
        public void WaitForImp(string name)
        {
            CalteviaTrace.Info("System.WaitFor; " + name);
            // Called before the lookup, so both the lookup and the Updater check see state from
            // after the next update.
            this.system.WaitForNextUpdate();
            CalteviaTrace.Verbose("  after WaitForNextUpdate");
            LazyDrawable d = null;
            // movie and trans are reserved names that select the movie container or the current
            // transition image under PresentSync. When no movie path is set or no transition
            // exists, the method logs and returns without waiting, unlike an unknown layer name,
            // which throws below.
            if (name == "movie")
            {
                object syncobj = this.system.PresentSync;
                lock (syncobj)
                {
                    if (string.IsNullOrEmpty(Dalverex.Config.Volatile.MoviePath))
                    {
                        CalteviaTrace.Error("動画は再生されていない？");
                        return;
                    }
                    d = this.system.ImageFrame.MovieContainer;
                }
            }
            else if (name == "trans")
            {
                object syncobj = this.system.PresentSync;
                lock (syncobj)
                {
                    if (this.system.ImageFrame.transition == null)
                    {
                        CalteviaTrace.Error("トランジションが準備されていないか処理完了後である");
                        return;
                    }
                    d = this.system.ImageFrame.transition.image;
                }
            }
            else
            {
                CalteviaTrace.Verbose("  before ImageFrame.GetImage");
                d = this.system.ImageFrame.GetImage(name);
                CalteviaTrace.Verbose("  after ImageFrame.GetImage");
            }
            if (d == null)
            {
                CalteviaTrace.Error(new StringBuilder("not found any image such name [").Append(name).Append("]").ToString());
                throw new Exception(new StringBuilder("not found any image such name [").Append(name).Append("]").ToString());
            }
            CalteviaTrace.Verbose("  before waitset.Add");
            // Only a drawable with an Updater is waited on; otherwise the method returns at once.
            if (d.Updater != null)
            {
                // waiting is set before the drawable joins waitset and before stage_wait, so an
                // UnlockWait that arrives in between still sees waiting and pulses.
                this.waiting = true;
                this.waitset.Add((IDrawable)d);
                CalteviaTrace.Info(new StringBuilder("描画が完了するまで待機(").Append(d.GetHashCode()).Append(")").ToString());
                this.system.stage_wait();
                CalteviaTrace.Info("待機から復帰する");
                // Remove(d) takes d out of waitset before pulsing, so d still being there means
                // the wait ended some other way, and Clear then cancels every acting's updater. If
                // Clear already ran during the wait, waitset is a new collection without d, and
                // nothing more happens.
                if (RuntimeServices.op_Member(d, (IList)this.waitset))
                {
                    CalteviaTrace.Info("クリックでWaitがキャンセルされたため、全ての遷移処理を途中終了させる");
                    this.Clear();
                }
            }
            else
            {
                CalteviaTrace.Info("imageがUpdate中ではないのでそのまま通過");
            }
            CalteviaTrace.Verbose("  end");
        }

        public void UnlockWait(IDrawable image)
        {
            string str = string.Empty;
            CalteviaTrace.Info("UnlockWait! " + str);
            // image may be null or absent from waitset; only a member is removed.
            if (RuntimeServices.op_Member(image, (IList)this.waitset))
            {
                this.waitset.Remove(image);
            }
            // Pulses only when waiting is set and the set is now empty. With two drawables in
            // waitset, the first Remove leaves one entry and does not pulse.
            if (this.waiting && (((ICollection)this.waitset).Count == 0))
            {
                CalteviaTrace.Info("waitsetが空になったので演出を再開する");
                this.waiting = false;
                this.system.stage_pulse();
            }
        }
    }

    /// <summary>
    /// Parameters for placing an image on a layer. Any field a caller leaves unset keeps the
    /// constructor default: page fore, visible, size and opacity 1, position {0,0}, storage bg,
    /// mode copy. src and layer stay null.
    /// </summary>
    [Serializable]
    public class SetLayerParams
    {
        public string src;
        public object layer;
        public string page;
        public bool visible;
        public double size;
        public object position;
        public double opacity;
        public string storage;
        public string mode;

        public SetLayerParams()
        {
            this.page = "fore";
            this.visible = true;
            this.size = 1F;
            this.position = new int[2];
            this.opacity = 1F;
            this.storage = "bg";
            this.mode = "copy";
        }
    }

    /// <summary>
    /// Adds motion and transition settings to SetLayerParams. The base constructor runs first, so
    /// the layer defaults still hold. rule starts as default with an empty options Hash, while
    /// timing, wait, modeless and updater stay null, 0 or false.
    /// </summary>
    [Serializable]
    public class SlideLayerParams : SetLayerParams
    {
        public object timing;
        public double wait;
        public string rule;
        public bool modeless;
        public Hash options;
        public object updater;

        public SlideLayerParams()
        {
            this.rule = "default";
            this.options = new Hash();
        }
    }

    /// <summary>
    /// timing defaults to 1 and mode to copy; src stays null until it is set.
    /// </summary>
    [Serializable]
    public class TransitionParams
    {
        public string src;
        public double timing;
        public string mode;

        public TransitionParams()
        {
            this.timing = 1F;
            this.mode = "copy";
        }
    }

    /// <summary>
    /// Defaults: layer and page bg, colour black.
    /// </summary>
    [Serializable]
    public class ClearLayerParams
    {
        public string layer;
        public string page;
        public Color color;

        public ClearLayerParams()
        {
            this.layer = "bg";
            this.page = "bg";
            this.color = Color.Black;
        }
    }

    /// <summary>
    /// Holds the name-to-handler table and the subsystem references the handlers use. Lasting state
    /// lives in those subsystems, not here.
    /// </summary>
    [Serializable]
    public class IsnCommands
    {
        protected ScenarioManager scenarioManager;
        protected MessageFrame messageFrame;
        protected LayerSet imageFrame;
        protected CalteviaSystem system;
        protected Selective selective;
        protected VoiceSound voice;
        protected BgmSound bgm;
        protected SeSound se;
        protected Hash mapping;

        public IsnCommands(CalteviaSystem system)
        {
            // Each delegate binds to this instance, and handlers read the subsystem fields only
            // when they are invoked. Filling mapping before those fields are assigned therefore
            // causes no problem. The keys are exactly the names Invoke accepts, so adding a
            // command needs a method and a line here.
            this.mapping = new Hash();
            mapping["command_messageformat"] = new command_x(command_messageformat);
            mapping["command_message"] = new command_x(command_message);
            mapping["command_message_state"] = new command_x(command_message_state);
            mapping["command_message_begin"] = new command_x(command_message_begin);
            mapping["command_message_end"] = new command_x(command_message_end);
            mapping["command_charname"] = new command_x(command_charname);
            mapping["command_staffroll_begin"] = new command_x(command_staffroll_begin);
            mapping["command_staffroll_end"] = new command_x(command_staffroll_end);
            mapping["command_skip_allow"] = new command_x(command_skip_allow);
            mapping["command_link"] = new command_x(command_link);
            mapping["command_link_message"] = new command_x(command_link_message);
            mapping["command_select_begin"] = new command_x(command_select_begin);
            mapping["command_select_end"] = new command_x(command_select_end);
            mapping["command_voice"] = new command_x(command_voice);
            mapping["command_se"] = new command_x(command_se);
            mapping["command_se_stop"] = new command_x(command_se_stop);
            mapping["command_bgm_start"] = new command_x(command_bgm_start);
            mapping["command_bgm_stop"] = new command_x(command_bgm_stop);
            mapping["command_bg"] = new command_x(command_bg);
            mapping["prepare_bg"] = new command_x(prepare_bg);
            mapping["command_ev"] = new command_x(command_ev);
            mapping["prepare_ev"] = new command_x(prepare_ev);
            mapping["command_evh"] = new command_x(command_evh);
            mapping["prepare_evh"] = new command_x(prepare_evh);
            mapping["command_stand"] = new command_x(command_stand);
            mapping["prepare_stand"] = new command_x(prepare_stand);
            mapping["command_bg_slide"] = new command_x(command_bg_slide);
            mapping["command_stand_slide"] = new command_x(command_stand_slide);
            mapping["command_bg_change"] = new command_x(command_bg_change);
            mapping["prepare_bg_change"] = new command_x(prepare_bg_change);
            mapping["command_ev_change"] = new command_x(command_ev_change);
            mapping["prepare_ev_change"] = new command_x(prepare_ev_change);
            mapping["command_evh_change"] = new command_x(command_evh_change);
            mapping["prepare_evh_change"] = new command_x(prepare_evh_change);
            mapping["command_stand_change"] = new command_x(command_stand_change);
            mapping["prepare_stand_change"] = new command_x(prepare_stand_change);
            mapping["command_layer_clear"] = new command_x(command_layer_clear);
            mapping["command_clear_reset"] = new command_x(command_clear_reset);
            mapping["command_all_clear"] = new command_x(command_all_clear);
            mapping["command_fps_frame"] = new command_x(command_fps_frame);
            mapping["command_trans"] = new command_x(command_trans);
            mapping["prepare_trans"] = new command_x(prepare_trans);
            mapping["command_transF"] = new command_x(command_transF);
            mapping["prepare_transF"] = new command_x(prepare_transF);
            mapping["command_movie"] = new command_x(command_movie);
            mapping["command_wait"] = new command_x(command_wait);
            mapping["command_next_scene"] = new command_x(command_next_scene);
            mapping["command_scene_replay_exit"] = new command_x(command_scene_replay_exit);
            mapping["command_map_mode"] = new command_x(command_map_mode);
            mapping["command_item_mode"] = new command_x(command_item_mode);
            mapping["command_title_back"] = new command_x(command_title_back);
            mapping["command_title_begin"] = new command_x(command_title_begin);
            mapping["command_local_set"] = new command_x(command_local_set);
            mapping["command_shared_set"] = new command_x(command_shared_set);
            mapping["command_next_day"] = new command_x(command_next_day);
            mapping["command_next_chapter"] = new command_x(command_next_chapter);

            // References are copied once. If CalteviaSystem later replaces one of these
            // subsystems, the handlers keep using the old one.
            this.system = system;
            this.scenarioManager = system.ScenarioManager;
            this.messageFrame = system.MessageFrame;
            this.imageFrame = system.ImageFrame;
            this.voice = system.Voice;
            this.bgm = system.Bgm;
            this.se = system.Se;
            this.selective = system.Selective;
        }
        public void Invoke(string command_name, object @params)
        {
            // Hash returns null for an unknown name, so mapped is null and the call throws
            // NullReferenceException. Exceptions from handlers, such as ExitFromScriptException
            // from command_next_scene, pass straight to the caller.
            command_x mapped = this.mapping[command_name] as command_x;
            mapped(@params);
        }

        public void command_messageformat(object @params)
        {
            // format has no default; a missing key passes null to SetFormat.
            Hash paramhash = @params as Hash;
            string format = (string)paramhash["format"];
            this.messageFrame.SetFormat(format);
        }
        public void command_message(object @params)
        {
            Hash paramhash = @params as Hash;
            string speaker = string.Empty;
            // op_Member tests only whether the key is present. A speaker key holding a non-string
            // yields null through as, while a missing key keeps the empty default.
            if (RuntimeServices.op_Member("speaker", (IDictionary)paramhash))
            {
                speaker = paramhash["speaker"] as string;
            }
            string mode = "normal";
            if (RuntimeServices.op_Member("mode", (IDictionary)paramhash))
            {
                mode = (string)paramhash["mode"];
            }
            // text has no default: a missing key passes null, and a non-string value throws
            // InvalidCastException.
            this.messageFrame.SetText((string)paramhash["text"], speaker, mode);
        }
        public void command_message_state(object @params)
        {
            Hash paramhash = @params as Hash;
            // visible defaults to true, so an empty Hash shows the frame.
            bool visible = true;
            if (RuntimeServices.op_Member("visible", (IDictionary)paramhash))
            {
                visible = RuntimeServices.UnboxBoolean(paramhash["visible"]);
            }
            this.messageFrame.SetMessageFrameState(visible);
        }
        public void command_message_begin(object @params)
        {
            this.voice.OnMessageBegin();
            this.messageFrame.MessageBegin();
        }
        public void command_message_end(object @params)
        {
            this.messageFrame.MessageEnd();
        }

        /// <summary>
        /// Ignored; Invoke on this name succeeds and does nothing.
        /// </summary>
        public void command_charname(object @params) { return; }
        public void command_staffroll_begin(object @params)
        {
            Hash paramhash = @params as Hash;
            double x = 0.0;
            if (RuntimeServices.op_Member("x", (IDictionary)paramhash))
            {
                x = RuntimeServices.UnboxDouble(paramhash["x"]);
            }
            double y = 0.0;
            if (RuntimeServices.op_Member("y", (IDictionary)paramhash))
            {
                y = RuntimeServices.UnboxDouble(paramhash["y"]);
            }
            // Defaults are x 0, y 0 and speed 16, so {speed: 8} changes only Speed. All three
            // values are written before EnterMode is called.
            double speed = 16F;
            if (RuntimeServices.op_Member("speed", (IDictionary)paramhash))
            {
                speed = RuntimeServices.UnboxDouble(paramhash["speed"]);
            }
            this.system.StaffRollFrame.x = x;
            this.system.StaffRollFrame.y = y;
            this.system.StaffRollFrame.Speed = speed;
            this.system.StaffRollFrame.EnterMode();
            return;
        }

        public void command_staffroll_end(object @params)
        {
            this.system.StaffRollFrame.ExitMode(false);
            return;
        }

        public void command_skip_allow(object @params)
        {
            this.system.SkipManager.AllowSkipping();
            return;
        }

        public void command_link(object @params)
        {
            Hash paramhash = (Hash)@params;
            // target is taken with as, so a non-string becomes null rather than raising an error;
            // command_link_message treats text the same way.
            string target = paramhash["target"] as string;
            this.selective.SetLink(target);
            return;
        }
        public void command_link_message(object @params)
        {
            Hash paramhash = (Hash)@params;
            string text = paramhash["text"] as string;
            this.selective.SetText(text);
            return;
        }
        public void command_select_begin(object @params)
        {
            this.selective.Begin();
            return;
        }
        public void command_select_end(object @params)
        {
            this.selective.End();
            return;
        }

        public void command_voice(object @params)
        {
            Hash paramhash = @params as Hash;
            object src = paramhash["src"];
            // src must be a string. The voice goes to the message frame rather than to the
            // VoiceSound field.
            this.messageFrame.SetVoice((string)src);
            return;
        }
        public void command_se(object @params)
        {
            Hash paramhash = @params as Hash;
            object src = paramhash["src"];
            // Defaults are index 0, no looping and no fade-in, so {src: x, looping: true} loops on
            // index 0 without a fade.
            int index = 0;
            if (RuntimeServices.op_Member("index", (IDictionary)paramhash))
            {
                index = RuntimeServices.UnboxInt32(paramhash["index"]);
            }
            bool looping = false;
            if (RuntimeServices.op_Member("looping", (IDictionary)paramhash))
            {
                looping = RuntimeServices.UnboxBoolean(paramhash["looping"]);
            }
            double fadein = 0.0;
            if (RuntimeServices.op_Member("fadein", (IDictionary)paramhash))
            {
                fadein = RuntimeServices.UnboxDouble(paramhash["fadein"]);
            }
            this.se.Start((string)src, index, looping, fadein);
            return;
        }
        public void command_se_stop(object @params)
        {
            Hash paramhash = @params as Hash;
            int index = 0;
            if (RuntimeServices.op_Member("index", (IDictionary)paramhash))
            {
                index = RuntimeServices.UnboxInt32(paramhash["index"]);
            }
            double fadeout = 0.0;
            if (RuntimeServices.op_Member("fadeout", (IDictionary)paramhash))
            {
                fadeout = RuntimeServices.UnboxDouble(paramhash["fadeout"]);
            }
            // Stop takes fadeout before index, the reverse of the index-then-fade order in Start.
            this.se.Stop(fadeout, index);
            return;
        }
        public void command_bgm_start(object @params)
        {
            Hash paramhash = @params as Hash;
            object src = paramhash["src"];
            // fadein defaults to 0, and src must be a string.
            double fadein = 0.0;
            if (RuntimeServices.op_Member("fadein", (IDictionary)paramhash))
            {
                fadein = RuntimeServices.UnboxDouble(paramhash["fadein"]);
            }
            this.bgm.Start((string)src, fadein);
            return;
        }
        public void command_bgm_stop(object @params)
        {
            Hash paramhash = @params as Hash;
            double fadeout = 0.0;
            if (RuntimeServices.op_Member("fadeout", (IDictionary)paramhash))
            {
                fadeout = RuntimeServices.UnboxDouble(paramhash["fadeout"]);
            }
            this.bgm.Stop(fadeout);
            return;
        }

        public void command_bg(object @params)
        {
            // The argument is ignored. Layer settings reach LayerSet only through the
            // SetBG_prepare call in prepare_bg.
            this.imageFrame.SetBG();
            return;
        }
        public void prepare_bg(object @params)
        {
            // as yields null for any other parameter type, and SetBG_prepare then receives null.
            this.imageFrame.SetBG_prepare(@params as SetLayerParams);
            return;
        }

        public void command_ev(object @params)
        {
            // ev makes the same SetBG call as bg; what differs is the prepare call, SetEv_prepare.
            this.imageFrame.SetBG();
            return;
        }
        public void prepare_ev(object @params)
        {
            this.imageFrame.SetEv_prepare(@params as SetLayerParams);
            return;
        }

        public void command_evh(object @params)
        {
            // Same SetBG call again; the evh settings go through SetEvh_prepare.
            this.imageFrame.SetBG();
            return;
        }
        public void prepare_evh(object @params)
        {
            this.imageFrame.SetEvh_prepare(@params as SetLayerParams);
            return;
        }

        public void command_stand(object @params)
        {
            this.imageFrame.SetStand();
            return;
        }
        public void prepare_stand(object @params)
        {
            // Stand preparation takes SlideLayerParams, so a plain SetLayerParams arrives as null.
            this.imageFrame.SetStand_prepare(@params as SlideLayerParams);
            return;
        }

        public void command_bg_slide(object @params)
        {
            // Both slide commands make the same SlideImage call; anything that tells them apart is
            // in the params object.
            this.imageFrame.SlideImage(@params as SlideLayerParams);
            return;
        }
        public void command_stand_slide(object @params)
        {
            this.imageFrame.SlideImage(@params as SlideLayerParams);
            return;
        }

        public void command_bg_change(object @params)
        {
            // Every *_change command starts the same BeginTransF. The matching prepare_*_change
            // call picks the layer kind: ChangeBG, ChangeEv, ChangeEvh or ChangeStand.
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_bg_change(object @params)
        {
            this.imageFrame.ChangeBG(@params as SlideLayerParams);
            return;
        }

        public void command_ev_change(object @params)
        {
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_ev_change(object @params)
        {
            this.imageFrame.ChangeEv(@params as SlideLayerParams);
            return;
        }

        public void command_evh_change(object @params)
        {
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_evh_change(object @params)
        {
            this.imageFrame.ChangeEvh(@params as SlideLayerParams);
            return;
        }

        public void command_stand_change(object @params)
        {
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_stand_change(object @params)
        {
            this.imageFrame.ChangeStand(@params as SlideLayerParams);
            return;
        }

        public void command_layer_clear(object @params)
        {
            Hash paramhash = @params as Hash;
            string layer = "bg";
            // Defaults are layer bg and page fore. A key that is present must hold a string, or
            // the cast throws.
            if (RuntimeServices.op_Member("layer", (IDictionary)paramhash))
            {
                layer = (string)paramhash["layer"];
            }
            string page = "fore";
            if (RuntimeServices.op_Member("page", (IDictionary)paramhash))
            {
                page = (string)paramhash["page"];
            }
            this.imageFrame.ClearLayer(layer, page);
            return;
        }

        public void command_clear_reset(object @params)
        {
            // Ignored, like command_fps_frame and command_map_mode.
            return;
        }
        public void command_all_clear(object @params)
        {
            // Clears the whole LayerSet, not a single layer and page as command_layer_clear does.
            this.imageFrame.Clear();
            return;
        }

        public void command_fps_frame(object @params)
        {
            return;
        }
        public void command_trans(object @params)
        {
            // trans and transF, and their prepare handlers, make identical calls.
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_trans(object @params)
        {
            this.imageFrame.BeginTransF_prepare(@params as TransitionParams);
            return;
        }

        public void command_transF(object @params)
        {
            this.imageFrame.BeginTransF();
            return;
        }
        public void prepare_transF(object @params)
        {
            this.imageFrame.BeginTransF_prepare(@params as TransitionParams);
            return;
        }

        public void command_movie(object @params)
        {
            Hash paramhash = @params as Hash;
            // src defaults to the empty string, so PlayMovie never receives null when no src is
            // given.
            string src = string.Empty;
            if (RuntimeServices.op_Member("src", (IDictionary)paramhash))
            {
                src = (string)paramhash["src"];
            }
            this.imageFrame.PlayMovie(src);
            return;
        }
        public void command_wait(object @params)
        {
            Hash paramhash = @params as Hash;
            string name = paramhash["name"] as string;
            // This handler returns only after system.Actings.WaitFor returns or throws. The
            // reserved names movie and trans are resolved there.
            this.system.Actings.WaitFor(name);
            return;
        }

        public void command_map_mode(object @params)
        {
            return;
        }
        public void command_item_mode(object @params)
        {
            CalteviaTrace.Verbose("item mode!");
            return;
        }

        public void command_title_back(object @params)
        {
            this.system.TitleFrame.EndingStage();
            return;
        }
        public void command_title_begin(object @params)
        {
            this.system.TitleFrame.TitleBegin();
            return;
        }

        public void command_next_scene(object @params)
        {
            // Uses a (Hash) cast rather than as, so a non-Hash argument throws
            // InvalidCastException here.
            Hash paramhash = (Hash)@params;
            string target = string.Empty;
            if (RuntimeServices.op_Member("target", (IDictionary)paramhash))
            {
                target = paramhash["target"] as string;
            }
            string cond = string.Empty;
            // cond is optional. When it is given and CheckCondition is false, the handler returns
            // normally and the script stays in the current scene; for example, {target: s2, cond:
            // c} with c false changes nothing.
            if (RuntimeServices.op_Member("cond", (IDictionary)paramhash))
            {
                cond = paramhash["cond"] as string;
                bool checkresult = this.scenarioManager.CheckCondition(cond);
                if (!checkresult)
                {
                    return;
                }
            }
            // Once NextScene has been called, the handler never returns normally.
            // ExitFromScriptException propagates through Invoke to whatever runs the script.
            this.scenarioManager.NextScene(target, false);
            throw new ExitFromScriptException();
        }
        public void command_scene_replay_exit(object @params)
        {
            this.scenarioManager.ExitSceneReplay();
            return;
        }

        public void command_local_set(object @params)
        {
            Hash paramhash = (Hash)@params;
            string name = paramhash["name"] as string;
            // value may be any object, including null when the key is missing.
            object value = paramhash["value"];
            this.scenarioManager.SetLocalVariable(name, value);
        }
        public void command_shared_set(object @params)
        {
            Hash paramhash = (Hash)@params;
            string name = paramhash["name"] as string;
            object value = paramhash["value"];
            this.scenarioManager.SetSharedVariable(name, value);
        }

        public void command_next_day(object @params)
        {
            this.scenarioManager.NextDay();
            return;
        }
        public void command_next_chapter(object @params)
        {
            this.scenarioManager.NextChapter();
            return;
        }
    }
}

namespace dalverex
{
    using System;

    /// <summary>
    /// One flag per mouse button; reset clears all three.
    /// </summary>
    [Serializable]
    public class ClickHistory
    {
        public bool MButton;
        public bool LButton;
        public bool RButton;

        public void reset()
        {
            this.MButton = false;
            this.LButton = false;
            this.RButton = false;
        }
    }
}
