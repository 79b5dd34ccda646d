using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// The logo shown by the preloader screen, before any other bundle is loaded.
	/// </summary>
	public class PreloaderBundle : ContentBundle
	{
		public static readonly SpriteResource cyvotix_logo = new SpriteResource("ui/PreloaderBundle/cyvotix_logo");
	}
}
