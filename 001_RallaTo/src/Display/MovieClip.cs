using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.Display
{
	/// <summary>
	/// A container whose children come from a MovieClipResource (or a subclass's
	/// constructInstances) and stand, in each frame, where the resource places them. Children
	/// added later by code are not moved by frames. Clips from getFromPool go back to the pool
	/// when they leave their container.
	/// </summary>
	public class MovieClip : DisplayContainer, IFrameAnimable
	{
		private static readonly Stack<MovieClip> _pool = new Stack<MovieClip>();

		private MovieClipResource _resource;
		private DisplayObject[] _instances = new DisplayObject[0];
		private int _currentFrame;
		private FrameAnimation _animation;
		private bool _isPooled;

		public MovieClip()
		{
		}

		public MovieClip(MovieClipResource resource)
		{
			this.resource = resource;
		}

		public static void initPool(int count)
		{
			if (!ObjectPool.globalEnabled)
				return;
			for (int i = 0; i < count; i++)
				_pool.Push(new MovieClip());
		}

		public static MovieClip getFromPool(MovieClipResource resource)
		{
			var clip = ObjectPool.globalEnabled && _pool.Count > 0 ? _pool.Pop() : new MovieClip();
			clip._isPooled = ObjectPool.globalEnabled;
			clip.resource = resource;
			return clip;
		}

		internal override void onDetached()
		{
			if (!_isPooled)
				return;
			_isPooled = false;
			if (_animation != null)
				_animation.stop();
			_animation = null;
			removeChildren();
			_instances = new DisplayObject[0];
			_resource = null;
			_currentFrame = 0;
			enabled = true;
			resetDisplayObject();
			_pool.Push(this);
		}

		/// <summary>
		/// Setting a resource rebuilds the children and shows its first frame.
		/// </summary>
		public MovieClipResource resource
		{
			get { return _resource; }
			set
			{
				foreach (var instance in _instances)
				{
					if (instance.parent == this)
						removeChild(instance);
				}
				_resource = value;
				_currentFrame = 0;
				_instances = value != null ? constructInstances() : new DisplayObject[0];
				for (int i = 0; i < _instances.Length; i++)
					addChildAt(_instances[i], i);
				applyFrame();
			}
		}

		/// <summary>
		/// The first child with this name, or null.
		/// </summary>
		public DisplayObject this[string name]
		{
			get { return children.Find(child => child.name == name); }
		}

		public override IResource getResource()
		{
			return _resource;
		}

		public override void setResource(IResource resource)
		{
			this.resource = (MovieClipResource)resource;
		}

		/// <summary>
		/// The children, in the order the resource's frames place them. By default one per
		/// instance of the resource, made from the resource it names.
		/// </summary>
		protected virtual DisplayObject[] constructInstances()
		{
			var infos = _resource.instances;
			var result = new DisplayObject[infos.Length];
			for (int i = 0; i < infos.Length; i++)
			{
				result[i] = _resource.getDependency(infos[i].resourceNum).createDisplayObject();
				result[i].name = infos[i].name;
			}
			return result;
		}

		public int totalFrames
		{
			get { return _resource != null ? _resource.totalFrames : 1; }
		}

		/// <summary>
		/// A frame past either end is clamped to the first or last.
		/// </summary>
		public override int currentFrame
		{
			get { return _currentFrame; }
			set
			{
				int frame = MathHelper.Clamp(value, 0, totalFrames - 1);
				if (frame == _currentFrame)
					return;
				_currentFrame = frame;
				applyFrame();
			}
		}

		private void applyFrame()
		{
			if (_resource == null)
				return;
			var places = _resource.frames[_currentFrame];
			for (int i = 0; i < _instances.Length && i < places.Length; i++)
			{
				var instance = _instances[i];
				instance.position = places[i].position;
				instance.rotation = places[i].rotation;
				instance.scale = places[i].scale;
			}
		}

		public FrameAnimation animation
		{
			get { return _animation ?? (_animation = new FrameAnimation(this)); }
		}

		public int ticksPerFrame
		{
			get { return animation.ticksPerFrame; }
			set { animation.ticksPerFrame = value; }
		}

		public void play()
		{
			animation.play();
		}

		public void playToEnd()
		{
			animation.playToEnd();
		}

		public void stop()
		{
			animation.stop();
		}

		public void gotoRandomFrame()
		{
			currentFrame = RandomUtil.randomInt(0, totalFrames - 1);
		}

		/// <summary>
		/// action gets this clip when play reaches the end.
		/// </summary>
		public void onPlayComplete(Action<DisplayObject> action)
		{
			animation.onPlayComplete(() => action(this));
		}

		public void setFrameAction(int frame, Action action)
		{
			animation.setFrameAction(frame, action);
		}
	}
}
