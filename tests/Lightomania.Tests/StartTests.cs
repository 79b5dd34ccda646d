using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.Widget;
using Lightomania.Data;
using Lightomania.Platforms.Windows;
using Lightomania.UserInterface;
using Lightomania.UserInterface.Screens;
using RallaTo.Platforms.Android;
using RallaTo.UserInterface;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// The program runs once per test process on the test stage. Each test of the program shows its
	/// screen and hides it again when done, so it draws nothing under the other tests.
	/// </summary>
	[Collection("Program")]
	public class StartTests : IDisposable {
		private static readonly object _lock = new object();
		private static bool _reachedMainMenu;

		public StartTests() {
			startProgram();
		}

		public void Dispose() {
			showProgram(false);
		}

		/// <summary>
		/// Starts the program once, as Program.Main does with no arguments (a release start), waits
		/// for the main menu and shows the current screen.
		/// </summary>
		public static void startProgram() {
			lock (_lock) {
				if (Application.instance == null) {
					// The platform's asset path (../../../../content/Content) is relative to the
					// program's output folder; the test output's parent folder lies as deep.
					Directory.SetCurrentDirectory(Path.Combine(System.AppContext.BaseDirectory, ".."));
					TestHost.run(() => Program.Main(new string[0]));
					_reachedMainMenu = waitFor(() => UI.currentScreen is MainMenu, 20);
				}
			}
			showProgram(true);
		}

		public static void showProgram(bool visible) {
			TestHost.run(() => {
				if (UI.currentScreen != null)
					UI.currentScreen.visible = visible;
			});
		}

		/// <summary>
		/// Waits, tick by tick, until condition holds on the game thread; false after seconds.
		/// </summary>
		public static bool waitFor(Func<bool> condition, int seconds) {
			var watch = Stopwatch.StartNew();
			while (watch.Elapsed.TotalSeconds < seconds) {
				if (TestHost.run(condition))
					return true;
				TestHost.waitTicks(1);
			}
			return false;
		}

		[Fact]
		public void startReachesTheMainMenu() {
			Assert.True(_reachedMainMenu);
		}

		[Fact]
		public void theStartFindsAGameConfigByItsFieldNotItsSharedName() {
			Assert.Same(GameConfig.AMAZON, Program.getGameConfig("AMAZON"));
			Assert.Throws<ArgumentException>(() => Program.getGameConfig("android"));
		}

		[Fact]
		public void ratingFromTheRatePromptStopsFurtherPrompts() {
			var app = Application.instance;
			TestHost.run(() => {
				app.data.showRateThisAppAlert = true;
				RateThisAppAlert.show();
			});
			var buttons = (LinearLayout)AndroidPlatform.mainActivity.dialogs.Last().contentView;
			var rate = (Button)buttons.GetChildAt(1);
			Assert.Equal(app.data.messages.rateAlertYes, rate.Text);

			TestHost.run(() => rate.PerformClick());
			TestHost.waitTicks(2);
			Assert.False(app.data.showRateThisAppAlert);
			Assert.Empty(AndroidPlatform.mainActivity.dialogs);
		}

		[Fact]
		public void cheatsResetGameClearsProgressAndShowsTheMainMenu() {
			TestHost.run(() => {
				PackList.getLevelDataByNum(0, 1).completed = true;
				Navigation.gotoPackMap(Navigation.Transitions.NONE);
			});
			TestHost.run(() => Application.instance.cheatsResetGame());
			Assert.True(waitFor(() => UI.currentScreen is MainMenu, 5));
			Assert.False(PackList.getLevelDataByNum(0, 1).completed);
		}
	}
}
