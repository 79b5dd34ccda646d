using RallaTo.Display;

namespace RallaTo.Engine.Core
{
	/// <summary>
	/// A repeating timer counted in frames by whoever polls it: every read of tick counts one
	/// frame, and tick is true on each read that ends an interval, at most repeatCount times.
	/// </summary>
	public class TimerActivity
	{
		private readonly int _interval;
		private readonly int _repeatCount;
		private int _frames = -1;
		private int _counted;
		private int _ticks;

		public TimerActivity(int interval, int repeatCount)
		{
			_interval = interval;
			_repeatCount = repeatCount;
		}

		public bool tick
		{
			get
			{
				if (_ticks >= _repeatCount)
				{
					return false;
				}
				if (_frames < 0)
				{
					_frames = System.Math.Max(1, Stage.timeToFrames(_interval));
				}
				if (++_counted < _frames)
				{
					return false;
				}
				_counted = 0;
				_ticks++;
				return true;
			}
		}
	}
}
