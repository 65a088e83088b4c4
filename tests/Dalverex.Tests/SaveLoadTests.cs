/*
 * Saves and loads through the save and load frames of the shared game, clicking slots and page
 * tabs at base-size coordinates and checking which numbered save files appear. Play writes a small
 * scene with music, a background and a choice, deletes every existing .sav file so that a slot
 * file exists only once a test writes it, and starts a new game. Save turns a slot number into its
 * file name, and SlotTexts joins the text a save or load frame shows for its slots. Between the
 * asserts the clicks trace the layout: a tab picks a page of ten slots and a click below picks a
 * slot.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Boo.Lang;
using caltevia.Image;
using caltevia.frame;
using Xunit;
using static Dalverex.Tests.TestScenario;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class SaveLoadTests
	{
		static string Save(int slot)
		{
			// D3 pads the slot to three digits: slot 0 gives "000.sav" and slot 99 "099.sav" in
			// the save folder.
			return string.Format("{0}{1:D3}.sav", Config.Base.SaveFolderPath, slot);
		}

		/// <summary>
		/// Pages with a picture and music, then a choice.
		/// </summary>
		static void Play()
		{
			GamePlay.ToTitle();
			// The first page already has the music playing and the background shown, so loading a
			// save from that page must bring both back; both answers of the choice go to label a.
			Write("91_save",
				new object[] { "start",
					new List { Command("command_bgm_start", "src", "kisei_bgm02.ogg"), new List { "prepare_bg", new caltevia.SetLayerParams { src = "bg01.png" } }, Command("command_bg") } + Page("セーブ一", "アイラ"),
					Page("セーブ二"),
					Page("セーブ三"),
					Choice("どっち？", "91_save.a", "91_save.a") },
				new object[] { "a", Page("エー") });
			foreach (var file in Directory.GetFiles(Config.Base.SaveFolderPath, "*.sav"))
				File.Delete(file);
			GamePlay.Play("91_save.start");
		}

		static string SlotTexts(SaveFrame frame)
		{
			var records = GamePlay.Field<caltevia.TextSheet>(frame, "text").records;
			return string.Concat(records.List.Select(s => s.Text));
		}

		static CalteviaImage Background
		{
			get { return (CalteviaImage)GamePlay.System.ImageFrame.fore.Images[1]; }
		}

		[Fact]
		public void SaveWritesTheSlotOnEachPageOfSlotsAndLoadBringsThePageBack()
		{
			Play();
			var system = GamePlay.System;
			// Setting Save opens the save frame without a frame being stepped.
			GameHost.Run(() => Config.Volatile.Save = ConfigState.Use);
			Assert.Same(system.SaveFrame, system.CurrentFrame);
			GamePlay.Click(62, 28);
			// The first slot of the first page writes 000.sav with its 000.jpg picture, and the
			// slot text shows the speaker in brackets.
			GamePlay.Click(200, 100);
			Assert.True(File.Exists(Save(0)));
			Assert.True(File.Exists(Config.Base.SaveFolderPath + "000.jpg"));
			Assert.Contains("【アイラ】", SlotTexts(system.SaveFrame));
			GamePlay.Hover(20, 300);
			GamePlay.Frames(2);
			// The thumbnail shows only while the pointer is over a saved slot.
			Assert.False(GamePlay.Field<bool>(system.SaveFrame, "ThumbVisible"));
			GamePlay.Hover(200, 100);
			GamePlay.Frames(2);
			Assert.True(GamePlay.Field<bool>(system.SaveFrame, "ThumbVisible"));
			GamePlay.Click(695, 28);
			GamePlay.Click(200, 100);
			// After the tab at 695, 28 the first slot is slot 10, so a page holds ten slots.
			Assert.True(File.Exists(Save(10)));
			GamePlay.Click(400, 300, MouseButtons.Right);
			Assert.Same(system.MessageFrame, system.CurrentFrame);

			GamePlay.Next("セーブ二");
			GamePlay.Next("セーブ三");
			GameHost.Run(() => Config.Volatile.Load = ConfigState.Use);
			Assert.Same(system.LoadFrame, system.CurrentFrame);
			GamePlay.Click(62, 28);
			GamePlay.Click(560, 200);
			// A click on a slot with no file leaves the load frame open.
			Assert.Same(system.LoadFrame, system.CurrentFrame);
			GamePlay.Click(200, 100);
			GamePlay.Until(() => system.CurrentFrame == system.MessageFrame && GamePlay.MessageText.Contains("セーブ一"));
			// Loading slot 0 goes back to page one and restores both its background and its music.
			GamePlay.Until(() => Background.src != null && Background.src.src == "bg01.png" && system.Bgm.getmeta() == "kisei_bgm02.ogg");
		}

		[Fact]
		public void QuickLoadGoesBackToTheQuickSaveAndAChoiceSavedOpenComesBack()
		{
			Play();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.QuickSave = ConfigState.Use);
			// A quick save writes its file at once, under the name in app.config.QuickSaveFile.
			Assert.True(File.Exists(Config.Base.SaveFolderPath + app.config.QuickSaveFile));
			GamePlay.Next("セーブ二");
			GamePlay.Next("セーブ三");
			GameHost.Run(() => Config.Volatile.QuickLoad = ConfigState.Use);
			GamePlay.Until(() => GamePlay.MessageText.Contains("セーブ一"));

			GamePlay.Next("セーブ二");
			GamePlay.Next("セーブ三");
			GamePlay.Next("どっち");
			GamePlay.Until(() => system.Selective.OnSelection && system.Selective.Visible);
			// At the choice a right click hides the choice and another shows it again.
			GamePlay.Click(400, 500, MouseButtons.Right);
			Assert.False(system.Selective.Visible);
			GamePlay.Click(400, 500, MouseButtons.Right);
			Assert.True(system.Selective.Visible);
			// A quick save made while the choice is open brings the choice back, with its
			// question, when it is loaded after the choice was answered.
			GameHost.Run(() => Config.Volatile.QuickSave = ConfigState.Use);
			GamePlay.Click(400, 210);
			GamePlay.Until(() => GamePlay.PageShown("エー"));
			GameHost.Run(() => Config.Volatile.QuickLoad = ConfigState.Use);
			GamePlay.Until(() => system.Selective.OnSelection && system.Selective.Visible);
			Assert.Contains("どっち", GamePlay.MessageText);
		}

		[Fact]
		public void BackToTitleLeavesThePlayAndTheTitlesLoadListsTheSaves()
		{
			Play();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.Save = ConfigState.Use);
			GamePlay.Click(62, 28);
			GamePlay.Click(200, 100);
			// This click on the save frame goes back to the title, and the title's load entry
			// lists slot 0 with its file time as text.
			GamePlay.Click(560, 575);
			Assert.Same(system.TitleFrame, system.CurrentFrame);
			GamePlay.Click(660, 331);
			Assert.Same(system.LoadFrame, system.CurrentFrame);
			GamePlay.Click(62, 28);
			Assert.Contains(dalverex.FileModule.GetFileOfMtime(Save(0)), SlotTexts(system.LoadFrame));
			GamePlay.Click(700, 575);
		}

		[Fact]
		public void SlotsArePagedTenAPageAndWrapAroundBothEnds()
		{
			Play();
			var system = GamePlay.System;
			GameHost.Run(() => Config.Volatile.Save = ConfigState.Use);
			GamePlay.Click(62, 28);
			GamePlay.Click(605, 28);
			GamePlay.Click(570, 500);
			// The tab at 605, 28 leads to the page whose last slot, at 570, 500, is slot 99; the
			// tab at 695, 28 then wraps to the page that starts at slot 0.
			Assert.True(File.Exists(Save(99)));
			GamePlay.Click(695, 28);
			GamePlay.Click(200, 100);
			Assert.True(File.Exists(Save(0)));
			GamePlay.Click(210, 28);
			GamePlay.Click(570, 100);
			// The tab at 210, 28 gives the page where the slot at 570, 100 is slot 31.
			Assert.True(File.Exists(Save(31)));
			GamePlay.Click(700, 575);
		}
	}
}
