/*
 * Holds game components and forwards each frame's Update and Draw calls to every item in insertion
 * order.
 */
using System.Collections.ObjectModel;

namespace Dalverex.Collections
{
	public class GameComponentCollection : Collection<IGameComponent>
	{
		public GameComponentCollection()
		{ }

		public void Update(GameTime gameTime)
		{
			foreach (var item in this.Items)
				item.Update(gameTime);
		}
		public void Draw()
		{
			foreach (var item in this.Items)
				item.Draw();
		}
	}
}
