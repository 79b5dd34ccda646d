using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A sprite frame cut in three across: the ends keep their width, the middle stretches.
	/// </summary>
	public class Slice3HPanel : Slice9Panel
	{
		public Slice3HPanel(SpriteResource resource) : base(resource, 3, 1)
		{
		}
	}
}
