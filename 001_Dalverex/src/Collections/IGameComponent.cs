namespace Dalverex.Collections
{
	/// <summary>
	/// A part of the game that GameComponentCollection updates and draws every frame.
	/// </summary>
	public interface IGameComponent
	{
		void Update(GameTime gameTime);
		void Draw();
	}
}
