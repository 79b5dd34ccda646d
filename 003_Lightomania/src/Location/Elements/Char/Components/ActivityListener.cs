/*
 * Counts frames for one character and raises delayActivityEvent once a random idle period of 4 to
 * 15 seconds, converted to frames, passes. dispatchActivity, also triggered by the location-wide
 * listener, restarts the count with a newly drawn period and raises activityEvent.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using Lightomania.Location.Elements.Char.States;

namespace Lightomania.Location.Elements.Char.Components
{
	public class ActivityListener : CharController
	{
		private const int MIN_DELAY_TIME = 4000; // Миллисекунд
		private const int MAX_DELAY_TIME = 15000; // Миллисекунд
		
		private int _timer;
		private int _delayTime;
		
		public ActivityListener()
		{
		}
		
		public event System.Action activityEvent;
		public event System.Action delayActivityEvent;

		protected override void onInitialize()
		{
			int time = RandomUtil.randomInt(MIN_DELAY_TIME, MAX_DELAY_TIME);
			_delayTime = Stage.timeToFrames(time);
			isUpdatable = true;
			loc.activityListener.activityEvent += dispatchActivity;
		}
		
		protected override void onDispose()
		{
			loc.activityListener.activityEvent -= dispatchActivity;
		}
		
		/// <summary>
		/// After a delay event the timer resets but no new period is drawn, so the event repeats
		/// every _delayTime frames until activity happens.
		/// </summary>
		protected override void onUpdate()
		{
			_timer ++;
			if(_timer == _delayTime)
			{
				dispatchDelayActivity();
			}
		}
		
		/// <summary>
		/// Only lengthens the period, and the period still counts from the last reset. With
		/// _delayTime 300, a request worth 200 frames leaves it at 300.
		/// </summary>
		public void continueDelayTimeMilliseconds(int time)
		{
			int frames = Stage.timeToFrames(time);
			_delayTime = System.Math.Max(_delayTime, frames);
		}

		public void continueDelayTimeFrmes(int time)
		{
			_delayTime = System.Math.Max(_delayTime, time);
		}

		public void dispatchActivity()
		{
			_timer = 0;
			int time = RandomUtil.randomInt(MIN_DELAY_TIME, MAX_DELAY_TIME);
			_delayTime = Stage.timeToFrames(time);
			
			EventUtil.dispatch(activityEvent);
		}

		public void dispatchDelayActivity()
		{
			_timer = 0;
			EventUtil.dispatch(delayActivityEvent);
		}
		
	}
}
