/*
 * Counts update ticks since the last touch or reported action, and fires noActivityEvent when the
 * count reaches THRESHOLD. A touch begin from the location's input listener resets the count and
 * fires activityEvent.
 */
using System;
using RallaTo.Common.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location
{
	public class LocationActivityListener : LocController
	{
		public event Action activityEvent;
		public event Action noActivityEvent;

		private int _timer;

		private const int THRESHOLD = 1200;

		protected override void onInitialize()
		{
			isUpdatable = true;

			loc.inputListener.touchBeginEvent += onTouchScreen;
		}

		protected override void onDispose()
		{
			loc.inputListener.touchBeginEvent -= onTouchScreen;
		}

		void onTouchScreen(TouchLocation obj)
		{
			actionHappened();
		}

		protected override void onUpdate()
		{
			_timer++;

			// Uses equality, so the event fires once per idle period while the counter keeps
			// rising.
			if (_timer == THRESHOLD)
			{
				EventUtil.dispatch(noActivityEvent);
			}
		}

		public void forceDispatchEvent()
		{
			// One below THRESHOLD, so the next update reaches it and fires noActivityEvent.
			_timer = THRESHOLD - 1;
		}

		public void actionHappened()
		{
			EventUtil.dispatch(activityEvent);
			_timer = 0;
		}

		public bool noActivity
		{
			get { return _timer >= THRESHOLD; }
		}
	}
}
