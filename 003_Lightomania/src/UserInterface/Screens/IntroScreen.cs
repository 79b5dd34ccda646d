/*
 * Plays the intro clip once with its own music, then starts the first level set in gameConfig. The
 * skip button leads to the same completion and fades out 40 frames before the clip ends. Removing
 * the screen stops the clip.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;

namespace Lightomania.UserInterface.Screens
{
	internal class IntroScreen : AppScreen
	{
		public IntroScreen ()
		{
			bundles = AppBundles.introBundles;
		}

		protected override void applyMusic ()
		{
			app.music.playOnce (IntroMusic.intro_start);
		}

		private MovieClip _introClip;

		protected override void onAdd ()
		{
			base.onAdd ();
			construct ();
		}

		private void construct ()
		{
			_introClip = new MovieClip (IntroBundle.intro_scene_2);
			_introClip.parent = this;
			_introClip.ticksPerFrame = 1;
			_introClip.playToEnd ();
			// Offset (size.X - 768) / 2 centres a 768-wide clip; with size.X 1024, x is 128.
			_introClip.position = V ((size.X - 768) * 0.5f, 0);
			_introClip.onPlayComplete (complete);

			var skipButton = new LightomaniaIconButton (this, CommonBundle.button_back, CommonBundle.icon_next);
			skipButton.clickAction = () => complete ();

			_introClip.setFrameAction (_introClip.totalFrames - 40, () => {
				skipButton.tweenSelf (400, DisplayObject.ALPHA, 0);
			});

			skipButton.position = V (size.X - skipButton.width, size.Y - skipButton.height);
		}

		protected override void onRemove ()
		{
			stopPlaying ();
		}

		private void stopPlaying ()
		{
			_introClip.stop ();
		}

		/// <summary>
		/// The optional parameter lets this serve as the play-complete callback and as the skip
		/// action.
		/// </summary>
		private void complete (DisplayObject clip = null)
		{
			stopPlaying ();
			// The X and Y of firstLevel are cast to the two level indices.
			Navigation.playLevel ((int)AppContext.app.gameConfig.firstLevel.X, (int)AppContext.app.gameConfig.firstLevel.Y, Navigation.Transitions.LOADING);
		}
	}
}
