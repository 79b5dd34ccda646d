using System;
using System.Collections.Generic;

namespace RallaTo.Display
{
	/// <summary>
	/// Frame playback of a Sprite or MovieClip, advanced by the stage every tick while the target
	/// is on stage (playing resumes when it comes back): one frame every ticksPerFrame ticks. play loops; playToEnd stops on the last
	/// frame and playReverse on the first, then the complete actions run.
	/// </summary>
	public class FrameAnimation
	{
		internal readonly DisplayObject target;
		private readonly IFrameAnimable _animable;
		private Dictionary<int, Action> _frameActions;
		private Action _completeActions;
		private int _ticks;
		private int _direction = 1;
		private bool _loop;
		private bool _isPlaying;
		public int ticksPerFrame = DisplayObject.defaultTicksPerFrame;

		public FrameAnimation(DisplayObject target)
		{
			this.target = target;
			_animable = (IFrameAnimable)target;
			target.addedToStageEvent += onTargetAdded;
		}

		private void onTargetAdded(DisplayObject displayObject)
		{
			if (_isPlaying)
				Stage.addAnimation(this);
		}

		public bool isPlaying
		{
			get { return _isPlaying; }
		}

		public void play()
		{
			start(1, true);
		}

		public void playToEnd()
		{
			start(1, false);
		}

		public void playReverse()
		{
			start(-1, false);
		}

		public void stop()
		{
			_isPlaying = false;
		}

		private void start(int direction, bool loop)
		{
			_direction = direction;
			_loop = loop;
			_ticks = 0;
			_isPlaying = true;
			if (target.isOnStage)
				Stage.addAnimation(this);
		}

		public void onPlayComplete(Action action)
		{
			_completeActions += action;
		}

		public void setFrameAction(int frame, Action action)
		{
			if (_frameActions == null)
				_frameActions = new Dictionary<int, Action>();
			_frameActions[frame] = action;
		}

		/// <summary>
		/// One tick: moves a frame when ticksPerFrame ticks have passed.
		/// </summary>
		internal void update()
		{
			if (++_ticks < ticksPerFrame)
				return;
			_ticks = 0;
			int total = _animable.totalFrames;
			int frame = _animable.currentFrame;
			int last = _direction > 0 ? total - 1 : 0;
			if (frame == last)
			{
				if (!_loop)
				{
					complete();
					return;
				}
				frame = _direction > 0 ? 0 : total - 1;
			}
			else
			{
				frame += _direction;
			}
			_animable.currentFrame = frame;
			Action action;
			if (_frameActions != null && _frameActions.TryGetValue(frame, out action))
				action();
			if (!_loop && frame == last)
				complete();
		}

		private void complete()
		{
			_isPlaying = false;
			if (_completeActions != null)
				_completeActions();
		}
	}
}
