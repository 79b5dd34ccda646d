using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A sprite frame cut in three down: the ends keep their height, the middle stretches.
	/// </summary>
	public class Slice3VPanel : Slice9Panel
	{
		public Slice3VPanel(SpriteResource resource) : base(resource, 1, 3)
		{
		}
	}
}
