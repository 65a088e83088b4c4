/*
 * Shows the message backlog as a scrollable window of five entries, each with a voice replay
 * button. HistoryDB holds the entries. history_back_count is how many of the newest entries the
 * view is scrolled back past. The Prev and Next handlers clamp it and then rebuild the view
 * through MessageManager.ResetMessages. Input comes from buttons, the scroll bar, the mouse wheel
 * and the arrow and page keys, and moving down past the newest entry can close the screen.
 * EnterMode sets ViewLog to PROCEED, and once it becomes NONE the next update closes the frame.
 */
using System;
using System.Text;
using dalverex;
using Boo.Lang;
using SlimORM;
using Dalverex;
using Dalverex.Scripting;
using Key = SlimDX.DirectInput.Key;

namespace caltevia.frame
{
	[Serializable]
	public class HistoryFrame : BaseFrame
	{
		public int LineWidth;
		protected MessageManager manager;
		protected int messages_of_view;
		protected List<Button> voice_buttons;
		protected bool entering_begin;
		protected int history_back_count;
		protected HistoryDB db;
		protected Coroutine telopper; // 動作監視用 Plugin 側にあるもの
		protected bool onMenuHandler;
		
		public HistoryFrame(CalteviaSystem system) : base(system)
		{
			LineWidth = 600;
			messages_of_view = 5;
			voice_buttons = new List<Button>();
			db = new HistoryDB(system);
			LineWidth = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(config.Others["LineWidth"]);
			manager = new MessageManager(system, app.config.HistoryFrame);
			voice_buttons = new List<Button>();
			// Buttons in the VoiceButtons group are collected in Buttons order and hidden here.
			// ResetMessages hands them to the manager.
			Hash x = config.ButtonGroups["VoiceButtons"] as Hash;
			foreach (Button button in Buttons) {
				// ボイ再ボタンを spots に set！
				if (Boo.Lang.Runtime.RuntimeServices.op_Member(button.name, x)) {
					voice_buttons.Add(button);
					button.Visible = false;
				}
			}
		}
		
		public override void InitEventHandlers()
		{
			EventHandlers = new Hash() {
				{"Prev", 	new CompilerGenerated.ay(OnPrevMessage)},
				{"PrevPage", 	new CompilerGenerated.ay(OnPrevPage)},
				{"Next", 	new CompilerGenerated.ay(OnNextMessage)},
				{"NextPage", 	new CompilerGenerated.ay(OnNextPage)},
				{"Exit", 	new CompilerGenerated.ay(OnExit)},
				{"Play0", 	new CompilerGenerated.ay(delegate() { OnPlayVoice(0); })},
				{"Play1", 	new CompilerGenerated.ay(delegate() { OnPlayVoice(1); })},
				{"Play2", 	new CompilerGenerated.ay(delegate() { OnPlayVoice(2); })},
				{"Play3", 	new CompilerGenerated.ay(delegate() { OnPlayVoice(3); })},
				{"Play4", 	new CompilerGenerated.ay(delegate() { OnPlayVoice(4); })},
				{"Bar",		new CompilerGenerated.ay(OnBarChanged)},
				{"UpArea",		new CompilerGenerated.ay(OnScrollBarUpArea)},
				{"DownArea",		new CompilerGenerated.ay(OnScrollBarDownArea)},
			};
		}
		
		public override Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage(app.config.HistoryFramePath, "sys");
		}
		
		public override SheetParams GetMyConfig()
		{
			return app.config.HistoryFrame;
		}
		
		public override void update()
		{
			// A right click leaves at once, before the base and manager updates.
			if (Dalverex.Input.Mouse.Pressed[(int)MouseButton.Right]) {
				ExitMode();
				return;
			}
			base.update();
			manager.update();
			if (!(Visible && !ClickableSheet.MouseClicked.LButton && system.Selective.State != DrawableState.Editable)) {
				// MouseClick: テクスチャの std で判定されてる
				// Selective.State ... ダイアログとかが ActiveMode 上にある時は editable になってる
				// Visible なくて、MouseClicked なっててキャンセルするときのリセットとか
				return;
			}
			if (Config.Volatile.ViewLog == ConfigState.NONE) {
				ExitMode();
			} else {
				// entering_begin makes the first update that gets this far after EnterMode ignore
				// scroll input. The flag is then cleared below.
				if (!entering_begin) {
					if (Dalverex.Input.Mouse.Z < 0 || Dalverex.Input.Keyboard.Pressed[(int)(Key.DownArrow)]) {
						/* ホイールを下に回したとき/下キーを押したときはメッセージを下げる */
						int old_back_count = history_back_count;
						OnNextMessage();
						// An unchanged count means the view was already at the newest entry. Only
						// then, and only with HistoryHideWithWheelDown on, does wheel-down or the
						// down arrow close the backlog.
						if (Config.Current.HistoryHideWithWheelDown && old_back_count == history_back_count) {
							// 限界に来たら履歴モードを終了する
							ExitMode();
							return;
						}
					}
					if (Dalverex.Input.Mouse.Z > 0 || Dalverex.Input.Keyboard.Pressed[(int)(Key.UpArrow)]) {
						OnPrevMessage();
					}
					if (Dalverex.Input.Keyboard.Pressed[(int)(Key.PageDown)]) {
						int old_back_count = history_back_count;
						OnNextPage();
						// Unlike the wheel, PageDown on the newest page closes the backlog
						// whatever the setting.
						if (old_back_count == history_back_count) {
							// 限界に来たら履歴モードを終了する
							ExitMode();
							return;
						}
					}
					if (Dalverex.Input.Keyboard.Pressed[(int)(Key.PageUp)]) {
						OnPrevPage();
					}
				}
				entering_begin = false;
			}
		}
		
		public override void draw()
		{
			if (!Visible) return;
			base.draw();
			manager.draw();
		}
		
		public override void shutdown()
		{ }
		
		public override void updateconfig()
		{
			manager.updateconfig();
		}
		
		public void AppendHistory(List messages, string format, string speaker, string voice) 
		{
			db.append(messages, format, speaker, voice);
		}
		
		public void ResetMessages()
		{
			manager.clear();
			List<History> m = db.Messages;
			// With fewer than five stored entries, only that many are handed over, so 3 entries
			// give count 3.
			int count = Math.Min(messages_of_view, m.Count);
			int font_size = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(config.Others["FontSize"]);
			manager.ResetMessages(m, count, font_size, history_back_count, voice_buttons);
		}
		
		public override void EnterMode()
		{
			system.PushFrame(this);
			Config.Volatile.ViewLog = ConfigState.PROCEED;
			Config.Volatile.QuickSave = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.QuickLoad = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Save 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Load 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.BackToTitle = ConfigState.ENABLE;
			this.Visible = true;
			ResetTexture();
			manager.clear();
			history_back_count = 0;
			entering_begin = true;
			// Runs after history_back_count is reset to 0, so the first view shows the newest
			// entries.
			this.ResetMessages();
			this.SetScrollValueFromCount();
		}
		
		public override void ExitMode()
		{
			system.PopFrame();
			Config.Volatile.ViewLog = ConfigState.NONE;
			this.Visible = false;
			ClearTexture();
		}
		
		public void Clear()
		{
			db.Clear();
		}
		
		public bool IsCleared()
		{
			return false;
		}
		
		public void OnPrevMessage()
		{
			CalteviaTrace.Info("OnPrevMessage!");
			List<History> m = db.Messages;
			// Moves back one entry, capped so the window never passes the oldest entry. With 12
			// entries and 5 per view the cap is 7, so 6 becomes 7 and 7 stays 7. With 3 entries
			// the cap is 0.
			history_back_count = Math.Min(history_back_count + 1, Math.Max(0, m.Count - messages_of_view));
			ResetMessages();
			SetScrollValueFromCount();
		}
		
		public void OnPrevPage()
		{
			CalteviaTrace.Info("OnPrevPage!");
			List<History> m = db.Messages;
			// Uses the same cap but moves a whole view at a time: with 12 entries, 4 becomes
			// min(9, 7) = 7.
			history_back_count = Math.Min(history_back_count + messages_of_view, Math.Max(0, m.Count - messages_of_view));
			ResetMessages();
			SetScrollValueFromCount();
		}
		
		public void OnNextMessage()
		{
			CalteviaTrace.Info("OnNextMessage!");
			// Never goes below 0, which is the newest window.
			history_back_count = Math.Max(history_back_count - 1, 0);
			ResetMessages();
			SetScrollValueFromCount();
		}
		
		public void OnNextPage()
		{
			CalteviaTrace.Info("OnNextPage!");
			history_back_count = Math.Max(history_back_count - messages_of_view, 0);
			ResetMessages();
			SetScrollValueFromCount();
		}
		
		public void OnExit()
		{
			CalteviaTrace.Info("OnExit!");
			ExitMode();
		}
		
		public void OnPlayVoice(int idx)
		{
			CalteviaTrace.Info(new StringBuilder("OnPlayVoice! : ").Append(idx).ToString());
			List<History> m = db.Messages;
			// A negative index counts back from the end of the Boo list. With 8 entries, a back
			// count of 2 and 5 shown, messages_begin is -7, so button 0 plays entry 1 and button 4
			// plays entry 5.
			int messages_begin = 0 - history_back_count - Math.Min(messages_of_view, m.Count);
			int messages_idx = messages_begin + idx;
			string voice = m[messages_idx].voice;
			CalteviaTrace.Info(new StringBuilder("voice: ").Append(voice).ToString());
			system.Voice.SetVoice((object)voice, true);
		}
		
		public int GetCountFromScrollValue()
		{
			List<History> m = db.Messages;
			int messages_of_count = Math.Max(0, m.Count - messages_of_view);
			// Maps the bar so Value 0 is the oldest window and Value Max the newest. With 20
			// entries the cap is 15, and with Max 100 a Value of 50 gives 15 - (int)7.5 = 8.
			return messages_of_count - (int)(1.0 * ScrollBar.Value / ScrollBar.Max * messages_of_count);
		}
		
		public void SetScrollValueFromCount()
		{
		}
		
		public void OnBarChanged()
		{
			CalteviaTrace.Info(new StringBuilder("OnBarChanged! : ").Append(ScrollBar.Value).ToString());
			history_back_count = GetCountFromScrollValue();
			ResetMessages();
		}
		
		public void OnScrollBarUpArea()
		{
			// Moves the bar by StepByArea, then recomputes the count from the bar's resulting
			// value, as OnBarChanged does.
			ScrollBar.SetValue(ScrollBar.Value - ScrollBar.StepByArea);
			CalteviaTrace.Info(new StringBuilder("OnBarChanged! : ").Append(ScrollBar.Value).ToString());
			history_back_count = GetCountFromScrollValue();
			ResetMessages();
		}
		public void OnScrollBarDownArea()
		{
			ScrollBar.SetValue(ScrollBar.Value + ScrollBar.StepByArea);
			CalteviaTrace.Info(new StringBuilder("OnBarChanged! : ").Append(ScrollBar.Value).ToString());
			history_back_count = GetCountFromScrollValue();
			ResetMessages();
		}
		
		public void setmeta()
		{
			// Reattaches the backlog to the current PlayData cursor and empties the in-memory
			// list. Stored rows are not reloaded here.
			CalteviaTrace.Verbose( "HistoryFrame.setmeta!");
			db.ConnectCursor();
			db.Clear();
		}
	
		
	}
}
