/*
 * Wraps a MovieClip as a display-object renderer and forwards resource, frame and animation
 * queries straight to it. The clip is fixed at construction, and the clip's play-complete
 * notifications are passed on through dispatchPlayComplete.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace RallaTo.Engine.Renderers
{
	/// <summary>
	/// Renders a movie clip; its frame animation is the clip's.
	/// </summary>
	public class MovieClipRenderer : DisplayObjectRenderer, IFrameAnimable
	{
		private readonly MovieClip _clip;

		/// <summary>
		/// With no argument, the renderer gets a new, empty MovieClip.
		/// </summary>
		public MovieClipRenderer() : this(new MovieClip())
		{
		}

		public MovieClipRenderer(MovieClipResource resource) : this(new MovieClip(resource))
		{
		}

		public MovieClipRenderer(MovieClip clip) : base(clip)
		{
			_clip = clip;
			// Hooked once, in the constructor that the other two chain to, so every instance
			// reports play completion.
			_clip.animation.onPlayComplete(dispatchPlayComplete);
		}

		public MovieClip clip
		{
			get { return _clip; }
		}

		public MovieClipResource resource
		{
			get { return _clip.resource; }
			set { _clip.resource = value; }
		}

		public int currentFrame
		{
			get { return _clip.currentFrame; }
			set { _clip.currentFrame = value; }
		}

		public override int totalFrames
		{
			get { return _clip.totalFrames; }
		}

		public FrameAnimation animation
		{
			get { return _clip.animation; }
		}
	}
}
