using System.Drawing;
using SlimDX.Direct3D9;

namespace Dalverex.Drawing
{
	/// <summary>
	/// Fills the game area, or the whole RenderTarget, with ClearColor.
	/// </summary>
	public class ClearRenderSet : RenderSet
	{
		public Color ClearColor { get; set; }

		/// <summary>
		/// Kept for the caller; Draw clears either way.
		/// </summary>
		public bool Cleared { get; set; }

		/// <summary>
		/// Runs with the viewport or render target that Draw has set.
		/// </summary>
		protected override void DrawWithPrepareEffectParam()
		{
			Game.Device.Clear(ClearFlags.Target, ClearColor.ToArgb(), 1f, 0);
		}
	}
}
