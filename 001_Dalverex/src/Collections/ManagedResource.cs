namespace Dalverex.Collections
{
	/// <summary>
	/// Base of the engine's resources; subclasses register with Game.Core.Resources and call
	/// base.Dispose() at the end of their own Dispose.
	/// </summary>
	public abstract class ManagedResource : IResource
	{
		public bool Disposed { get; private set; }

		public virtual void LoadContent()
		{ }

		public virtual void UnloadContent()
		{ }

		public virtual void Dispose()
		{
			Disposed = true;
		}
	}
}
