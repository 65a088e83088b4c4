/*
 * Drives the title's extra modes end to end through GamePlay: the CG and scene galleries, the BGM
 * room, the extra scenario and the staff roll. Scenarios are written with TestScenario's Write,
 * Page and Command, then played, clicked at screen coordinates and awaited with Until until the
 * frame or message text shows the expected state. Enter returns to the title and switches frames
 * on the window thread, as the title's own buttons do.
 */
using System.Linq;
using Boo.Lang;
using caltevia;
using caltevia.Image;
using dalverex;
using Xunit;
using static Dalverex.Tests.TestScenario;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class GalleryTests
	{
		static CalteviaSystem System
		{
			get { return GamePlay.System; }
		}

		static string Background
		{
			get
			{
				// Layer 1 of the image frame's fore images; when it is hidden or has no source the
				// property gives null, so Until keeps waiting.
				var image = (CalteviaImage)System.ImageFrame.fore.Images[1];
				return image.Visible && image.src != null ? image.src.src : null;
			}
		}

		static Button Thumb(caltevia.frame.CGModeFrame frame, string name)
		{
			// The field names "thumbButtons" and "Buttons" must match the frame's members, and
			// First throws if no button carries the name.
			var sheet = GamePlay.Field<caltevia.frame.ThumbButtons>(frame, "thumbButtons");
			return GamePlay.Field<List<Button>>(sheet, "Buttons").First(b => b.name == name);
		}

		/// <summary>
		/// Leaves the title for a gallery as its buttons do.
		/// </summary>
		static void Enter(caltevia.frame.CGModeFrame frame)
		{
			GamePlay.ToTitle();
			GameHost.Run(() =>
			{
				// Frame switches run on the window thread; the two frames afterwards let the
				// gallery appear before any click.
				System.TitleFrame.ExitMode();
				frame.EnterMode();
			});
			GamePlay.Frames(2);
		}

		[Fact]
		public void CgGalleryShowsSeenPicturesOnlyOneAfterAnotherAndWhatWasSeenIsKept()
		{
			// Plays a scene that prepares and shows ev01.png, so ev01 counts as seen while ev02
			// does not.
			Write("94_cg", new object[] { "start", new List { new List { "prepare_ev", new SetLayerParams { src = "ev01.png" } }, Command("command_ev") } + Page("絵") });
			GamePlay.Play("94_cg.start");
			Enter(System.CGModeFrame);
			Assert.True(Thumb(System.CGModeFrame, "Cg01").Visible);
			Assert.False(Thumb(System.CGModeFrame, "Cg02").Visible);
			// The first thumbnail opens the viewer; the click at 400, 300 closes it and the
			// gallery shows again.
			GamePlay.Click(215, 150);
			GamePlay.Until(() => Background == "ev01.png");
			Assert.False(System.CGModeFrame.Visible);
			GamePlay.Click(400, 300);
			Assert.True(System.CGModeFrame.Visible);

			// Marks ev02 seen directly, and OnChange("Page01") rebuilds the page so Cg02's
			// thumbnail becomes visible; the first thumbnail now steps through ev01 and then ev02.
			System.ScenarioManager.CheckEv("ev02.png", "ev");
			GameHost.Run(() => System.CGModeFrame.OnChange("Page01"));
			Assert.True(Thumb(System.CGModeFrame, "Cg02").Visible);
			GamePlay.Click(215, 150);
			GamePlay.Until(() => Background == "ev01.png");
			GamePlay.Click(400, 300);
			GamePlay.Until(() => Background == "ev02.png");
			GamePlay.Click(400, 300);
			Assert.True(System.CGModeFrame.Visible);

			System.ScenarioManager.save_to_file();
			// A fresh ScenarioManager reads the saved shared data, which shows that the seen
			// picture was kept.
			Assert.True(new ScenarioManager(System).Shared.ev.ContainsKey("ev01.png"));
		}

		[Fact]
		public void SceneGalleryReplaysASeenSceneAndComesBack()
		{
			GamePlay.Play("01_main.start");
			GamePlay.Next("おはよう");
			GamePlay.Next("どこへ");
			GamePlay.Until(() => System.Selective.OnSelection && System.Selective.Visible);
			// Picks the choice at 400, 210, which leads to the scene the gallery can later replay.
			GamePlay.Click(400, 210);
			GamePlay.Until(() => GamePlay.MessageText.Contains("屋上"));

			Enter(System.SceneModeFrame);
			Assert.True(Thumb(System.SceneModeFrame, "Scene01").Visible);
			GamePlay.Click(215, 150);
			GamePlay.Until(() => System.CurrentFrame == System.MessageFrame && GamePlay.MessageText.Contains("屋上"));
			// During a replay the scenario's local state is "scene_repeat", and clicking through
			// the scene returns to the scene gallery.
			Assert.Equal("scene_repeat", System.ScenarioManager.Local.state);
			GamePlay.Next("風の中");
			GamePlay.ClickUntil(() => System.CurrentFrame == System.SceneModeFrame);
		}

		[Fact]
		public void BgmRoomPlaysAndStopsItsTracks()
		{
			Enter(System.BGMModeFrame);
			// The first track button starts kisei_bgm02.ogg; the button at 400, 420 stops it and
			// then starts it again.
			GamePlay.Click(240, 155);
			GamePlay.Until(() => System.Bgm.IsPlaying() && System.Bgm.getmeta() == "kisei_bgm02.ogg");
			GamePlay.Click(400, 420);
			GamePlay.Until(() => !System.Bgm.IsPlaying());
			GamePlay.Click(400, 420);
			GamePlay.Until(() => System.Bgm.IsPlaying() && System.Bgm.getmeta() == "kisei_bgm02.ogg");
		}

		[Fact]
		public void ExtraModePlaysItsScenarioAndComesBack()
		{
			Enter(System.TokutenModeFrame);
			GamePlay.Click(270, 290);
			GamePlay.Until(() => System.CurrentFrame == System.MessageFrame && GamePlay.MessageText.Contains("おまけのお話"));
			GamePlay.ClickUntil(() => System.CurrentFrame == System.TokutenModeFrame);
			// The back button returns to the title at once, without waiting for further frames.
			GamePlay.Click(710, 565);
			Assert.Same(System.TitleFrame, System.CurrentFrame);
		}

		[Fact]
		public void StaffRollScrollsUntilAClickThenTheNextSceneGoesOn()
		{
			// The scene plays a movie, waits for it, hides the message window and starts the staff
			// roll at speed 60; the "after" label is where the roll should continue.
			Write("95_roll",
				new object[] { "start", Page("映画の前"),
					new List { Command("command_movie", "src", "op.mpg"), Command("command_wait", "name", "movie"), Command("command_message_state", "visible", false), Command("command_staffroll_begin", "speed", 60.0) } },
				new object[] { "after", Page("ロールの後") });
			GamePlay.Play("95_roll.start");
			GamePlay.ClickUntil(() => System.CurrentFrame == System.StaffRollFrame);
			// Once the roll frame is reached, the movie path is empty.
			Assert.Equal("", Config.Volatile.MoviePath);
			float top = System.StaffRollFrame.RenderSet.Location.Y;
			GamePlay.Frames(10);
			// A smaller Y after ten frames means the roll moved up the screen.
			Assert.True(System.StaffRollFrame.RenderSet.Location.Y < top);
			// next_scene is set before the click so that ending the roll goes on to 95_roll.after.
			System.ScenarioManager.Local.next_scene = "95_roll.after";
			GamePlay.Click(400, 300);
			GamePlay.Until(() => GamePlay.MessageText.Contains("ロールの後"));
		}
	}
}
