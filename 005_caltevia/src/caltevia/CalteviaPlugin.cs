using Dalverex;
using Dalverex.Forms;
using Dalverex.Plugin;
using Dalverex.Scripting;

namespace caltevia
{
	/// <summary>
	/// The game as the host loads it from Dalverex.Plugin.dll.
	/// </summary>
	public class CalteviaPlugin : IPlugin
	{
		public MainFrame Window { get; set; }

		public CalteviaSystem System { get; private set; }

		/// <summary>
		/// Comes before the device exists, so nothing is drawn or loaded here.
		/// </summary>
		public void GetMessage()
		{
			CalteviaTrace.Info("CalteviaPlugin.GetMessage!");
		}

		/// <summary>
		/// Builds the game, joins it to the engine's loop and returns once the opening has its
		/// first pictures ready.
		/// </summary>
		public void InitializeComponent()
		{
			System = new CalteviaSystem();
			Game.Core.Components.Add(System);
			System.Start();
			System.ScenarioManager.autoresetevent.WaitOne();
		}

		public void ShutdownComponent()
		{
			Game.Core.Components.Remove(System);
			System.Shutdown();
		}
	}
}
