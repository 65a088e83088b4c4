/*
 * Runs a music-room screen on top of the CG-mode frame: numbered buttons choose a track file name,
 * and a Play button starts or stops that track through the system BGM player. The chosen name is
 * kept in current. EnterMode empties it, so Play starts nothing until a numbered button has been
 * pressed. While the screen is open, save and load are disabled and returning to the title is
 * allowed.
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
	public class BGMModeFrame : CGModeFrame
	{
		protected string current;
		
		public BGMModeFrame(CalteviaSystem system) : base(system)
		{
			current = string.Empty;
			InitAdditional();
		}
		
		public override void InitEventHandlers()
		{
			// Buttons "01" to "10" call OnChange with the same number, so "07" selects track 7.
			EventHandlers = new Hash() {
				{"ToTitle", 	new CompilerGenerated.ay(OnExit)},
				{"ToScene", 	new CompilerGenerated.ay(OnScene)},
				{"ToCG",	new CompilerGenerated.ay(OnCg)},
				{"01",	new CompilerGenerated.ay(delegate() { OnChange(1); })},
				{"02",	new CompilerGenerated.ay(delegate() { OnChange(2); })},
				{"03",	new CompilerGenerated.ay(delegate() { OnChange(3); })},
				{"04",	new CompilerGenerated.ay(delegate() { OnChange(4); })},
				{"05",	new CompilerGenerated.ay(delegate() { OnChange(5); })},
				{"06",	new CompilerGenerated.ay(delegate() { OnChange(6); })},
				{"07",	new CompilerGenerated.ay(delegate() { OnChange(7); })},
				{"08",	new CompilerGenerated.ay(delegate() { OnChange(8); })},
				{"09",	new CompilerGenerated.ay(delegate() { OnChange(9); })},
				{"10",	new CompilerGenerated.ay(delegate() { OnChange(10); })},
				{"Play",	new CompilerGenerated.ay(OnPlayStop)},
			};
		}
		
		public override void ChangeThumbButtonEnable()
		{
		}
		
		public override SheetParams GetMyConfig()
		{
			return app.config.BGMModeFrame;
		}
		
		public void OnChange(int place)
		{
			CalteviaTrace.Info(string.Format("BGMModeFrame.OnChange: kisei_bgm{0:D2}", place));
			// {0:D2} pads the number to two digits, so place 3 becomes kisei_bgm03.ogg, the name
			// OnPlay passes to the BGM player.
			current = string.Format("kisei_bgm{0:D2}.ogg", place);
			Console.WriteLine(hover_button);
			// All button states are switched while holding system.PresentSync, so the set changes
			// without interleaving with other holders of that lock. The button whose name matches
			// hover_button is disabled and every other one is made inactive.
			lock (system.PresentSync) {
				foreach (Button button in Buttons) {
					if (button.name == hover_button) {
						button.State = button.DisableState;
					} else {
						button.State = button.InactiveState;
					}					
				}
			}
			OnPlay();
		}
		
		public void OnPlay()
		{
			if (!string.IsNullOrEmpty(current))
				system.Bgm.Start(current);
		}
		
		public void OnStop()
		{
			system.Bgm.Stop();
		}
		
		/// <summary>
		/// The toggle asks the player whether anything is playing rather than checking current.
		/// </summary>
		public void OnPlayStop()
		{
			if (system.Bgm.IsPlaying()) {
				OnStop();
			} else {
				OnPlay();
			}
		}
		
		
		public override void EnterMode()
		{
			current = string.Empty;
			this.ResetTexture();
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
		
	}
}
