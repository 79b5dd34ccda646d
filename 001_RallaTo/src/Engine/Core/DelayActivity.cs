using RallaTo.Display;

namespace RallaTo.Engine.Core
{
	/// <summary>
	/// A delay counted in frames by whoever polls it: every read of complete counts one frame,
	/// so a delay polled from onUpdate does not run on while its engine is paused.
	/// </summary>
	public class DelayActivity
	{
		private readonly float _delay;
		private int _frames = -1;
		private int _counted;

		public DelayActivity(float delay)
		{
			_delay = delay;
		}

		public bool complete
		{
			get
			{
				if (_frames < 0)
				{
					_frames = Stage.timeToFrames((int)_delay);
				}
				if (_counted < _frames)
				{
					_counted++;
				}
				return _counted >= _frames;
			}
		}
	}
}
