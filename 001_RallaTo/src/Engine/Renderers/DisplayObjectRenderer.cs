using System;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;

namespace RallaTo.Engine.Renderers
{
	/// <summary>
	/// Shows a display object in its layer while the renderer is initialized, placed at
	/// renderPosition and turned by renderRotation. Both are shared by reference (an entity hands
	/// its own to its renderers); position and rotation read and write them. The object is
	/// brought up to date after every update of the renderer.
	/// </summary>
	public class DisplayObjectRenderer : Component
	{
		private DisplayObject _displayObject;
		private DisplayContainer _layer;
		private DisplayContainer _attachedTo;
		private Position _renderPosition = new Position(0, 0);
		private Rotation _renderRotation = new Rotation();
		private Vector2 _scale = Vector2.One;
		private bool _visible = true;

		/// <summary>
		/// Called with this renderer when its frame animation has played to the end.
		/// </summary>
		public Action<DisplayObjectRenderer> playCompleteHandler;

		public DisplayObjectRenderer()
		{
			isUpdatable = true;
		}

		protected DisplayObjectRenderer(DisplayObject displayObject) : this()
		{
			_displayObject = displayObject;
		}

		public DisplayObject displayObject
		{
			get { return _displayObject; }
			set
			{
				if (_displayObject == value)
				{
					return;
				}
				detach();
				_displayObject = value;
				attach();
			}
		}

		public DisplayContainer layer
		{
			get { return _layer; }
			set
			{
				_layer = value;
				attach();
			}
		}

		public Position renderPosition
		{
			get { return _renderPosition; }
			set
			{
				_renderPosition = value;
				apply();
			}
		}

		public Rotation renderRotation
		{
			get { return _renderRotation; }
			set
			{
				_renderRotation = value;
				apply();
			}
		}

		public Vector2 position
		{
			get { return _renderPosition.vector; }
			set
			{
				_renderPosition.vector = value;
				apply();
			}
		}

		public float rotation
		{
			get { return (float)_renderRotation.angle; }
			set
			{
				_renderRotation.angle = value;
				apply();
			}
		}

		public float scaleX
		{
			get { return _scale.X; }
			set
			{
				_scale.X = value;
				apply();
			}
		}

		public float scaleY
		{
			get { return _scale.Y; }
			set
			{
				_scale.Y = value;
				apply();
			}
		}

		public float scaleXY
		{
			get { return _scale.X; }
			set
			{
				_scale = new Vector2(value, value);
				apply();
			}
		}

		public bool visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				apply();
			}
		}

		public virtual int totalFrames
		{
			get { return 1; }
		}

		/// <summary>
		/// Sets the action called when the animation has played to the end.
		/// </summary>
		public void onPlayComplete(Action<DisplayObjectRenderer> handler)
		{
			playCompleteHandler = handler;
		}

		protected void dispatchPlayComplete()
		{
			EventUtil.dispatch(playCompleteHandler, this);
		}

		public void bringToTop()
		{
			if (_displayObject != null && _displayObject.parent != null)
			{
				_displayObject.parent.setChildIndex(_displayObject, _displayObject.parent.numChildren - 1);
			}
		}

		public void sendToBack()
		{
			if (_displayObject != null && _displayObject.parent != null)
			{
				_displayObject.parent.setChildIndex(_displayObject, 0);
			}
		}

		internal override void initialize(Core.Engine engine)
		{
			base.initialize(engine);
			attach();
		}

		internal override void dispose()
		{
			base.dispose();
			detach();
		}

		internal override void update()
		{
			base.update();
			apply();
		}

		private void attach()
		{
			if (!isInitialized || _displayObject == null)
			{
				return;
			}
			if (_layer == null)
			{
				detach();
				return;
			}
			apply();
			if (_displayObject.parent != _layer)
			{
				_layer.addChild(_displayObject);
			}
			_attachedTo = _layer;
		}

		private void detach()
		{
			if (_displayObject != null && _attachedTo != null && _displayObject.parent == _attachedTo)
			{
				_displayObject.detachFromContainer();
			}
			_attachedTo = null;
		}

		private void apply()
		{
			if (_displayObject == null)
			{
				return;
			}
			if (_renderPosition != null)
			{
				_displayObject.position = _renderPosition.vector;
			}
			if (_renderRotation != null)
			{
				_displayObject.rotation = (float)_renderRotation.angle;
			}
			_displayObject.scale = _scale;
			_displayObject.visible = _visible;
		}
	}
}
