using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using RallaTo.Motion.Properties;

namespace RallaTo.Display
{
	/// <summary>
	/// A node of the display list. A local point p is shown at ((p - anchor) * scale) turned by
	/// rotation (radians) and moved by position, in the parent's space. compositeColor carries
	/// the alpha and brightness of this object and its parents; color is this object's own tint.
	/// </summary>
	public class DisplayObject
	{
		public static readonly FloatProperty<DisplayObject> ALPHA = new FloatProperty<DisplayObject>(o => o.alpha, (o, v) => o.alpha = v);
		public static readonly FloatProperty<DisplayObject> BRIGHTNESS = new FloatProperty<DisplayObject>(o => o.brightness, (o, v) => o.brightness = v);
		public static readonly VectorProperty<DisplayObject> POSITION = new VectorProperty<DisplayObject>(o => o.position, (o, v) => o.position = v);
		public static readonly FloatProperty<DisplayObject> SCALE_XY = new FloatProperty<DisplayObject>(o => o.scaleXY, (o, v) => o.scaleXY = v);
		public static readonly FloatProperty<DisplayObject> WIDTH = new FloatProperty<DisplayObject>(o => o.width, (o, v) => o.width = v);
		public static readonly FloatProperty<DisplayObject> X = new FloatProperty<DisplayObject>(o => o.x, (o, v) => o.x = v);
		public static readonly FloatProperty<DisplayObject> Y = new FloatProperty<DisplayObject>(o => o.y, (o, v) => o.y = v);
		public static readonly FloatProperty<DisplayObject> ROTATION = new FloatProperty<DisplayObject>(o => o.rotation, (o, v) => o.rotation = v);

		/// <summary>
		/// Game ticks each frame of a new frame animation is shown for.
		/// </summary>
		public static int defaultTicksPerFrame = 1;

		public event Action<DisplayObject> addedToStageEvent;
		public event Action<DisplayObject> removedFromStageEvent;

		public DrawOptions drawOptions;
		public string name;

		private Vector2 _position;
		private Vector2 _scale = Vector2.One;
		private float _rotation;
		/// <summary>
		/// The local point that sits at position and that rotation and scale turn around.
		/// </summary>
		public Vector2 anchor;
		private float _alpha = 1f;
		private float _brightness = 1f;
		private Color _color = Color.White;
		private bool _visible = true;
		internal DisplayContainer _parent;
		internal bool _isOnStage;

		private Matrix _compositeMatrix = Matrix.Identity;
		private Vector2 _compositeScale = Vector2.One;
		private float _compositeRotation;
		private Color _compositeColor = Color.White;

		public static Vector2 V(double x, double y)
		{
			return new Vector2((float)x, (float)y);
		}

		private static Rectangle rectFromCorners(Vector2 min, Vector2 max)
		{
			int left = (int)Math.Floor(min.X);
			int top = (int)Math.Floor(min.Y);
			return new Rectangle(left, top, (int)Math.Ceiling(max.X) - left, (int)Math.Ceiling(max.Y) - top);
		}

		#region Properties

		public Vector2 position
		{
			get { return _position; }
			set { _position = value; }
		}

		public float x
		{
			get { return _position.X; }
			set { _position.X = value; }
		}

		public float y
		{
			get { return _position.Y; }
			set { _position.Y = value; }
		}

		public Vector2 scale
		{
			get { return _scale; }
			set { _scale = value; }
		}

		public float scaleX
		{
			get { return _scale.X; }
			set { _scale.X = value; }
		}

		public float scaleY
		{
			get { return _scale.Y; }
			set { _scale.Y = value; }
		}

		/// <summary>
		/// Reads the horizontal scale; writes both.
		/// </summary>
		public float scaleXY
		{
			get { return _scale.X; }
			set { _scale = new Vector2(value, value); }
		}

		public float rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}

		public float alpha
		{
			get { return _alpha; }
			set { _alpha = MathHelper.Clamp(value, 0f, 1f); }
		}

		/// <summary>
		/// Multiplies the RGB of this object and its children: 1 leaves them, 0 makes them black.
		/// </summary>
		public float brightness
		{
			get { return _brightness; }
			set { _brightness = MathHelper.Clamp(value, 0f, 1f); }
		}

		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		public bool visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		/// <summary>
		/// Setting a container adds this object on top of its children; null detaches it.
		/// </summary>
		public DisplayContainer parent
		{
			get { return _parent; }
			set
			{
				if (value == null)
					detachFromContainer();
				else
					value.addChild(this);
			}
		}

		/// <summary>
		/// The frame shown; a plain object has the one frame 0. Sprite and MovieClip have more.
		/// </summary>
		public virtual int currentFrame
		{
			get { return 0; }
			set { }
		}

		public bool isOnStage
		{
			get { return _isOnStage; }
		}

		/// <summary>
		/// Content bounds in this object's own space, before anchor and scale. Empty here.
		/// </summary>
		public virtual Rectangle internalBounds
		{
			get { return Rectangle.Empty; }
		}

		/// <summary>
		/// Bounds in the parent's space, rotation ignored.
		/// </summary>
		public Rectangle getLocalBounds()
		{
			Rectangle b = internalBounds;
			Vector2 min = _position + new Vector2(b.Left - anchor.X, b.Top - anchor.Y) * _scale;
			Vector2 max = _position + new Vector2(b.Right - anchor.X, b.Bottom - anchor.Y) * _scale;
			return rectFromCorners(min, max);
		}

		/// <summary>
		/// Bounds on the screen: the box around the four transformed corners.
		/// </summary>
		public Rectangle getGlobalBounds()
		{
			Rectangle b = internalBounds;
			Vector2 a = localToGlobal(new Vector2(b.Left, b.Top));
			Vector2 c = localToGlobal(new Vector2(b.Right, b.Bottom));
			Vector2 d = localToGlobal(new Vector2(b.Right, b.Top));
			Vector2 e = localToGlobal(new Vector2(b.Left, b.Bottom));
			return rectFromCorners(Vector2.Min(Vector2.Min(a, c), Vector2.Min(d, e)), Vector2.Max(Vector2.Max(a, c), Vector2.Max(d, e)));
		}

		/// <summary>
		/// The scaled size of internalBounds. Setting it changes the scale (nothing when the
		/// content is empty).
		/// </summary>
		public virtual Vector2 size
		{
			get { return internalBounds.sizeVector() * _scale; }
			set
			{
				Vector2 inner = internalBounds.sizeVector();
				if (inner.X != 0)
					_scale.X = value.X / inner.X;
				if (inner.Y != 0)
					_scale.Y = value.Y / inner.Y;
			}
		}

		public float width
		{
			get { return size.X; }
			set { size = new Vector2(value, size.Y); }
		}

		public float height
		{
			get { return size.Y; }
			set { size = new Vector2(size.X, value); }
		}

		public float bottom
		{
			get { return getLocalBounds().Bottom; }
		}

		public Color compositeColor
		{
			get { return _compositeColor; }
		}

		#endregion

		#region Transforms

		internal Matrix localMatrix
		{
			get
			{
				return Matrix.CreateTranslation(-anchor.X, -anchor.Y, 0f) * Matrix.CreateScale(_scale.X, _scale.Y, 1f)
					* Matrix.CreateRotationZ(_rotation) * Matrix.CreateTranslation(_position.X, _position.Y, 0f);
			}
		}

		/// <summary>
		/// This object's space to the screen, walking up the parents now.
		/// </summary>
		internal Matrix getGlobalMatrix()
		{
			Matrix m = localMatrix;
			for (DisplayObject p = _parent; p != null; p = p._parent)
				m *= p.localMatrix;
			return m;
		}

		public Vector2 localToGlobal(Vector2 point)
		{
			return Vector2.Transform(point, getGlobalMatrix());
		}

		public Vector2 globalToLocal(Vector2 point)
		{
			return Vector2.Transform(point, Matrix.Invert(getGlobalMatrix()));
		}

		/// <summary>
		/// The box around a screen rectangle's corners, in this object's space.
		/// </summary>
		public Rectangle globalToLocal(Rectangle rect)
		{
			Matrix m = Matrix.Invert(getGlobalMatrix());
			Vector2 a = Vector2.Transform(new Vector2(rect.Left, rect.Top), m);
			Vector2 b = Vector2.Transform(new Vector2(rect.Right, rect.Bottom), m);
			Vector2 c = Vector2.Transform(new Vector2(rect.Right, rect.Top), m);
			Vector2 d = Vector2.Transform(new Vector2(rect.Left, rect.Bottom), m);
			return rectFromCorners(Vector2.Min(Vector2.Min(a, b), Vector2.Min(c, d)), Vector2.Max(Vector2.Max(a, b), Vector2.Max(c, d)));
		}

		public Vector2 localToLocal(Vector2 point, DisplayObject target)
		{
			return target.globalToLocal(localToGlobal(point));
		}

		/// <summary>
		/// Recomputes the cached screen transform and colour from the parent's cached ones (the
		/// stage does this for every object it draws, parents first).
		/// </summary>
		public void validateCompositeMatrix()
		{
			Color own = new Color(_brightness, _brightness, _brightness, _alpha);
			if (_parent == null)
			{
				_compositeMatrix = localMatrix;
				_compositeScale = _scale;
				_compositeRotation = _rotation;
				_compositeColor = own;
			}
			else
			{
				_compositeMatrix = localMatrix * _parent._compositeMatrix;
				_compositeScale = _scale * _parent._compositeScale;
				_compositeRotation = _rotation + _parent._compositeRotation;
				_compositeColor = ColorUtil.multiply(own, _parent._compositeColor);
			}
		}

		internal Matrix compositeMatrix
		{
			get { return _compositeMatrix; }
		}

		internal Vector2 compositeScale
		{
			get { return _compositeScale; }
		}

		internal float compositeRotation
		{
			get { return _compositeRotation; }
		}

		#endregion

		#region Display list

		public void detachFromContainer()
		{
			if (_parent != null)
				_parent.removeChild(this);
		}

		internal virtual void setOnStage(bool value)
		{
			if (_isOnStage == value)
				return;
			_isOnStage = value;
			if (value)
			{
				if (_enterFrame != null)
					Stage.addEnterFrameObject(this);
				if (addedToStageEvent != null)
					addedToStageEvent(this);
			}
			else
			{
				if (removedFromStageEvent != null)
					removedFromStageEvent(this);
			}
		}

		/// <summary>
		/// Called after the object left its parent.
		/// </summary>
		internal virtual void onDetached()
		{
		}

		/// <summary>
		/// Back to a fresh object's state, for reuse from a pool.
		/// </summary>
		internal void resetDisplayObject()
		{
			_position = Vector2.Zero;
			_scale = Vector2.One;
			_rotation = 0f;
			anchor = Vector2.Zero;
			_alpha = 1f;
			_brightness = 1f;
			_color = Color.White;
			_visible = true;
			drawOptions = null;
			name = null;
			addedToStageEvent = null;
			removedFromStageEvent = null;
			_enterFrame = null;
		}

		/// <summary>
		/// The resource this object shows (null for plain objects).
		/// </summary>
		public virtual IResource getResource()
		{
			return null;
		}

		public virtual void setResource(IResource resource)
		{
			throw new NotSupportedException(GetType().Name + " has no resource");
		}

		#endregion

		#region Enter frame

		private Action _enterFrame;

		/// <summary>
		/// Raised every tick while this object is on stage.
		/// </summary>
		public event Action enterFrameEvent
		{
			add
			{
				_enterFrame += value;
				if (_isOnStage)
					Stage.addEnterFrameObject(this);
			}
			remove { _enterFrame -= value; }
		}

		internal bool hasEnterFrameListeners
		{
			get { return _enterFrame != null; }
		}

		internal void dispatchEnterFrame()
		{
			_enterFrame();
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws own content; the stage calls it with the composite transform valid.
		/// </summary>
		public virtual void draw()
		{
		}

		/// <summary>
		/// Draws a texture region given in the parent's space (like this object's own position,
		/// rotation and scale); origin is in texture pixels.
		/// </summary>
		protected void draw(Texture2D texture, float textureScale, Rectangle sourceRect, Vector2 position, float rotation,
			Vector2 scale, Vector2 origin, Color color, TextureFlip flip)
		{
			if (texture == null)
				return;
			Vector2 worldPos = position;
			Vector2 worldScale = scale * textureScale;
			float worldRotation = rotation;
			if (_parent != null)
			{
				worldPos = Vector2.Transform(position, _parent._compositeMatrix);
				worldScale *= _parent._compositeScale;
				worldRotation += _parent._compositeRotation;
			}
			SpriteEffects effects = SpriteEffects.None;
			if ((flip & TextureFlip.HORIZONTAL) != 0)
				effects |= SpriteEffects.FlipHorizontally;
			if ((flip & TextureFlip.VERTICAL) != 0)
				effects |= SpriteEffects.FlipVertically;
			Stage.drawBatch.spriteBatch.Draw(texture, worldPos, sourceRect, color, worldRotation, origin, worldScale, effects, 0f);
		}

		#endregion
	}
}
