/*
 * Drives the debug cheat menu of the running game end to end. Each test starts the shared program
 * and builds the cheats object the way a debug build does. It then opens the menu with F12, clicks
 * a button found by its label in the display tree, and checks the game state that the button
 * changes. Every test restores the level data or file it changed in a finally block. Dispose
 * unhooks the cheats and hides the program, so later tests in the "Program" collection again start
 * without cheats.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Lightomania.Data;
using Lightomania.Debug;
using Lightomania.Location;
using Lightomania.Location.Input;
using Lightomania.Services;
using Lightomania.UserInterface.Debug;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Projects.Debug;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// The cheats of a debug start, on the program that the start tests run (a release start): each
	/// test makes the debug AppCheats and takes it away again, so no other test sees it.
	/// </summary>
	[Collection("Program")]
	public class CheatsTests : IDisposable {
		private const ulong KEY_F12 = 0xffc9;
		/// <summary>
		/// startDebugCheats sets this field and stopCheats clears it. Dispose reads it to tell
		/// whether this test's cheats still need unhooking.
		/// </summary>
		private AppCheats _cheats;

		public CheatsTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			if (_cheats != null)
				stopCheats();
			StartTests.showProgram(false);
		}

		/// <summary>
		/// AppCheats.initialize as a CFG_DEBUG start runs it: the build config is all that differs.
		/// </summary>
		private void startDebugCheats() {
			// Application.instance is swapped only around initialize, and the finally block puts
			// the running application back even if initialize throws. The debug application takes
			// over the running gameConfig, so the build config is the only difference.
			_cheats = TestHost.run(() => {
				var app = Application.instance;
				Application.instance = new Application(BuildConfig.CFG_DEBUG) { gameConfig = app.gameConfig };
				try {
					AppCheats.initialize();
				} finally {
					Application.instance = app;
				}
				AppCheats.instance.refreshCheatsOverride();
				return AppCheats.instance;
			});
		}

		/// <summary>
		/// Undoes what the cheats hooked up: the window and stage-click handlers, the purchase data
		/// subscription and the hot keys. It then clears the static instance by reflection, so that
		/// AppCheats.instance is null again for the next test.
		/// </summary>
		private void stopCheats() {
			TestHost.run(() => {
				// -= removes a handler only when it is given an equal delegate. handler builds one
				// over the same private method and the same _cheats target, and delegates with the
				// same target and method compare equal.
				UI.windowAddedEvent -= (Action<WindowBase>)handler(typeof(Action<WindowBase>), "initializeCheats");
				UI.windowRemovedEvent -= (Action<WindowBase>)handler(typeof(Action<WindowBase>), "initializeCheats");
				Stage.input.releaseEvent -= (Action)handler(typeof(Action), "onStageClick");
				PurchasesService.dataReceivedEvent -= _cheats.refreshCheats;
				_cheats.refreshCheats();
				((HotKeyController)typeof(CheatsController).GetField("_hotKeys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_cheats)).clearActions();
				typeof(AppCheats).GetProperty("instance").SetValue(null, null);
			});
			_cheats = null;
		}

		private Delegate handler(Type type, string name) {
			// The method is looked up as a private instance method of CheatsController. If no
			// method has that name, GetMethod returns null and CreateDelegate throws.
			return Delegate.CreateDelegate(type, _cheats, typeof(CheatsController).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance));
		}

		/// <summary>
		/// Depth-first search: a node is checked before its children, and children are checked in
		/// order. It returns the first DebugButton whose trimmed text equals text, or null when
		/// none matches.
		/// </summary>
		private static DebugButton findButton(DisplayObject displayObject, string text) {
			var button = displayObject as DebugButton;
			if (button != null && button.text.Trim() == text)
				return button;
			var container = displayObject as DisplayContainer;
			if (container == null)
				return null;
			return container.children.Select(child => findButton(child, text)).FirstOrDefault(found => found != null);
		}

		private static DebugButton buttonOnStage(string text) {
			// The display tree is read on the game thread through TestHost.run.
			return TestHost.run(() => findButton(Stage.root, text));
		}

		/// <summary>
		/// Opens the menu with F12 and clicks the button, as a tester does.
		/// </summary>
		private static void useCheat(string text) {
			// Cheats run only while the active window is enabled (a level disables its screen at the start).
			Assert.True(StartTests.waitFor(() => UI.activeWindow != null && UI.activeWindow.enabled, 10));
			// Each F12 press toggles the menu, as the first test shows, so this press expects the
			// menu to be closed beforehand.
			TestHost.pressKey(KEY_F12);
			var button = buttonOnStage(text);
			Assert.NotNull(button);
			// Converts the point (8, 8) inside the button to screen coordinates and clicks there.
			TestHost.click(TestHost.run(() => button.localToGlobal(new Vector2(8, 8))));
		}

		[Fact]
		public void f12OpensTheCheatsInADebugStartAndNotInARelease() {
			// The release start creates no cheats, so F12 must show no menu.
			Assert.Null(AppCheats.instance);
			TestHost.pressKey(KEY_F12);
			Assert.Null(buttonOnStage("=> level map debug"));

			startDebugCheats();
			TestHost.pressKey(KEY_F12);
			Assert.NotNull(buttonOnStage("=> level map debug"));
			// A second press closes the menu that the first one opened.
			TestHost.pressKey(KEY_F12);
			Assert.Null(buttonOnStage("=> level map debug"));
		}

		[Fact]
		public void unlockLevelsCheatUnlocksEveryLevelOfThePack() {
			var pack = TestHost.run(() => PackList.getPackByNum(0));
			// Saves the locked flag of every level in the pack, because the cheat unlocks all of
			// them and the finally block must put the flags back.
			var locked = TestHost.run(() => pack.levelsData.Select(level => level.locked).ToList());
			try {
				TestHost.run(() => {
					// Locking level 2 makes sure at least one level is locked before the cheat
					// runs.
					pack.getLevelData(2).locked = true;
					Navigation.gotoLevelMap(0, Navigation.Transitions.NONE);
				});
				// The cheats are created only once the level map and its window are up, and
				// useCheat then waits for that window to be enabled.
				Assert.True(StartTests.waitFor(() => UI.currentScreen is LevelSelectScreen && UI.activeWindow != null, 10));
				startDebugCheats();

				useCheat("unlock levels");

				Assert.True(TestHost.run(() => pack.levelsData.All(level => !level.locked)));
			} finally {
				TestHost.run(() => {
					for (int i = 0; i < locked.Count; i++)
						pack.levelsData[i].locked = locked[i];
				});
			}
		}

		[Fact]
		public void levelMapDebugPlaysALockedLevel() {
			// The top panel is the newest pack that is not coming soon.
			var pack = TestHost.run(() => PackList.packList.Last(p => !p.comingSoon));
			var level = TestHost.run(() => pack.getLevelData(2));
			bool locked = level.locked;
			try {
				// Level 2 is locked, so reaching a running game on it shows that the debug map
				// plays locked levels.
				TestHost.run(() => level.locked = true);
				startDebugCheats();

				useCheat("=> level map debug");
				Assert.True(StartTests.waitFor(() => UI.currentScreen is LevelMapDebugScreen && UI.activeWindow != null, 10));
				var button = TestHost.run(() => findButton(UI.currentScreen, "2"));
				// Clicks the point (20, 20) inside the button labelled "2".
				TestHost.click(TestHost.run(() => button.localToGlobal(new Vector2(20, 20))));

				Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.packNum == pack.packNum
					&& GameLocation.instance.levelNum == 2 && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			} finally {
				TestHost.run(() => level.locked = locked);
			}
		}

		[Fact]
		public void logDialogListsTheLogHistory() {
			// The error line is logged before the dialog opens, so it is already in the history
			// the dialog shows.
			TestHost.run(() => Logger.create<CheatsTests>().error("log dialog test line"));
			startDebugCheats();

			useCheat("debug: show log");

			var dialog = TestHost.run(() => UI.activeWindow as LogDialog);
			Assert.NotNull(dialog);
			try {
				var lines = TestHost.run(() => Application.instance.getLog().Split('\n'));
				Assert.Contains(lines, line => line.Contains("log dialog test line"));
				// A label must equal the whole history line, not just contain the test text.
				Assert.True(TestHost.run(() => hasLabel(dialog, lines.First(line => line.Contains("log dialog test line")))));
				// While the log dialog is open, the screen under it is expected to be disabled.
				Assert.False(TestHost.run(() => UI.currentScreen.enabled));
			} finally {
				TestHost.run(() => UI.hideDialog(dialog));
			}
		}

		private static bool hasLabel(DisplayObject displayObject, string text) {
			var label = displayObject as TextLabel;
			if (label != null && label.text == text)
				return true;
			var container = displayObject as DisplayContainer;
			return container != null && container.children.Any(child => hasLabel(child, text));
		}

		[Fact]
		public void devStartupSeedsItsLevelDataAndOpensTheMainMenu() {
			var data = Application.instance.data;
			// Pack, level and temporary level data are saved so the finally block can restore what
			// StartupDev overwrites.
			var saved = TestHost.run(() => Tuple.Create(data.packNum, data.levelNum, data.tempLevelData));
			try {
				TestHost.run(() => {
					Navigation.gotoLevelMap(0, Navigation.Transitions.NONE);
				});
				Assert.True(StartTests.waitFor(() => UI.currentScreen is LevelSelectScreen, 10));

				TestHost.run(() => new StartupDev().execute());

				Assert.True(StartTests.waitFor(() => UI.currentScreen is MainMenu, 10));
				// StartupDev is expected to seed pack 0 and level 7, with 3 flashes collected, 1
				// of 3 jumps used and the super bonus collected.
				Assert.Equal(0, data.packNum);
				Assert.Equal(7, data.levelNum);
				Assert.Equal(3, data.tempLevelData.flashesCollected);
				Assert.Equal(1, data.tempLevelData.totalJumps);
				Assert.Equal(3, data.tempLevelData.maxJumps);
				Assert.True(data.tempLevelData.superBonusCollected);
			} finally {
				TestHost.run(() => {
					data.packNum = saved.Item1;
					data.levelNum = saved.Item2;
					data.tempLevelData = saved.Item3;
				});
			}
		}

		[Fact]
		public void recordedWalkthroughIsWrittenAndTheLevelReplays() {
			var path = TestHost.run(() => ResourceManager.getFullPath("walkthroughs/pack0/level1.xml"));
			// Any existing recording is kept as bytes, because the test writes this file. The
			// finally block writes those bytes back, or deletes the file if there was none.
			var original = File.Exists(path) ? File.ReadAllBytes(path) : null;
			try {
				TestHost.run(() => Navigation.playLevel(0, 1, Navigation.Transitions.NONE));
				Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.gameState == GameState.ACTIVE, 20));
				startDebugCheats();

				useCheat("=> rec level");
				// The "rec level" cheat replaces the location, so the wait asks for a location in
				// TUTORIAL_WRITE that is active again.
				Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.behaviour == LocationBehaviour.TUTORIAL_WRITE
					&& GameLocation.instance.gameState == GameState.ACTIVE, 20));
				// The recording location is kept so the later wait can tell when a different
				// location has replaced it.
				var recording = TestHost.run(() => GameLocation.instance);
				// A click at screen point (400, 600) while recording gives the recorder's history
				// at least one entry.
				TestHost.click(new Vector2(400, 600));
				var history = TestHost.run(() => ((LocInputRecorder)recording.inputWrapper).history);
				Assert.NotEmpty(history);

				useCheat("complete level");
				// Completing the level ends the recording, and the wait asks for a new location
				// that plays level 1 in GAME_PLAY.
				Assert.True(StartTests.waitFor(() => GameLocation.instance != recording && GameLocation.instance != null
					&& GameLocation.instance.behaviour == LocationBehaviour.GAME_PLAY && GameLocation.instance.levelNum == 1, 20));

				// The pack number is passed through patchVersionPackNum(0, 1) before the read. The
				// written entries must match the recorded history in order, comparing frame and
				// touch position only.
				var written = TestHost.run(() => Application.instance.data.walkthroughRepo.readWalkthrough(PackList.patchVersionPackNum(0, 1), 1).data);
				Assert.Equal(history.Select(t => Tuple.Create(t.frame, t.touchPosition)), written.Select(t => Tuple.Create(t.frame, t.touchPosition)));
			} finally {
				if (original != null)
					File.WriteAllBytes(path, original);
				else
					File.Delete(path);
			}
		}
	}
}
