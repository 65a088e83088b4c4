/*
 * Drives the boot settings form and the options form as a user would, by setting their private
 * controls, found through reflection, and clicking their buttons with PerformClick, all on the
 * window thread. Each test first puts Config.Current at known values, then checks that OK writes
 * the controls back into Config.Current and that Cancel leaves it as it was. A form is loaded with
 * LoadContent and shown before any control is touched. The options tests share OpenAndChange,
 * which sets known values, opens the form and changes one control on most of its pages.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dalverex.Options;
using Xunit;

namespace Dalverex.Tests
{
	[Collection("Game")]
	public class OptionsDialogTests
	{
		/// <summary>
		/// Unlike GamePlay.Field this looks only at the form's own type, and a name it cannot find
		/// gives a null FieldInfo and so a NullReferenceException.
		/// </summary>
		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		[Fact]
		public void BootDialogStartsWithTheChosenModeAndCancelChangesNothing()
		{
			GameHost.Run(() =>
			{
				// Known values make the form's first state checkable: Windowed picks rdbWindowed,
				// 30 picks rdbFrame30, and UseTransition true leaves the inverted "no use" box
				// unchecked.
				Config.Current.ViewMode = WindowViewMode.Windowed;
				Config.Current.BaseFPS = 30;
				Config.Current.UseTransition = true;

				var form = new BootConfigForm();
				form.LoadContent();
				form.Show();
				Assert.True(Field<RadioButton>(form, "rdbWindowed").Checked);
				Assert.True(Field<RadioButton>(form, "rdbFrame30").Checked);
				Assert.False(Field<CheckBox>(form, "cbxNoUseTransition").Checked);
				Field<RadioButton>(form, "rdbFullscreen").Checked = true;
				Field<RadioButton>(form, "rdbFrame60").Checked = true;
				Field<CheckBox>(form, "cbxNoUseTransition").Checked = true;
				// Begin closes the form with OK and writes the choices: full screen, 60 frames per
				// second and transitions off.
				Field<Button>(form, "btnBeginGame").PerformClick();

				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(WindowViewMode.Fullscreen, Config.Current.ViewMode);
				Assert.Equal(60, Config.Current.BaseFPS);
				Assert.False(Config.Current.UseTransition);

				form = new BootConfigForm();
				form.LoadContent();
				form.Show();
				Field<RadioButton>(form, "rdbMaximized").Checked = true;
				Field<RadioButton>(form, "rdbFrame30").Checked = true;
				// The second form is cancelled after changes, so the settings stay as the first
				// form left them.
				Field<Button>(form, "btnCancel").PerformClick();

				Assert.Equal(DialogResult.Cancel, form.DialogResult);
				Assert.Equal(WindowViewMode.Fullscreen, Config.Current.ViewMode);
				Assert.Equal(60, Config.Current.BaseFPS);
				// The view mode is put back to windowed so the shared config does not leave later
				// tests in full screen.
				Config.Current.ViewMode = WindowViewMode.Windowed;
			});
		}

		/// <summary>
		/// Opens the options dialog on settings known beforehand and changes a value on several
		/// pages, as a user would.
		/// </summary>
		static OptionForm OpenAndChange()
		{
			Config.Current.WindowedSize = new Size(800, 600);
			Config.Current.TextWait = 20;
			Config.Current.MessageFrameOpacity = 80;
			Config.Current.CharacterVoices[0].Volume = 100;
			Config.Current.CharacterVoices[0].Muted = false;
			Config.Current.BGMVolume.Muted = false;
			Config.Current.GoAheadWithWheelDown = true;
			Config.CheckUpdated();

			var form = new OptionForm();
			form.LoadContent();
			form.Show();
			var fullscreenPage = Field<Control>(form, "fullscreenPage");
			var textPage = Field<Control>(form, "textPage");
			var charaPanel = Field<CharaPanel[]>(Field<Control>(form, "voicePage"), "charaPanels")[0];
			// The OK test shows how each control maps to a setting: list index 2 gives 960 by 720,
			// text wait 5 gives 10, opacity 10 gives 50, voice volume 8 gives 40, and an unchecked
			// NoMute box sets Muted.
			Field<ListBox>(fullscreenPage, "lbxWindowedSize").SelectedIndex = 2;
			Field<TrackBar>(textPage, "trbTextWait").Value = 5;
			Field<TrackBar>(textPage, "trbMessageFrameOpacity").Value = 10;
			charaPanel.trbVolume.Value = 8;
			charaPanel.cbxVoiceNoMute.Checked = false;
			Field<CheckBox>(Field<Control>(form, "soundPage"), "cbxBGMNoMute").Checked = false;
			Field<CheckBox>(Field<Control>(form, "mousePage"), "cbxGoAheadWithWheelDown").Checked = false;
			return form;
		}

		[Fact]
		public void OptionsOkKeepsChangesOfEveryPageAndRaisesUpdated()
		{
			GameHost.Run(() =>
			{
				var form = OpenAndChange();
				// The counter is hooked up just for the OK click and the CheckUpdated after it,
				// and every change together must raise Updated exactly once.
				int updated = 0;
				EventHandler count = (sender, e) => updated++;
				Config.Updated += count;
				Field<Button>(form, "btnOk").PerformClick();
				Config.CheckUpdated();
				Config.Updated -= count;

				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(1, updated);
				Assert.Equal(new Size(960, 720), Config.Current.WindowedSize);
				Assert.Equal(10, Config.Current.TextWait);
				Assert.Equal(50, Config.Current.MessageFrameOpacity);
				Assert.Equal(40, Config.Current.CharacterVoices[0].Volume);
				Assert.True(Config.Current.CharacterVoices[0].Muted);
				Assert.True(Config.Current.BGMVolume.Muted);
				Assert.False(Config.Current.GoAheadWithWheelDown);
			});
		}

		[Fact]
		public void OptionsCancelLeavesTheSettingsAsTheyWere()
		{
			GameHost.Run(() =>
			{
				var form = OpenAndChange();
				// After Cancel all seven settings are still the values OpenAndChange set before
				// opening the form.
				Field<Button>(form, "btnCancel").PerformClick();
				form.Close();

				Assert.Equal(new Size(800, 600), Config.Current.WindowedSize);
				Assert.Equal(20, Config.Current.TextWait);
				Assert.Equal(80, Config.Current.MessageFrameOpacity);
				Assert.Equal(100, Config.Current.CharacterVoices[0].Volume);
				Assert.False(Config.Current.CharacterVoices[0].Muted);
				Assert.False(Config.Current.BGMVolume.Muted);
				Assert.True(Config.Current.GoAheadWithWheelDown);
			});
		}

		[Fact]
		public void EachTabShowsItsPageAndACustomSizeKeepsTheAspect()
		{
			GameHost.Run(() =>
			{
				var form = new OptionForm();
				form.LoadContent();
				form.Show();
				var tabs = Field<ListBox>(form, "tabList");
				var pages = new[] { "indexPage", "fullscreenPage", "textPage", "soundPage", "voicePage", "mousePage", "runningPage" };
				// The pages array follows the order of tabList, so selecting index i must show
				// only the page at i and hide all the others.
				for (int i = 0; i < pages.Length; i++)
				{
					tabs.SelectedIndex = i;
					foreach (var page in pages)
						Assert.Equal(page == pages[i], Field<Control>(form, page).Visible);
				}

				var fullscreenPage = Field<Control>(form, "fullscreenPage");
				// The width entered as 801 becomes 804, and the height follows as 603: 804 × 3 / 4
				// = 603 keeps the 800 by 600 aspect.
				Field<NumericUpDown>(fullscreenPage, "nudWindowedWidth").Value = 801;
				Assert.Equal(804, Field<NumericUpDown>(fullscreenPage, "nudWindowedWidth").Value);
				Assert.Equal(603, Field<NumericUpDown>(fullscreenPage, "nudWindowedHeight").Value);
				form.Close();
			});
		}
	}
}
