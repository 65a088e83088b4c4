/*
 * Runs the title screen: button names from the layout map to handlers, and each handler leaves the
 * title and hands over to another frame or to the scenario. EnterMode resets the message, history,
 * choice and acting state, loads the frame texture only if none is loaded, pushes the frame,
 * starts the title BGM and sets the Volatile menu flags. BeginningStage and EndingStage are
 * scripted animations. They prepare layers hidden with SetStand_prepare, commit them with
 * SetStand, and then pair each SlideImage with Actings.WaitFor on the same layer, so each fade
 * finishes before the next starts. Both end with EnterMode followed by ImageFrame.Clear, which
 * removes the animation layers once the title is up.
 */
using System;
using dalverex;
using dalverex.Enums;
using dalverex.Extensions;
using dalverex.Drawing;
using dalverex.Diagnostics;
using dalverex_ast;
using dalverex.CompilerServices;
using Boo.Lang.Interpreter;
using Boo.Lang;
using Boo.Lang.Compiler.Steps;
using Dalverex;
using Dalverex.Plugin;
using static Dalverex.Config;
using Dalverex.Scripting;

namespace caltevia.frame
{
	[Serializable]
	public class TitleFrame : BaseFrame
	{
		/// <summary>
		/// True while the title is shown: EnterMode sets it, and ExitMode and the start handlers
		/// clear it.
		/// </summary>
		public bool OnTitle;

		/// <summary>
		/// True only while EndingStage's animation runs.
		/// </summary>
		protected bool beginning = false;

		public TitleFrame(CalteviaSystem system) : base(system)
		{
			OnTitle = true;
		}

		public override void InitEventHandlers()
		{
			// Keys are the button names used by the layout. OnTrialOmake and OnTokuten have no
			// entry here.
			EventHandlers = new Hash {
				{ "Begin", new Action(OnBeginGame) },
				{ "Load", new Action(OnLoadGame) },
				{ "Config", new Action(OnOption) },
				{ "Exit", new Action(OnExit) },
				{ "HomePage", new Action(OnHomePage) },
				{ "CG", new Action(OnCg) },
				{ "Scene", new Action(OnScene) },
				{ "BGM", new Action(OnBGM) }
			};
		}

		public override SheetParams GetMyConfig()
		{
			// In trial mode the trimmed Layout is written back into the config object itself, not
			// into a copy.
			if (app.config.TrialMode)
				app.config.TitleFrame.Layout = (Boo.Lang.List)((Boo.Lang.List<object>)app.config.TitleFrame.Layout).GetRange(0, -3);
			return app.config.TitleFrame;
		}

		public override Storage GetFrameTexturePath()
		{
			// ResetTexture loads the frame texture from this path, looked up in the "sys" storage.
			return system.baggage.GetPathFromStorage(app.config.TitleFramePath, "sys");
		}

		public override void update()
		{
			base.update();
		}

		public override void draw()
		{
			if (!Visible)
				return;
			base.draw();
		}

		public override void shutdown()
		{
		}

		public override void updateconfig()
		{
		}

		/// <summary>
		/// All three layers start at opacity 0. The center logo starts at (0, -1000) at size 3.0,
		/// so its later slide to (0, 0) at size 1.0 moves it into place while it shrinks and fades
		/// in.
		/// </summary>
		public void BeginningStage()
		{
			system.ImageFrame.SetStand_prepare(new SlideLayerParams {
				layer = "bg2",
				src = "title_logo.png",
				position = new int[] { 0, 0 },
				size = 1.0,
				storage = "sys",
				opacity = 0
			});
			system.ImageFrame.SetStand_prepare(new SlideLayerParams {
				layer = "bg3",
				src = "title_attention.png",
				position = new int[] { 0, 0 },
				size = 1.0,
				storage = "sys",
				opacity = 0
			});
			system.ImageFrame.SetStand_prepare(new SlideLayerParams {
				layer = "center",
				src = "sys_base_title.png",
				position = new int[] { 0, -1000 },
				size = 3.0,
				storage = "sys",
				opacity = 0
			});
			system.ImageFrame.SetStand();

			// The first bg2 fade starts before the ScenarioManager event is signalled, so the
			// released waiter runs while the logo fades in.
			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg2",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 0.5,
				timing = 1.0
			});

			Dalverex.Scripting.CalteviaTrace.Verbose("autoresetevent.set!");
			system.ScenarioManager.autoresetevent.Set();

			system.Actings.WaitFor("bg2");

			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg2",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 1,
				timing = 1.0
			});

			system.Actings.WaitFor("bg2");

			// bg2 then fades from 1 back to 0 over 2.0, giving 1 + 1 + 2 = 4 time units for the
			// logo.
			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg2",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 0,
				timing = 2.0
			});

			system.Actings.WaitFor("bg2");

			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg3",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 1,
				timing = 1.0
			});

			system.Actings.WaitFor("bg3");

			// Sliding to the opacity the layer already has only holds the attention image on
			// screen for 3.0.
			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg3",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 1,
				timing = 3.0
			});

			system.Actings.WaitFor("bg3");

			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "bg3",
				position = new int[] { 0, 0 },
				size = 1.0,
				opacity = 0,
				timing = 1.0
			});

			system.Actings.WaitFor("bg3");

			// オープニングムービー再生命令
			// 今回は割愛

			// センター画像表示
			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "center",
				position = new int[] { 0, 0 },
				opacity = 1,
				size = 1.0,
				timing = 1.0
			});

			system.Actings.WaitFor("center");

			EnterMode();
			system.ImageFrame.Clear();
		}

		/// <summary>
		/// Shows the title directly, without BeginningStage's animation.
		/// </summary>
		public void TitleBegin()
		{
			EnterMode();
			system.ImageFrame.Clear();
		}

		public void EndingStage()
		{
			Dalverex.Scripting.CalteviaTrace.Info("EndingStage!");
			beginning = true;
			// Skipping is turned off for the animation and turned back on at the end.
			// BGM.Stop(1.0) is given the same length as the center slide.
			system.SkipManager.AllowSkipping(false);

			((CalteviaSound)system.Voice).shutdown();
			system.Se.shutdown();
			system.Bgm.Stop(1.0);

			system.ImageFrame.Clear();

			system.ImageFrame.SetStand_prepare(new SlideLayerParams {
				layer = "center",
				src = "sys_base_title.png",
				position = new int[] { 0, -1000 },
				size = 3.0,
				storage = "sys",
				opacity = 0
			});

			system.ImageFrame.SetStand();

			system.ImageFrame.SlideImage(new SlideLayerParams {
				layer = "center",
				position = new int[] { 0, 0 },
				opacity = 1,
				size = 1.0,
				timing = 1.0
			});

			system.Actings.WaitFor("center");

			beginning = false;
			// Goes through system.TitleFrame rather than this, so the frame registered on the
			// system is the one entered.
			system.TitleFrame.EnterMode();
			system.ImageFrame.Clear();

			system.SkipManager.AllowSkipping(true);
		}

		public override void ClearTexture()
		{
			// ExitMode calls this, and ResetTexture reloads only when the list is empty, so at
			// most one frame texture is loaded per entry.
			if (RenderSet.Textures.Count > 0)
				RenderSet.ClearTexture();
		}

		public override void ResetTexture()
		{
			if (RenderSet.Textures.Count == 0)
			{
				var texture = system.baggage.TextureFromFile(GetFrameTexturePath().path);
				RenderSet.AddTexture(texture);
			}
		}

		public override void EnterMode()
		{
			system.MessageFrame.ClearText();
			system.HistoryFrame.Clear();
			system.Selective.Clear();
			system.Actings.Clear();
			// Clears the message text, history, an open choice and actings before this frame is
			// pushed, so nothing from the last scene stays on screen.
			system.ClearFrame();

			// 背景テクスチャーを作れ

			// 背景テクスチャーを登録

			// 背景描画リソースを登録

			ResetTexture();

			// Pushed after ResetTexture, so the frame already has its texture when it goes on the
			// stack.
			system.PushFrame(this);

			((CalteviaSound)system.Voice).shutdown();
			system.Se.shutdown();
			system.Bgm.Start(app.config.TitleBgm);

			// On the title every menu action stays enabled except Load.
			Volatile.QuickSave = ConfigState.Enable;
			Volatile.QuickLoad = ConfigState.Enable;
			Volatile.Save = ConfigState.Enable;
			Volatile.Load = ConfigState.Disable;
			Volatile.BackToTitle = ConfigState.Enable;

			// ページをみせて遷移完了
			Visible = true;
			OnTitle = true;
		}

		public override void ExitMode()
		{
			// Clears frames and images before hiding, and drops the texture so the next EnterMode
			// loads it again.
			system.ClearFrame();
			system.ImageFrame.Clear();
			Visible = false;
			ClearTexture();
			OnTitle = false;
		}

		public void Clear()
		{
		}

		public bool IsCleared()
		{
			// Always reports not cleared; Clear does nothing.
			return false;
		}

		public void OnBeginGame()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnBeginGame!");
			system.Bgm.Stop();
			ExitMode();

			system.ClearFrame();

			OnTitle = false;

			// Local scenario data is reset before the state and the first scenario are set, so the
			// new game does not inherit the previous game's data.
			system.SkipManager.ResumeSkipping();

			system.ScenarioManager.InitLocalData();

			system.ScenarioManager.SetState("scenario");
			system.ScenarioManager.SetScenario(app.config.FirstScenario, true);

			system.MessageFrame.EnterMode();
		}

		public void OnTrialOmake()
		{
			// Unlike OnBeginGame, this enters the message frame before the scenario is set up, and
			// does not stop the BGM.
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnTrialOmake!");
			ExitMode();
			system.MessageFrame.EnterMode();

			OnTitle = false;

			system.SkipManager.ResumeSkipping();

			system.ScenarioManager.InitLocalData();

			system.ScenarioManager.SetState("scenario");
			system.ScenarioManager.SetScenario("07_omake.omake", true);
		}

		public void OnLoadGame()
		{
			// The title is not exited here, so OnTitle and the pushed frame stay as they were.
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnLoadGame!");
			((SaveFrame)system.LoadFrame).EnterMode();
		}

		public void OnExit()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnExit!");
			system.Exit();
		}

		public void OnOption()
		{
			// Only raises a flag; the title stays entered.
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnOption!");
			Dalverex.Config.Volatile.OptionFormShow = true;
		}

		public void OnHomePage()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnHomePage!");
			// Passes the configured product web address to Process.Start.
			System.Diagnostics.Process.Start(Dalverex.Config.Base.ProductWeb);
		}

		public void OnCg()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnCg!");
			ExitMode();
			system.CGModeFrame.EnterMode();
		}

		public void OnScene()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnScene!");
			// SceneModeFrame is entered through the CGModeFrame type.
			ExitMode();
			((CGModeFrame)system.SceneModeFrame).EnterMode();
		}

		public void OnBGM()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnBGM!");
			ExitMode();
			system.BGMModeFrame.EnterMode();
		}

		public void OnTokuten()
		{
			Dalverex.Scripting.CalteviaTrace.Info("TitleFrame.OnTokuten!");
			ExitMode();
			system.TokutenModeFrame.EnterMode();
		}
	}
}
