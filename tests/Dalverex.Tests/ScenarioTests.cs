/*
 * Plays written scenes through the shared game to check pages, speaker, voice and music, a
 * background slide with a wait, auto mode, skipping and choosing a branch, then calls the scenario
 * manager and the command table directly. NewGame writes scene 90_play, whose pages are plain,
 * spoken and followed by a choice, and starts it through GamePlay.Play. The skip test plays it
 * twice, so that its pages are read the second time. Tests that switch auto mode or forced
 * skipping turn them off again before returning, so later tests find them off.
 */
using System;
using Boo.Lang;
using caltevia;
using Xunit;
using static Dalverex.Tests.TestScenario;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class ScenarioTests
	{
		/// <summary>
		/// Three pages, the second spoken, then a choice of two scenes that both lead to the end,
		/// which goes back to the title.
		/// </summary>
		static void NewGame()
		{
			// Each object array is a label followed by its items; a and b both go on to end with
			// command_next_scene, and end runs command_title_back.
			Write("90_play",
				new object[] { "start",
					new List { Command("command_bgm_start", "src", "kisei_bgm01.ogg") } + Page("一ページ目です。"),
					Page("二ページ目です。", "アイラ", "c01_0001"),
					Page("三ページ目です。"),
					Choice("どちらにする？", "90_play.a", "90_play.b") },
				new object[] { "a", Page("Aの道です。"), new List { Command("command_next_scene", "target", "90_play.end") } },
				new object[] { "b", Page("Bの道です。"), new List { Command("command_next_scene", "target", "90_play.end") } },
				new object[] { "end", Page("おわり。"), new List { Command("command_title_back") } });
			GamePlay.Play("90_play.start");
		}

		[Fact]
		public void NewGameShowsItsPagesWithSpeakerVoiceAndMusic()
		{
			NewGame();
			var system = GamePlay.System;
			// Play can return while the first page is still typing, so it is not typed yet and one
			// click finishes it.
			Assert.False(GamePlay.Typed);
			GamePlay.Click(400, 500);
			Assert.True(GamePlay.Typed);
			Assert.Contains("一ページ目", GamePlay.MessageText);
			GamePlay.Next("二ページ目");
			Assert.Contains("アイラ", GamePlay.MessageText);
			GamePlay.Until(() => system.Voice.sound != null && (string)system.Voice.src == "c01_0001");
			Assert.Equal("kisei_bgm01.ogg", system.Bgm.getmeta());
		}

		[Fact]
		public void ASlideWithAWaitAndNoTimeMovesTheBackgroundAfterTheWait()
		{
			GamePlay.ToTitle();
			// The slide waits one second and takes no time, so the background should stand at X
			// 100 once the wait has passed.
			Write("93_slide", new object[] { "start",
				new List { new List { "prepare_bg", new SetLayerParams { src = "bg01.png" } }, Command("command_bg"),
					new List { "command_bg_slide", new SlideLayerParams { layer = "bg", position = new[] { 100, 0 }, wait = 1, timing = 0 } } } + Page("すべり") });
			GamePlay.Play("93_slide.start");
			var image = (caltevia.Image.CalteviaImage)GamePlay.System.ImageFrame.fore.Images[1];
			// Each step adds 0.1 seconds of game time, so the one-second wait passes after about
			// ten steps.
			GamePlay.Until(() => image.RenderSet.Location.X == 100, seconds: 0.1);
		}

		[Fact]
		public void AutoTurnsThePagesByItselfAndStopsAtTheChoice()
		{
			NewGame();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.AutoPlay = ConfigState.Use);
			// Twenty more half-second steps, ten seconds in all, check that auto mode does not go
			// past the open choice.
			GamePlay.Until(() => system.Selective.OnSelection, seconds: 0.5);
			for (int i = 0; i < 20; i++)
				GamePlay.Wait(0.5);
			Assert.True(system.Selective.OnSelection);
			Assert.Contains("どちらにする", GamePlay.MessageText);
			GameHost.Run(() => Config.Volatile.AutoPlay = ConfigState.Unuse);
		}

		[Fact]
		public void SkipPassesReadPagesAndStopsAtUnreadOnesUnlessForcedAndAtTheChoice()
		{
			NewGame();
			// The first play reads pages two and three but never reaches the choice, so the second
			// play has only those pages marked read.
			GamePlay.Next("二ページ目");
			GamePlay.Next("三ページ目");
			NewGame();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.Skipping = ConfigState.Use);
			// Skipping ends by itself on page three, the last read page, because the page after it
			// is unread.
			GamePlay.Until(() => Config.Volatile.Skipping != ConfigState.Use);
			GamePlay.Until(() => GamePlay.MessageText.Contains("三ページ目"));

			// With forced skipping the unread page is passed too, and skipping stops at the
			// choice.
			Config.Current.ForceTextSkip = true;
			GameHost.Run(() => Config.Volatile.Skipping = ConfigState.Use);
			GamePlay.Until(() => system.Selective.OnSelection);
			Config.Current.ForceTextSkip = false;
			Assert.NotEqual(ConfigState.Use, Config.Volatile.Skipping);
		}

		[Fact]
		public void TheSecondChoiceRunsItsSceneAndTheEndReturnsToTheTitle()
		{
			NewGame();
			var system = GamePlay.System;
			GamePlay.Next("二ページ目");
			GamePlay.Next("三ページ目");
			GamePlay.Next("どちらにする");
			GamePlay.Until(() => system.Selective.OnSelection && system.Selective.Visible);
			// The second choice sits at 400, 290, and it runs scene b.
			GamePlay.Click(400, 290);
			GamePlay.Until(() => GamePlay.MessageText.Contains("Bの道"));
			GamePlay.Next("おわり");
			GamePlay.ClickUntil(() => system.CurrentFrame == system.TitleFrame);
		}

		[Fact]
		public void NextSceneGoesOnlyWhenItsConditionHolds()
		{
			var system = GamePlay.System;
			// With count at 3 the condition "local.count < 3" fails and nothing happens, while
			// "local.count >= 3" holds and the jump throws ExitFromScriptException outside a
			// running script.
			system.ScenarioManager.SetLocalVariable("count", 3);
			system.ScenarioManager.SetSharedVariable("seen", true);
			system.Commands.Invoke("command_next_scene", new Hash { { "target", "90_play.b" }, { "cond", "local.count < 3" } });
			Assert.Throws<ExitFromScriptException>(() => system.Commands.Invoke("command_next_scene", new Hash { { "target", "90_play.b" }, { "cond", "local.count >= 3" } }));
			Assert.True(system.ScenarioManager.CheckCondition("shared.seen"));
			// A variable that was never set makes its condition false.
			Assert.False(system.ScenarioManager.CheckCondition("local.none"));
			// Clearing the scenario keeps these variables from carrying into other tests of the
			// shared game.
			system.ScenarioManager.ClearScenario();
		}

		[Fact]
		public void AnUnknownCommandFails()
		{
			// A command name with no entry makes Invoke throw NullReferenceException.
			Assert.Throws<NullReferenceException>(() => GamePlay.System.Commands.Invoke("command_nothing", new Hash()));
		}
	}
}
