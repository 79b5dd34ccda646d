using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// The long (looping) sounds behind the play, such as a sleeping character or a walking
	/// ladybug, fade out once the level is won or lost; disabled, it leaves them playing.
	/// </summary>
	public class BackSoundsController : LocController
	{
		private const int FADE_OUT_DURATION = 400;

		private readonly bool _enabled;

		public BackSoundsController(bool enabled)
		{
			_enabled = enabled;
		}

		protected override void onInitialize()
		{
			if (_enabled) loc.gameStateChangeEvent += onGameStateChange;
		}

		protected override void onDispose()
		{
			loc.gameStateChangeEvent -= onGameStateChange;
		}

		private void onGameStateChange()
		{
			if (loc.gameState == GameState.GOAL || loc.gameState == GameState.LOSE)
			{
				app.sounds.longEffects.fadeOutAndStopAll(FADE_OUT_DURATION);
				loc.longEffects.fadeOutAndStopAll(FADE_OUT_DURATION);
			}
		}
	}
}
