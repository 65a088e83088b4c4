/*
 * Shows a settings screen as a pushed frame whose only handled button is Exit. A right click, the
 * Exit button or a ViewLog flag set to NONE closes it. The constructor reads the line width from
 * config and hides every button named in the VoiceButtons group. Entering blocks the log view,
 * quick save and load, and save and load, and it allows returning to the title. Leaving pops the
 * frame and clears its texture.
 */
using System;
using dalverex;
using Boo.Lang;
using SlimORM;
using Dalverex;
using Dalverex.Scripting;

namespace caltevia.frame
{
	[Serializable]
	public class ConfigFrame : BaseFrame
	{
		public int LineWidth;
		protected int messages_of_view;
		protected List<Button> voice_buttons;
		protected bool entering_begin;
		protected int history_back_count;
		protected Coroutine telopper; // 動作監視用 Plugin 側にあるもの
		protected bool onMenuHandler;
		
		public ConfigFrame(CalteviaSystem system) : base(system)
		{
			LineWidth = 600;
			messages_of_view = 5;
			voice_buttons = new List<Button>();
			// The config entry replaces the 600 default set above. UnboxInt32 expects the entry to
			// hold an integer.
			LineWidth = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(config.Others["LineWidth"]);
			voice_buttons = new List<Button>();
			Hash voice_button_names = config.ButtonGroups["VoiceButtons"] as Hash;
			foreach (Button button in Buttons) {
				// ボイ再ボタンを spots に set！
				if (Boo.Lang.Runtime.RuntimeServices.op_Member(button.name, voice_button_names)) {
					voice_buttons.Add(button);
					button.Visible = false;
				}
			}
		}
		
		public override void InitEventHandlers()
		{
			EventHandlers = new Hash() {
				{"Exit", new CompilerGenerated.ay(OnExit)},
			};
		}
		
		public override Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage(app.config.HistoryFramePath, "sys");
		}
		
		public override SheetParams GetMyConfig()
		{
			return app.config.ConfigFrame;
		}
		
		public override void update()
		{
			// A right-button press closes the screen before any base update or click handling runs
			// for this frame.
			if (Dalverex.Input.Mouse.Pressed[(int)MouseButton.Right]) {
				ExitMode();
				return;
			}
			base.update();
			if (!(Visible && !ClickableSheet.MouseClicked.LButton && system.Selective.State != DrawableState.Editable)) {
				// MouseClick: テクスチャの std で判定されてる
				// Selective.State ... ダイアログとかが ActiveMode 上にある時は editable になってる
				// Visible なくて、MouseClicked なっててキャンセルするときのリセットとか
				return;
			}
			// Entry sets ViewLog to DISABLE_WITH_USER_CHANGEABLE, so it reads NONE here only if
			// something else reset it while the screen was open, and that closes the screen.
			if (Config.Volatile.ViewLog == ConfigState.NONE) {
				ExitMode();
			} else {
				entering_begin = false;
			}
		}
		
		public override void draw()
		{
			// A hidden frame draws nothing, not even its base layer.
			if (!Visible) return;
			base.draw();
		}
		
		public override void shutdown()
		{ }
		
		public override void updateconfig()
		{ }
		
		public override void EnterMode()
		{
			system.PushFrame(this);
			Config.Volatile.ViewLog = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.QuickSave = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.QuickLoad = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Save 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Load 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.BackToTitle = ConfigState.ENABLE;
			this.Visible = true;
			ResetTexture();
			history_back_count = 0;
			entering_begin = true;
		}
		
		public override void ExitMode()
		{
			system.PopFrame();
			// The log view blocked by EnterMode is open again, as the history screen leaves it.
			Config.Volatile.ViewLog = ConfigState.NONE;
			this.Visible = false;
			ClearTexture();
		}
		
		public bool IsCleared()
		{
			return false;
		}
		
		public void OnExit()
		{
			CalteviaTrace.Info("OnExit!");
			ExitMode();
		}
		
	}
}
