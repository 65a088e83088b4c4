namespace dalverex
{
	/// <summary>
	/// A part of the game that CalteviaSystem updates and draws each frame; frames, layers and
	/// sounds all are.
	/// </summary>
	public interface IDrawable
	{
		void update();
		void draw();
		void next_status();
		void updateconfig();
		void shutdown();
		bool call_updater();
		void cancel_updater();
		DrawableState State { get; set; }
	}

	/// <summary>
	/// How far a drawable takes part: a sheet draws from Activated on and takes input only at
	/// Editable.
	/// </summary>
	public enum DrawableState
	{
		None = 0,
		Activated = 1,
		Updatable = 2,
		Editable = 3,
	}
}
