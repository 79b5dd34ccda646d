using Lightomania.UserInterface;
using RallaTo.Engine.Media;
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// Plays the game's sounds through the application's players: interface sounds on the shared
	/// player, level sounds on the short and long players that pause and stop with the level. All
	/// of them follow the effects mute and volume.
	/// </summary>
	public static class SoundHelper
	{
		private static AppSounds sounds
		{
			get { return Application.instance.sounds; }
		}

		public static void playUi(SoundResource resource, bool loop = false)
		{
			SoundPlayer.instance.play(resource, loop);
		}

		public static void playShort(SoundResource resource, bool loop = false, float pitch = 0)
		{
			sounds.shortEffects.play(resource, loop, pitch);
		}

		public static void playLong(SoundResource resource, bool loop = false)
		{
			sounds.longEffects.play(resource, loop);
		}

		public static void fadeOutAndStop(SoundResource resource, int duration = AppSounds.FADE_OUT_DURATION)
		{
			sounds.fadeOutAndStop(resource, duration);
		}
	}
}
