using RallaTo.Engine.Renderers;

namespace RallaTo.Display.Utils
{
	/// <summary>
	/// Frame playback of any IFrameAnimable (Sprite, MovieClip and their renderers) through its
	/// FrameAnimation. A renderer given as DisplayObjectRenderer must be one of the animable ones.
	/// </summary>
	public static class AnimationUtil
	{
		/// <summary>
		/// For a renderer known only as a DisplayObjectRenderer (generic, so that an animable
		/// renderer's own type picks this one over the IFrameAnimable overload).
		/// </summary>
		public static void play<T>(T renderer) where T : DisplayObjectRenderer
		{
			play((IFrameAnimable)renderer);
		}

		public static void stop<T>(T renderer) where T : DisplayObjectRenderer
		{
			stop((IFrameAnimable)renderer);
		}

		public static void play(IFrameAnimable target)
		{
			target.animation.play();
		}

		public static void playToEnd(IFrameAnimable target)
		{
			target.animation.playToEnd();
		}

		public static void playReverse(IFrameAnimable target)
		{
			target.animation.playReverse();
		}

		public static void stop(IFrameAnimable target)
		{
			target.animation.stop();
		}

		public static void gotoAndPlay(IFrameAnimable target, int frame)
		{
			target.currentFrame = frame;
			target.animation.play();
		}

		public static void gotoFirstFrame(IFrameAnimable target)
		{
			target.currentFrame = 0;
		}

		public static void gotoLastFrame(IFrameAnimable target)
		{
			target.currentFrame = target.totalFrames - 1;
		}

		/// <summary>
		/// The next frame, from the last back to the first.
		/// </summary>
		public static void gotoNextFrame(IFrameAnimable target)
		{
			target.currentFrame = (target.currentFrame + 1) % target.totalFrames;
		}

		/// <summary>
		/// The previous frame, from the first round to the last.
		/// </summary>
		public static void gotoPrevFrame(IFrameAnimable target)
		{
			target.currentFrame = (target.currentFrame + target.totalFrames - 1) % target.totalFrames;
		}
	}
}
