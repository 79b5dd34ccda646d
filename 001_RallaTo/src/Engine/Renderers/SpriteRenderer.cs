/*
 * Wraps a new Sprite that the base constructor receives and that is read back from displayObject.
 * Resource, frame, size and width are forwarded to that sprite. The sprite's play-complete
 * notifications are passed on through dispatchPlayComplete.
 */
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace RallaTo.Engine.Renderers
{
	/// <summary>
	/// Renders a sprite; its frame animation is the sprite's.
	/// </summary>
	public class SpriteRenderer : DisplayObjectRenderer, IFrameAnimable
	{
		private readonly Sprite _sprite;

		public SpriteRenderer() : this(null)
		{
		}

		public SpriteRenderer(SpriteResource resource) : base(new Sprite())
		{
			// The cast holds because this constructor gave the base a new Sprite.
			_sprite = (Sprite)displayObject;
			// A null resource, as from the parameterless constructor, leaves the sprite without
			// one.
			if (resource != null)
			{
				_sprite.resource = resource;
			}
			_sprite.animation.onPlayComplete(dispatchPlayComplete);
		}

		public SpriteRenderer(SpriteResource resource, DisplayContainer layer) : this(resource)
		{
			// The layer is set after the chained constructor, so the sprite already has its
			// resource by then.
			this.layer = layer;
		}

		public Sprite sprite
		{
			get { return _sprite; }
		}

		public SpriteResource resource
		{
			get { return _sprite.resource; }
			set { _sprite.resource = value; }
		}

		public int currentFrame
		{
			get { return _sprite.currentFrame; }
			set { _sprite.currentFrame = value; }
		}

		public override int totalFrames
		{
			get { return _sprite.totalFrames; }
		}

		public FrameAnimation animation
		{
			get { return _sprite.animation; }
		}

		public Vector2 size
		{
			get { return _sprite.size; }
		}

		public float width
		{
			get { return _sprite.width; }
			set { _sprite.width = value; }
		}
	}
}
