namespace caltevia.frame
{
	public partial class ThumbButtons
	{
		/// <summary>
		/// The parent being built on this thread. The parent field takes it before the BaseFrame
		/// constructor calls InitEventHandlers and GetMyConfig, which read it.
		/// </summary>
		[System.ThreadStatic]
		static CGModeFrame building;

		public ThumbButtons(CGModeFrame parent) : this(building = parent, 0)
		{
		}

		ThumbButtons(CGModeFrame parent, int unused) : base(parent.system)
		{
		}
	}
}
