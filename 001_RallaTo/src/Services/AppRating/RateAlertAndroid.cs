/*
 * Shows the rate-the-app prompt as a native Android dialog on the main activity. The dialog has a
 * centered description and three buttons stacked vertically. Each button dismisses the dialog and
 * queues the matching RateAppAlert dispatch through Stage.addEvent, so the alert's handlers run as
 * a stage event and not inside the Android click handler.
 */
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Views;
using RallaTo.Platforms.Android;
using RallaTo.Display;

namespace RallaTo.Services.AppRating
{
	public class RateAlertAndroid : IRateAlertImpl
	{
		public RateAlertAndroid()
		{
		}

		public void show(RateAppAlert alert)
		{
			var activity = AndroidPlatform.mainActivity;
			var dialog = new Dialog(activity);
			dialog.SetTitle(alert.title);

			var contentLayout = new LinearLayout(activity);
			contentLayout.Orientation = Orientation.Vertical;

			var descriptionText = new TextView(activity);
			descriptionText.Text = alert.description;
			descriptionText.Gravity = GravityFlags.Center;
			// A fixed 240 px text width with bottom padding to separate the description from the
			// buttons.
			descriptionText.SetWidth(240);
			descriptionText.SetPadding(4, 0, 4, 10);
			contentLayout.AddView(descriptionText);

			var rateButton = new Button(activity);
			rateButton.Text = alert.rateText;
			rateButton.Click += (sender, args) =>
			{
				dialog.Dismiss();
				Stage.addEvent(alert.dispatchRate);
			};
			contentLayout.AddView(rateButton);

			var laterButton = new Button(activity);
			laterButton.Text = alert.laterText;
			laterButton.Click += (sender, args) =>
			{
				dialog.Dismiss();
				Stage.addEvent(alert.dispatchLater);
			};
			contentLayout.AddView(laterButton);

			var cancelButton = new Button(activity);
			cancelButton.Text = alert.cancelText;
			cancelButton.Click += (sender, args) =>
			{
				dialog.Dismiss();
				Stage.addEvent(alert.dispatchCancel);
			};
			contentLayout.AddView(cancelButton);

			dialog.SetContentView(contentLayout);
			dialog.Show();
		}
	}
}
