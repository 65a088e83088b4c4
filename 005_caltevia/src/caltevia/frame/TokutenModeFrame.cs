/*
 * Runs an extras menu on the CG-mode frame whose two buttons start bonus scenarios. OnThumb takes
 * a scenario name from the first OmakeMapping list, clears the backlog, stops the music, puts the
 * scenario manager in omake state and switches to the message frame. OnExit clears that state and
 * returns to the title. BackToSceneMode resets scenario, skipping and frames, then reopens this
 * menu.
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
	public class TokutenModeFrame : CGModeFrame
	{
		protected string current;
		
		public TokutenModeFrame(CalteviaSystem system) : base(system)
		{
			current = string.Empty;
			InitAdditional();
		}
		
		public override void InitEventHandlers()
		{
			EventHandlers = new Hash() {
				{"ToTitle", 	new CompilerGenerated.ay(OnExit)},
				{"Omake01", new CompilerGenerated.ay(delegate() { OnThumb(0); })},
				{"Omake02", new CompilerGenerated.ay(delegate() { OnThumb(1); })},
			};
		}
		
		public override void ChangeThumbButtonEnable()
		{
		}
		
		public override SheetParams GetMyConfig()
		{
			return app.config.TokutenModeFrame;
		}
		
		public override Storage GetFrameTexturePath()
		{
			return system.baggage.GetPathFromStorage(app.config.TokutenModeFramePath, "sys");
		}
		
		public override void OnThumb(int idx)
		{
			// Logs the one-based button name, so idx 1 prints Omake02.
			CalteviaTrace.Info(string.Format("TokutenModeFrame.OnThumb: Omake{0:D2}", idx + 1));
			List scenarios = app.config.OmakeMapping[0] as List;
			string scenario = scenarios[idx] as string;
			Visible = false;
			system.HistoryFrame.Clear();
			system.Bgm.Stop();
			system.ScenarioManager.SetOmake(true);
			// The scenario state, next scene and end marker are all set before this menu exits and
			// the message frame is entered.
			system.ScenarioManager.SetState("scene_repeat_begin");
			system.ScenarioManager.NextScene(scenario, false);
			system.ScenarioManager.SetEndScenario(":noscenario:");
			ExitMode();
			system.stage_pulse();
			system.MessageFrame.EnterMode();
		}
		
		public override void EnterMode()
		{
			Visible = false;
			this.ResetTexture();
			thumbButtons.ResetTexture();
			system.PushFrame(this);
			this.Visible = true;
			entering_begin = true;
			ChangeThumbButtonEnable();
			entering_begin = true;
			Config.Volatile.QuickSave = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.QuickLoad = ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Save 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.Load 	= ConfigState.DISABLE_WITH_USER_CHANGEABLE;
			Config.Volatile.BackToTitle = ConfigState.ENABLE;
		}
		
		public override void OnExit()
		{
			CalteviaTrace.Info("OmakeMode.OnExit!");
			system.ScenarioManager.SetOmake(false);
			ExitMode();
			system.TitleFrame.EnterMode();
		}
		
		public void BackToSceneMode()
		{
			CalteviaTrace.Info("特典シーン再生モードに戻ります");
			// Sets the extra state and clears the running scenario before the frames are cleared
			// and the menu is re-entered. The image frame is cleared after EnterMode.
			system.ScenarioManager.SetState("extra");
			system.ScenarioManager.ClearScenario();
			system.SkipManager.DisableSkipping();
			system.ClearFrame();
			EnterMode();
			system.ImageFrame.Clear();			
		}
		
	}
}
