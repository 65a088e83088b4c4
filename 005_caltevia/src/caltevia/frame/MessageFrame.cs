/*
 * Shows scenario message text, types it out through a coroutine, and turns mouse, keyboard and
 * volatile config flags into page advance, auto-play, skip, log and save/load actions. MessageEnd
 * records history and calls AnimateText, which builds a coroutine from the manager and adds this
 * frame to system.Actings. update steps that coroutine every frame under DrawSync and removes the
 * frame from Actings once it ends. Advance input while Actings is non-empty clears it, finishing
 * the typing; once Actings is empty, the same input calls stage_pulse instead. Config.Volatile
 * flags act as a shared command channel: handlers react when a flag turns Use and reset it to
 * Unuse.
 */
using System;
using System.IO;
using SlimDX;
using System.Collections.Generic;
using Boo.Lang;
using Dalverex;
using Dalverex.Drawing;
using Dalverex.Input;
using Dalverex.Scripting;
using dalverex;
using System.Threading;
using caltevia;
using Key = SlimDX.DirectInput.Key;

namespace caltevia.frame {
	[Serializable]
	public class MessageFrame : BaseFrame {
		/// <summary>
		/// Local copy of auto-play mode; UpdateState reconciles it with Config.Volatile.AutoPlay
		/// each frame, so menus change mode only through the flag.
		/// </summary>
		protected bool                               autoPlay;
		/// <summary>
		/// Game time at which the auto-play wait for the current page began; 0 means not yet
		/// stamped.
		/// </summary>
		protected double                             LastPageTime;
		/// <summary>
		/// Running typing coroutine, or null when none is active.
		/// </summary>
		protected Coroutine                          Updater;
		/// <summary>
		/// While true, right-click or Space toggles visibility; SetMessageFrameState sets it
		/// together with Visible.
		/// </summary>
		protected bool                               onshowframe_withrightclick;
		protected MessageManager                     manager;

		public MessageFrame(CalteviaSystem system):base(system){
			onshowframe_withrightclick = true;
			this.ResetOpacityStatic(Config.Current.MessageFrameOpacity / 5);
			this.manager = new MessageManager(system, app.config.MessageFrame);


			// Each flag is reset to Unuse before the action runs, so one request acts once and the
			// flag can be raised again; if the reset raises the event again, the state check makes
			// that call do nothing.
			Config.Volatile.QuickSaveChanged += delegate(object s, EventArgs e){
				ConfigState state = (ConfigState)s;
				if(state == ConfigState.Use) {
					Config.Volatile.QuickSave = ConfigState.Unuse;
					OnQuickSave();
				}
			};

			Config.Volatile.QuickLoadChanged += delegate(object s, EventArgs e){
				ConfigState state = (ConfigState)s;
				if(state == ConfigState.Use) {
					Config.Volatile.QuickLoad = ConfigState.Unuse;
					OnQuickLoad();
				}
			};

			Config.Volatile.SaveChanged += delegate(object s, EventArgs e){
				ConfigState state = (ConfigState)s;
				if(state == ConfigState.Use) {
					Config.Volatile.Save = ConfigState.Unuse;
					OnSave();
				}
			};

			Config.Volatile.LoadChanged += delegate(object s, EventArgs e){
				ConfigState state = (ConfigState)s;
				if(state == ConfigState.Use) {
					Config.Volatile.Load = ConfigState.Unuse;
					OnLoad();
				}
			};


			// Stays hidden until EnterMode shows it.
			this.Visible = false;
		}


		public override void update() {
			// When next() returns false the typing is done; leaving Actings lets the next advance
			// input pulse the stage rather than clear.
			if(Updater != null) lock(system.DrawSync) {
					if(!Updater.next()) {
						system.Actings.Remove(this);
						Updater = null;
					}
				}


			// Stamps the start of the per-page wait once; it is reset to 0 when the page advances
			// or auto-play toggles.
			if(autoPlay && LastPageTime == 0) LastPageTime = Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime;


			// Returns at once so the same press that toggles visibility does not also advance the
			// page.
			if(onshowframe_withrightclick && (Mouse.Pressed[1] || Keyboard.Pressed[(int)Key.Space])) {
				this.Visible = !this.Visible;
				return;
			}


			// A hidden frame ignores advance input, so showing it again never skips a page.
			if(!this.Visible) return;

			base.update();
			manager.update();



			bool pressed = this.UpdateState();



			// No advance when the click flag is already set or a choice is being shown.
			if(ClickableSheet.MouseClicked.LButton || system.Selective.OnSelection) return;

			// Control uses Current rather than Pressed, so holding it advances on every frame;
			// wheel-down advance depends on config.
			if((Config.Current.GoAheadWithWheelDown && Mouse.Z < 0) || Mouse.Pressed[0] || Keyboard.Current[(int)Key.LeftControl] || Keyboard.Current[(int)Key.RightControl] || Keyboard.Pressed[(int)Key.Return] || Keyboard.Pressed[100])
				pressed = true;


			// CheckNextPageOnAutoPlay comes first in the || chain, so it always runs and its side
			// effects (clearing Actings, resetting LastPageTime) happen even when pressed is
			// already true.
			if((this.CheckNextPageOnAutoPlay() || system.SkipManager.Skipping() || pressed) ) {
				// Two-step rule: a click during typing only completes the page; the next click
				// calls stage_pulse. E.g. two clicks on a long line show it whole, then move on.
				if(!system.Actings.Empty) system.Actings.Clear();
				else {
					system.stage_pulse();
					CalteviaTrace.Verbose("message click!");
					// Sets the shared click flag that the early return above tests.
					ClickableSheet.MouseClicked.LButton = true;
				}
			}
		}

		public override void draw() {
			if(!this.Visible) return;
			base.draw();
			manager.draw();
		}

		// Actings.Clear cancels the typing: the coroutine is stepped once more as canceled, so it
		// shows the whole page and ends.
		public override void cancel_updater() {
			// Canceled is set first so the extra step sees it.
			if(Updater == null) return;
			Updater.Canceled = true;
			// Updater is checked again under the lock because update also nulls it while holding
			// DrawSync.
			lock(system.DrawSync) {
				if(Updater != null && !Updater.next()) Updater = null;
			}
		}

		public override void updateconfig() {
			manager.updateconfig();
			// Reapplies opacity only when it differs from the previous config.
			if(Config.Current.MessageFrameOpacity != Config.Prev.MessageFrameOpacity) this.ResetOpacityStatic(Config.Current.MessageFrameOpacity / 5);
		}

		public override void InitEventHandlers() {
			// Maps button names to handlers; Skip is a Func<bool> that reports whether skipping
			// began.
			this.EventHandlers = new Hash {
				{"Save",    new Action(OnSave)},
				{"Load",    new Action(OnLoad)},
				{"Option",  new Action(OnShowMenu)},
				{"Q-save",  new Action(OnQuickSave)},
				{"Q-load",  new Action(OnQuickLoad)},
				{"Auto",    new Action(OnPlayAuto)},
				{"Log",     new Action(OnShowLog)},
				{"Skip",    new Func<bool>(OnSkipMessage)},
				{"Voice",   new Action(OnPlayVoice)},
			};
		}


		public override SheetParams GetMyConfig() {
			return app.config.MessageFrame;
		}

		public override Storage GetFrameTexturePath() {
			return system.baggage.GetPathFromStorage(app.config.MessageFramePath, "sys");
		}

		public override void ClearTexture() {
			// Textures are cleared and loaded only by count, so repeated calls neither fail on
			// empty nor add duplicates.
			if(this.RenderSet.Textures.Count > 0) this.RenderSet.ClearTexture();
		}

		public override void ResetTexture() {
			if(this.RenderSet.Textures.Count == 0) {
				TextureEx texture = system.baggage.TextureFromFile(GetFrameTexturePath().path);
				this.RenderSet.AddTexture(texture);
			}
		}


		/// <summary>
		/// Advances only when the voice has stopped and the wait has passed; the config value is
		/// scaled by 0.001 before comparing with TotalGameTime. E.g. 1500 with a stamp of 10.0
		/// advances after 11.5.
		/// </summary>
		public bool CheckNextPageOnAutoPlay() {
			if(autoPlay && LastPageTime != 0) {
				if(!system.Voice.Playing() && LastPageTime + Config.Current.AutoPlayWaitForPage*0.001 < Dalverex.Game.Core.TimeManager.GameTime.TotalGameTime) {
					system.Actings.Clear();
					LastPageTime = 0;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes object so only boxed true or false act; other values are ignored. Turning it on
		/// also advances right away, using the same clear-or-pulse rule as update.
		/// </summary>
		public void ChangeAutoPlay(object newstate) {
			if(object.Equals(newstate, true)) {
				autoPlay = true;
				Config.Volatile.AutoPlay = ConfigState.Use;
				LastPageTime = 0;
				if(!system.Actings.Empty) system.Actings.Clear();
				else {
					system.stage_pulse();
					ClickableSheet.MouseClicked.LButton = true;
				}
			} else if(object.Equals(newstate, false)) {
				autoPlay = false;
				Config.Volatile.AutoPlay = ConfigState.Unuse;
				LastPageTime = 0;
			}
		}

		/// <summary>
		/// Returns whether the page should advance. Starting auto-play returns true at once;
		/// cancelling it returns system.UpdateState's result without the skip or log checks.
		/// </summary>
		public bool UpdateState() {
			bool retval = system.UpdateState();

			if(autoPlay) { // off page without config auto state
				if(Mouse.Pressed[0] || Mouse.Pressed[1] || Config.Volatile.AutoPlay != ConfigState.Use) {
					CalteviaTrace.Verbose("クリックまたはメニュー変更によるオートプレイモードのキャンセル");
					ChangeAutoPlay(false);
					return retval;
				}
			} else if(!autoPlay && Config.Volatile.AutoPlay == ConfigState.Use) {
				CalteviaTrace.Verbose("メニュー変更によるオートプレイモードの開始");
				ChangeAutoPlay(true);
				retval = true;
				return retval;
			}


			// Held keyboard indices 75 or 116, or the Skipping flag, force advance every frame.
			if(Keyboard.Current[75] || Keyboard.Current[116] || Config.Volatile.Skipping == ConfigState.Use) retval = true;


			// Skipping stops on a left click or when the flag is turned off, unless the click flag
			// is already set.
			if(system.SkipManager.Skipping() && !ClickableSheet.MouseClicked.LButton) { // off skipping without config skipping state
				if(Mouse.Pressed[0] || Config.Volatile.Skipping != ConfigState.Use) {
					if(Mouse.Pressed[0]) CalteviaTrace.Verbose("クリックによるスキップモードのキャンセル");
					system.SkipManager.DisableSkipping();
				}
			}


			// With the history frame already in state 1 or above, the log is not opened again.
			if((int)system.HistoryFrame.State >= 1) return retval;
			// The log opens on the ViewLog flag, on wheel-up when enabled, on PageUp or Backspace,
			// or on Up arrow while no choice is visible.
			if(Config.Volatile.ViewLog != ConfigState.Use)
				if(!Config.Current.HistoryShowWithWheelUp || Mouse.Z <= 0)
					if((!Keyboard.Pressed[(int)Key.PageUp] && !Keyboard.Pressed[(int)Key.Backspace] && (system.Selective.Visible || !Keyboard.Pressed[(int)Key.UpArrow]))) return retval;

			this.OnShowLog();

			return retval;
		}

		public void ClearText() {
			manager.clear();
		}

		public void AnimateText() {
			AnimateText(false);
		}

		/// <summary>
		/// Auto-play types with AutoPlayWaitForLetter and steps once at once, registering only if
		/// more remains; instant or skip shows the page without a coroutine; otherwise TextWait is
		/// used and the first step happens in update.
		/// </summary>
		public void AnimateText(bool instant) {
			if(autoPlay) {
				lock(system.PresentSync) {
					Updater = manager.build_telop3(Config.Current.AutoPlayWaitForLetter);
					if(!Updater.next()) Updater = null;
					else system.Actings.Add(this);
				}
				return;
			}

			if(instant || system.SkipManager.Skipping()) {
				manager.show_instant();
				return;
			}

			lock(system.PresentSync) {
				Updater = manager.build_telop3(Config.Current.TextWait);
				system.Actings.Add(this);
			}
		}

		/// <summary>
		/// Clears the frame stack before pushing this frame; during scene_repeat save and load
		/// flags become Ignore, so their handlers return early.
		/// </summary>
		public override void EnterMode() {
			system.ClearFrame();
			system.PushFrame(this);

			if(system.ScenarioManager.Local.state != "scene_repeat") {
				Config.Volatile.QuickSave = ConfigState.Unuse;
				Config.Volatile.QuickLoad = ConfigState.Unuse;
				Config.Volatile.Save = ConfigState.Unuse;
				Config.Volatile.Load = ConfigState.Unuse;
			} else {
				Config.Volatile.QuickSave = ConfigState.Ignore;
				Config.Volatile.QuickLoad = ConfigState.Ignore;
				Config.Volatile.Save = ConfigState.Ignore;
				Config.Volatile.Load = ConfigState.Ignore;
			}

			Config.Volatile.ViewLog = ConfigState.Unuse;
			Config.Volatile.BackToTitle = ConfigState.Unuse;

			this.SetMessageFrameState(true);
			this.ResetTexture();
		}

		public override void ExitMode() {
			system.PopFrame();
			this.SetMessageFrameState(false);
		}


		public Hash getmeta() {
			return new Hash {
				{"Speaker", manager.Speaker},
			};
		}

		/// <summary>
		/// Expects a "Speaker" entry castable to string; the manager is cleared first.
		/// </summary>
		public void setmeta(Hash data) {
			CalteviaTrace.Verbose("MessageFrame.setmeta!");
			this.manager.clear();
			this.manager.Speaker = (string) data["Speaker"];
		}


		public void OnClick() {
			CalteviaTrace.Verbose("click");
		}

		public void SetFormat(string format) {
			manager.Format = format;
		}

		public void MessageBegin() {
			Console.WriteLine("messageFrame.MessageBegin!");
			this.manager.clear();
			this.manager.Messages = new List();
			// MessageBegin starts a fresh message list; SetText fills it and MessageEnd records
			// and animates it.
			this.manager.SetMessageWait(Config.Current.TextWait);
		}

		public void SetVoice(string voiceid) {
			manager.voicesrc = voiceid;
			system.Voice.SetVoice(voiceid, false);
		}

		public void SetText(string message, string speaker, string mode) {
			manager.SetText(message, speaker, mode);
		}

		public void MessageEnd() {
			Console.WriteLine("messageFrame.MessageEnd!");

			manager.AppendHistory();
			this.AnimateText();
			// Cleared after animation starts, so a later message without SetVoice carries no voice
			// id.
			manager.voicesrc = string.Empty;
		}

		public void SetMessageFrameState(bool visible) {
			if(visible) {
				this.Visible = true;
				onshowframe_withrightclick = true;
			} else {
				this.Visible = false;
				onshowframe_withrightclick = false;
			}
		}

		public string getsummary() {
			return manager.getsummary();
		}

		public void OnQuickSave() {
			if(Config.Volatile.QuickSave == ConfigState.Ignore) return;

			CalteviaTrace.Info("Q-save!");
			PlayDataManager PlayData = system.PlayData;
			// Play data goes to SaveFolderPath plus QuickSaveFile, then the scenario manager saves
			// its own state.
			PlayData.save(Config.Base.SaveFolderPath + app.config.QuickSaveFile);
			system.ScenarioManager.save_to_file();
			CalteviaTrace.Info("Q-save 完了!");
		}

		public void OnQuickLoad() {
			if(Config.Volatile.QuickLoad == ConfigState.Ignore) return;

			CalteviaTrace.Info("Q-load!");
			string path = Config.Base.SaveFolderPath + app.config.QuickSaveFile;
			// With no file nothing is loaded, though completion is still logged.
			if(File.Exists(path)) {
				PlayDataManager PlayData = system.PlayData;
				// The returned bytes are read as SystemData and applied, then the message frame
				// re-enters on a cleared stack.
				byte[] bin = PlayData.load_and_reset(path);
				SystemData sys = SerializeSupport.DeSerialize<SystemData>(bin);
				system.setmeta(sys);
				system.ClearFrame();
				system.MessageFrame.EnterMode();
			}
			CalteviaTrace.Info("Q-load 完了!");
		}
		public void OnSave() {
			if(Config.Volatile.Save == ConfigState.Ignore) return;
			CalteviaTrace.Info("Save!");
			system.SaveFrame.EnterMode();
		}
		public void OnLoad() {
			if(Config.Volatile.Load == ConfigState.Ignore) return;
			CalteviaTrace.Info("Load!");
			((SaveFrame)system.LoadFrame).EnterMode();
		}
		public void OnPlayAuto() {
			CalteviaTrace.Info("PlayAuto!");
			CalteviaTrace.Info("self.AutoPlay: " + autoPlay);
			// Only flips the flag; UpdateState applies the mode change on the next update.
			if(Config.Volatile.AutoPlay == ConfigState.Ignore) return;
			if(Config.Volatile.AutoPlay == ConfigState.Use) Config.Volatile.AutoPlay = ConfigState.Unuse;
			else Config.Volatile.AutoPlay = ConfigState.Use;
		}
		public void OnShowLog() {
			CalteviaTrace.Info("History!");
			system.HistoryFrame.EnterMode();
		}
		public void OnPlayVoice() {
			CalteviaTrace.Info("PlayVoice!");
			system.Voice.Replay();
		}
		/// <summary>
		/// When already skipping it clears the flag, and UpdateState disables skipping on the next
		/// update; unread text is refused unless ForceTextSkip is set.
		/// </summary>
		public bool OnSkipMessage() {
			CalteviaTrace.Info("SkipMessage!");
			if(system.SkipManager.Skipping()) {
				Config.Volatile.Skipping = ConfigState.Unuse;
				return false;
			} else if(!Config.Current.ForceTextSkip && !system.ScenarioManager.WasRead()) {
				CalteviaTrace.Verbose("Not Skipping!");
				Config.Volatile.Skipping = ConfigState.Unuse;
				return false;
			} else {
				CalteviaTrace.Verbose("Skipping!, " + Config.Current.ForceTextSkip + ", " + system.ScenarioManager.WasRead());
				system.SkipManager.EnableSkipping();
				return true;
			}
		}
		public void OnShowMenu() {
			CalteviaTrace.Info("ShowMenu!");
			// Only raises OptionFormShow.
			Config.Volatile.OptionFormShow = true;
		}
	}
}
