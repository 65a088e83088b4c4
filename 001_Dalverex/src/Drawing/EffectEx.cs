/*
 * Wraps a Direct3D9 effect so it survives device resets: FromStream compiles it under the device
 * lock and registers it in Game.Core.Resources, whose UnloadContent and LoadContent forward to
 * OnLostDevice and OnResetDevice; Dispose frees and unregisters it.
 */
using System.IO;
using SlimDX.Direct3D9;
using Dalverex.Collections;

namespace Dalverex.Drawing
{
	/// <summary>
	/// An effect that follows device loss and reset; registers itself with Game.Core.Resources.
	/// </summary>
	public class EffectEx : ManagedResource
	{
		public Effect Effect { get; private set; }

		public static EffectEx FromStream(Stream stream)
		{
			lock (Game.Device)
			{
				var effect = new EffectEx() { Effect = Effect.FromStream(Game.Device, stream, ShaderFlags.None) };
				Game.Core.Resources.Add(effect);
				return effect;
			}
		}

		public override void LoadContent()
		{
			if (Effect != null) Effect.OnResetDevice();
		}

		public override void UnloadContent()
		{
			if (Effect != null) Effect.OnLostDevice();
		}

		public override void Dispose()
		{
			if (Effect != null) Effect.Dispose();
			// With Effect null, later LoadContent or UnloadContent calls do nothing.
			Effect = null;

			Game.Core.Resources.SafeRemove(this);

			base.Dispose();
		}
	}
}
