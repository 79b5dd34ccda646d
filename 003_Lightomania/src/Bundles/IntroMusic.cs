using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// The tune played once over the intro.
	/// </summary>
	public class IntroMusic : ContentBundle
	{
		public static readonly MusicResource intro_start = new MusicResource("music/intro_start");
	}
}
