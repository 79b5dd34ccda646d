using System;
using System.Diagnostics;
using System.IO;
using Lightomania.Debug;
using Lightomania.Platforms.Windows;
using Lightomania.UserInterface.Screens;
using RallaTo.UserInterface;
using Xunit;

namespace Lightomania.Tests {
	[Collection("Program")]
	public class StartTests {
		private static readonly object _lock = new object();
		private static bool _reachedMainMenu;

		/// <summary>
		/// Starts the program once per test process, as Program.Main does with no arguments (a
		/// release start), on the test stage; waits for the main menu.
		/// </summary>
		public static void startProgram() {
			lock (_lock) {
				if (Application.instance != null)
					return;
				// The platform's asset path (../../../../content/Content) is relative to the program's
				// output folder; the test output's parent folder lies as deep in the repository.
				Directory.SetCurrentDirectory(Path.Combine(System.AppContext.BaseDirectory, ".."));
				TestHost.run(() => Program.Main(new string[0]));
				_reachedMainMenu = waitFor(() => UI.currentScreen is MainMenu, 20);
			}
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
			startProgram();
			Assert.True(_reachedMainMenu);
		}

		[Fact]
		public void cheatsStayOffInAReleaseStart() {
			startProgram();
			Assert.Equal(BuildConfig.CFG_RELEASE, Application.instance.buildConfig);
			Assert.Null(AppCheats.instance);
		}
	}
}
