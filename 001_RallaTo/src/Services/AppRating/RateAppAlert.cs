/*
 * Holds the texts and outcome events of a rate-the-app prompt and always shows it through the
 * Android implementation.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Platforms.Android;

namespace RallaTo.Services.AppRating
{
	public class RateAppAlert
	{
		public event Action rateEvent;
		public event Action laterEvent;
		public event Action cancelEvent;
		public event Action completeEvent;

		public string title = "Rate Title";
		public string description = "Rate Description";
		public string rateText = "Rate";
		public string laterText = "Later";
		public string cancelText = "Cancel";

		public RateAppAlert()
		{
		}

		public void show()
		{
			var rateImpl = new RateAlertAndroid();
			rateImpl.show(this);
		}

		internal void dispatchRate()
		{
			// Each dispatch raises its own outcome event first, then completeEvent, so completion
			// handlers run after the choice-specific ones.
			rateEvent.dispatch();
			completeEvent.dispatch();
		}

		internal void dispatchLater()
		{
			laterEvent.dispatch();
			completeEvent.dispatch();
		}

		internal void dispatchCancel()
		{
			cancelEvent.dispatch();
			completeEvent.dispatch();
		}
	}
}
