using System;

namespace Dalverex.Collections
{
	/// <summary>
	/// A device resource that Game.Core.Resources unloads and reloads around a device reset.
	/// </summary>
	public interface IResource : IDisposable
	{
		void LoadContent();
		void UnloadContent();
	}
}
