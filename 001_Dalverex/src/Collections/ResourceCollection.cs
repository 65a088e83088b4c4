using System.Collections.ObjectModel;
using System.Linq;
using Dalverex.Drawing;

namespace Dalverex.Collections
{
	/// <summary>
	/// Every live resource of the game (Game.Resources). Resources add themselves when built and
	/// remove themselves when disposed, from any thread, so each call locks the collection.
	/// </summary>
	public class ResourceCollection : Collection<IResource>
	{
		public new void Add(IResource item)
		{
			lock (this)
				base.Add(item);
		}

		/// <summary>
		/// Removes the item if it is still held; an item removed before is ignored.
		/// </summary>
		public void SafeRemove(IResource item)
		{
			lock (this)
				Remove(item);
		}

		/// <summary>
		/// After a device reset.
		/// </summary>
		public void LoadContent()
		{
			foreach (var item in Snapshot())
				item.LoadContent();
		}

		/// <summary>
		/// Before a device reset.
		/// </summary>
		public void UnloadContent()
		{
			foreach (var item in Snapshot())
				item.UnloadContent();
		}

		/// <summary>
		/// Frees video memory: every texture is released and rebuilt by UserReload when next used.
		/// </summary>
		public void UserUnload()
		{
			foreach (var texture in Snapshot().OfType<TextureEx>())
				texture.UserUnload();
		}

		/// <summary>
		/// Disposes every resource still held, at the game's end.
		/// </summary>
		public void DisposeAll()
		{
			foreach (var item in Snapshot())
				item.Dispose();
		}

		IResource[] Snapshot()
		{
			lock (this)
				return this.ToArray();
		}
	}
}
