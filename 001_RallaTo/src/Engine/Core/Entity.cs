namespace RallaTo.Engine.Core
{
	/// <summary>
	/// A game object: a component whose behaviour lives in the components added to it.
	/// </summary>
	public class Entity : Component
	{
	}
}
