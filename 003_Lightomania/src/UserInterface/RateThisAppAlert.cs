using RallaTo.Services.AppRating;

namespace Lightomania.UserInterface
{
	/// <summary>
	/// Asks the player to rate the game. Rating opens the store page and stops further prompts;
	/// "later" and "no" leave the prompt to come again.
	/// </summary>
	static class RateThisAppAlert
	{
		public static void show()
		{
			var app = Application.instance;
			var messages = app.data.messages;
			var alert = new RateAppAlert
			{
				title = messages.rateAlertCaption,
				description = messages.rateAlertDescription,
				rateText = messages.rateAlertYes,
				laterText = messages.rateAlertLater,
				cancelText = messages.rateAlertNo
			};
			alert.rateEvent += () =>
			{
				app.data.showRateThisAppAlert = false;
				app.saveLater();
				Navigation.rateApp();
			};
			alert.show();
		}
	}
}
