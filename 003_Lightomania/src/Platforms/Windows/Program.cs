using System;
using System.Reflection;
using Lightomania.Data;
using RallaTo.Platforms.Android;
using RallaTo.Services.AppPurchases.Android.PlayMarket;
using RallaTo.Services.GameCenter;
using RallaTo.Services.LocalNotifications.And;
using Stubs.GameCenter;

namespace Lightomania.Platforms.Windows
{
	/// <summary>
	/// The desktop start: "Lightomania [BuildConfig member] [GameConfig field]", for example
	/// "CFG_DEBUG IOS_FREE"; CFG_RELEASE and PLAY_MARKET when not given.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			BuildConfig buildConfig = args.Length > 0 ? Enum.Parse<BuildConfig>(args[0]) : BuildConfig.CFG_RELEASE;
			GameConfig gameConfig = getGameConfig(args.Length > 1 ? args[1] : nameof(GameConfig.PLAY_MARKET));
			// As the Android activity does before the game starts; there is no store key here.
			AppPurchasesApiGoogle.initialize(new AndroidActivityBase(), string.Empty);
			// The reminders' icon: the first icon bound is every reminder's.
			LocalNotificationSettings.bindIcon(1, Android.Resource.Drawable.SymDefAppIcon);
			// The configs with a game center sign in to the local one.
			if (gameConfig.gameCenterEnabled)
				GameCenterApi.setInstance(new LocalGameCenter());
			Application.createInstance(buildConfig, gameConfig);
		}

		/// <summary>
		/// Several configs share one registry name, so the config is found by its field name.
		/// </summary>
		public static GameConfig getGameConfig(string fieldName)
		{
			FieldInfo field = typeof(GameConfig).GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (field == null || field.FieldType != typeof(GameConfig))
			{
				throw new ArgumentException("No GameConfig field " + fieldName);
			}
			return (GameConfig)field.GetValue(null);
		}
	}
}
