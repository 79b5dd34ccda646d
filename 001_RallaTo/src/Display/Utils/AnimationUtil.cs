namespace RallaTo.Display.Utils
{
	/// <summary>
	/// Frame playback of any IFrameAnimable (Sprite, MovieClip) through its FrameAnimation.
	/// </summary>
	public static class AnimationUtil
	{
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
