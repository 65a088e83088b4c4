using Dalverex;

namespace caltevia
{
	/// <summary>
	/// Skip mode: on while Config.Volatile.Skipping is Use, which the message window's Skip button
	/// and the host menu set, and not while a choice or the staff roll suspends it.
	/// </summary>
	public class SkipManager
	{
		protected bool allowed = true;
		protected bool suspended;

		public bool Skipping()
		{
			return !suspended && Config.Volatile.Skipping == ConfigState.Use;
		}

		/// <summary>
		/// Voices are not started while skipping.
		/// </summary>
		public bool VoiceSkipping()
		{
			return Skipping();
		}

		/// <summary>
		/// Whether skipping may cut effects short.
		/// </summary>
		public bool AllowSkipping()
		{
			return allowed;
		}

		public void AllowSkipping(bool allow)
		{
			allowed = allow;
		}

		public void EnableSkipping()
		{
			Config.Volatile.Skipping = ConfigState.Use;
		}

		public void DisableSkipping()
		{
			Config.Volatile.Skipping = ConfigState.Unuse;
		}

		public void SuspendSkipping()
		{
			suspended = true;
		}

		public void ResumeSkipping()
		{
			suspended = false;
		}
	}
}
