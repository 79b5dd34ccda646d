using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// Main menu background and play button.
	/// </summary>
	public class MainMenuBundle : ContentBundle
	{
		public static readonly SpriteResource back = new SpriteResource("ui/MainMenuBundle/back");
		public static readonly SpriteResource button_play = new SpriteResource("ui/MainMenuBundle/button_play");
	}
}
