/*
 * Plays levels end to end in the running program and checks what the game does. Each test plays a
 * level through Navigation.playLevel on the game thread, waits for a fresh GameLocation with the
 * red char standing, then acts through real pointer input (TestHost.drag or ScreensTests.click) or
 * by setting body state directly on the game thread. Values are read back through TestHost.run or
 * polled with StartTests.waitFor, which runs its condition on the game thread each tick. The tests
 * share one program, one Application.instance.data and PackList's level data. The two tests that
 * swap in a game center or grant every walkthrough undo that in a finally block.
 */
using System;
using System.Collections.Generic;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Data.Achievements;
using Lightomania.Location;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Dialogs;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Services.GameCenter;
using RallaTo.UserInterface;
using Stubs.GameCenter;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// Classes in the same xUnit collection run one after another, so only one test drives the
	/// shared program at a time.
	/// </summary>
	[Collection("Program")]
	public class GameplayTests : IDisposable {
		public GameplayTests() {
			// Runs before each test; the program is started only once per process, and this call
			// then makes the current screen visible.
			StartTests.startProgram();
		}

		public void Dispose() {
			// Runs after each test and hides whichever screen is current, so it draws nothing
			// under the next test.
			StartTests.showProgram(false);
		}

		/// <summary>
		/// Plays the level and waits until a new location of it is active with the red char standing.
		/// </summary>
		static GameLocation play(int pack, int level, LocationBehaviour behaviour = LocationBehaviour.GAME_PLAY) {
			// The location that is current before the call lets newLocation tell the rebuilt
			// location from the old one, even when the same level is replayed.
			var old = TestHost.run(() => GameLocation.instance);
			TestHost.run(() => Navigation.playLevel(pack, level, Navigation.Transitions.NONE));
			return newLocation(old, level);
		}

		static GameLocation newLocation(GameLocation old, int level) {
			// The new location must be a different instance with the requested level number in
			// ACTIVE state, within 20 seconds.
			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance != old && GameLocation.instance.levelNum == level && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			var loc = GameLocation.instance;
			// the screen takes input once its start effect has played
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stayState && UI.currentScreen.enabled && loc.gameState == GameState.ACTIVE, 5));
			return loc;
		}

		/// <summary>
		/// The first visible object of type T on the stage that matches, searched on the game thread.
		/// </summary>
		static T find<T>(Func<T, bool> match) where T : DisplayObject {
			T found = null;
			// found is assigned inside the condition on the game thread, so the successful search
			// result is kept; after 5 seconds without a match, the NotNull assert fails the test.
			StartTests.waitFor(() => (found = ScreensTests.find(Stage.root, match)) != null, 5);
			Assert.NotNull(found);
			return found;
		}

		static LightomaniaIconButton button(SpriteResource icon) {
			// Buttons are told apart only by their icon's resource, and the first match wins.
			return find<LightomaniaIconButton>(it => it.icon.resource == icon);
		}

		[Fact]
		public void aLevelLoadsAndBuildsFromTheStartedProgram() {
			TestHost.run(() => Navigation.playLevel(0, 1, Navigation.Transitions.NONE));

			// Unlike play, this accepts any active location, so the level number is asserted
			// separately.
			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			var loc = GameLocation.instance;
			Assert.Equal(1, loc.levelNum);
			Assert.NotNull(loc.lamp);
			Assert.True(loc.charRed != null || loc.charPurple != null);
			Assert.NotEmpty(loc.levelConfig.elements);
			// The room starts dark and the lamp lights it once play starts.
			Assert.Equal(0, TestHost.run(() => loc.globalShadowController.shadow.colors[0].A));
		}

		[Fact]
		public void aPullOnTheCharLaunchesItItLandsAndTheHudCountsTheJump() {
			var loc = play(0, 1);
			// The match-all predicate takes the first LocationFormulaControl on the stage, which
			// is the HUD.
			var hud = find<LocationFormulaControl>(it => true);
			// a tip is shown at the level start
			Assert.True(StartTests.waitFor(() => loc.tipsLayer.numChildren > 0 && loc.tipsLayer.getChildAt(0).alpha > 0.5f, 5));
			var at = TestHost.run(() => loc.charRed.body.worldCenter);
			// Content coordinates are turned into stage pixels with localToGlobal before the X
			// pointer moves; the drag ends 90 units below the char's centre.
			TestHost.drag(TestHost.run(() => loc.content.localToGlobal(at)), TestHost.run(() => loc.content.localToGlobal(at + new Vector2(0, 90))));
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.flyState, 2));
			Assert.Equal(1, loc.jumpsCount);
			// The HUD's total is polled rather than read once.
			Assert.True(StartTests.waitFor(() => hud.jumpInfoPanel.totalJumps == 1, 2));
			// a pull straight down throws it straight up, and it lands where it stood
			Assert.True(StartTests.waitFor(() => loc.charRed.body.worldCenter.Y < at.Y - 100, 2));
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stayState, 8));
			// Landing counts as within 30 units of the starting centre.
			Assert.True(TestHost.run(() => Vector2.Distance(at, loc.charRed.body.worldCenter)) < 30);
			Assert.Equal(GameState.ACTIVE, loc.gameState);
		}

		[Fact]
		public void aJumpInPlayPostsItsAchievementToTheGameCenter() {
			TestHost.run(() => {
				// LocalGameCenter keeps its record in GameCenter.xml in the documents folder, so
				// the test reads the achievement's current value first instead of assuming zero.
				GameCenterApi.setInstance(new LocalGameCenter());
				GameCenterApi.connect();
			});
			try {
				var loc = play(0, 1);
				var achievement = Application.instance.data.achievements.getItem(AchievementsController.A_JUMP1);
				int jumps = TestHost.run(() => achievement.currentValue);
				var at = TestHost.run(() => loc.charRed.body.worldCenter);
				TestHost.drag(TestHost.run(() => loc.content.localToGlobal(at)), TestHost.run(() => loc.content.localToGlobal(at + new Vector2(0, 90))));
				Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.flyState, 2));
				Dictionary<string, double> record = null;
				TestHost.run(() => GameCenterApi.loadAchievements(it => record = it));
				// One more jump is expected; for example, 4 earlier jumps and a target of 10 give
				// 5 * 100 / 10 = 50 percent.
				Assert.Equal((jumps + 1) * 100 / achievement.targetValue, record[AchievementsController.A_JUMP1]);
			} finally {
				TestHost.run(() => {
					// Clearing the connection and the instance leaves later tests without a game
					// center.
					GameCenterApi.isConnected = false;
					GameCenterApi.setInstance(null);
				});
			}
		}

		[Fact]
		public void aCharFallingOntoTheOtherReboundsAwayFromIt() {
			var loc = play(0, 3);
			float power = Application.instance.data.config.reboundPower;
			TestHost.run(() => {
				loc.charRed.state = loc.charRed.flyState;
				// Zeroing the body's motion makes the measured upward speed come from meeting the
				// other char alone.
				loc.charRed.body.boxBody.ResetDynamics();
				loc.charRed.position.vector = loc.charPurple.body.worldCenter - new Vector2(0, 150);
				loc.charRed.body.applyPosition();
			});
			// Negative Y is upward; with a rebound power of 500, the velocity must drop below -400
			// within 3 seconds.
			Assert.True(StartTests.waitFor(() => loc.charRed.body.linearVelocity.Y < -power * 0.8f, 3));
		}

		[Fact]
		public void aCharStandingByTheOtherIsPushedSidewaysAwayFromIt() {
			var loc = play(0, 3);
			// The purple char must settle first so that the 100-unit gap is measured from a still
			// position.
			Assert.True(StartTests.waitFor(() => loc.charPurple.state == loc.charPurple.stayState, 5));
			TestHost.run(() => {
				loc.charRed.position.vector = loc.charPurple.position.vector - new Vector2(100, 0);
				loc.charRed.body.applyPosition();
			});
			TestHost.waitTicks(2);
			var velocity = TestHost.run(() => loc.charRed.body.linearVelocity);
			// Two ticks after placement, the red char must move left faster than 25 while staying
			// nearly level; the failure message shows the velocity.
			Assert.True(velocity.X < -25 && Math.Abs(velocity.Y) < 25, velocity.ToString());
		}

		[Fact]
		public void aGroundedCharNearAScreenEdgeIsPushedBackOntoTheScreen() {
			var loc = play(0, 3);
			Assert.True(StartTests.waitFor(() => loc.charPurple.state == loc.charPurple.stayState, 5));
			TestHost.run(() => {
				var offset = loc.content.parent.position;
				// The parent's offset is subtracted so each char stands 20 stage pixels inside its
				// screen edge.
				loc.charRed.position.vector = new Vector2(20 - offset.X, loc.charRed.position.vector.Y);
				loc.charRed.body.applyPosition();
				loc.charPurple.position.vector = new Vector2(Lightomania.Abstracts.AppContext.appSize.X - 20 - offset.X, loc.charPurple.position.vector.Y);
				loc.charPurple.body.applyPosition();
			});
			TestHost.waitTicks(2);
			var (left, right) = TestHost.run(() => (loc.charRed.body.linearVelocity, loc.charPurple.body.linearVelocity));
			Assert.True(left.X > 250, left.ToString());
			Assert.True(right.X < -250, right.ToString());
		}

		[Fact]
		public void thePauseButtonStopsTheWorldResumesItAndItsPanelSkipsToTheNextLevel() {
			// Skipping from level 1 leads to level 2, so level 2 is unlocked first.
			TestHost.run(() => PackList.getLevelDataByNum(0, 2).locked = false);
			var loc = play(0, 1);
			// An upward velocity makes a frozen body distinguishable from one resting on the
			// ground.
			TestHost.run(() => loc.charRed.body.linearVelocity = new Vector2(0, -600));
			var pause = button(LocBundle.loc_icon_pause);
			ScreensTests.click(pause);
			Assert.Equal(GameState.PAUSED, loc.gameState);
			Assert.True(TestHost.run(() => loc.engine.isPaused));
			var at = TestHost.run(() => loc.charRed.body.worldCenter);
			TestHost.waitTicks(10);
			// Over ten paused ticks, the position must not change at all.
			Assert.Equal(at, TestHost.run(() => loc.charRed.body.worldCenter));
			ScreensTests.click(pause);
			Assert.Equal(GameState.ACTIVE, loc.gameState);
			Assert.True(StartTests.waitFor(() => loc.charRed.body.worldCenter != at, 2));

			ScreensTests.click(pause);
			var skip = button(CommonBundle.icon_skip);
			// the panel's buttons spring into place
			TestHost.waitTicks(60);
			// Skipping asks for confirmation, and OK then builds level 2.
			ScreensTests.click(skip);
			Assert.True(StartTests.waitFor(() => UI.getDialog<ConfirmationDialog>() != null, 5));
			ScreensTests.click(button(CommonBundle.icon_ok));
			newLocation(loc, 2);
			Assert.Equal(2, Application.instance.data.levelNum);
		}

		[Fact]
		public void theResetButtonRebuildsTheLevel() {
			var loc = play(0, 1);
			ScreensTests.click(button(LocBundle.loc_icon_reset));
			// Resetting must build a new location for the same level, not reuse the old one.
			Assert.NotSame(loc, newLocation(loc, 1));
		}

		[Fact]
		public void reachingTheLampRecordsTheLevelAndUnlocksTheNext() {
			var (level, next) = TestHost.run(() => (PackList.getLevelDataByNum(0, 2), PackList.getLevelDataByNum(0, 3)));
			// Marking level 2 incomplete and level 3 locked means the asserts can only pass
			// through this play.
			TestHost.run(() => { level.completed = false; next.locked = true; });
			var loc = play(0, 2);
			TestHost.run(() => {
				var from = loc.charRed.body.worldCenter;
				var to = loc.lamp.body.worldCenter;
				float gravity = loc.world.fromBoxVector(loc.world.boxWorld.Gravity).Y;
				loc.charRed.state = loc.charRed.flyState;
				loc.charRed.body.boxBody.ResetDynamics();
				// With y = v + g/2 after one second, v = (to - from) - g/2 puts the char at the
				// lamp; a lamp 300 right and 200 up with gravity 1000 gives (300, -700).
				loc.charRed.body.linearVelocity = new Vector2(to.X - from.X, to.Y - from.Y - gravity / 2);
			});
			Assert.True(StartTests.waitFor(() => UI.currentScreen is LevelCompleteScreen, 8));
			Assert.True(TestHost.run(() => level.completed));
			Assert.False(TestHost.run(() => next.locked));
			// The last played level moves on to the level after the one completed.
			Assert.Equal(3, Application.instance.data.lastPlayedLevel);
		}

		[Fact]
		public void aBoughtWalkthroughReplaysTheLevelsSolution() {
			var data = Application.instance.data;
			var level = TestHost.run(() => PackList.getLevelDataByNum(0, 1));
			int watched = level.movieWatchCount;
			// With every movie owned, the walkthrough plays without a purchase; the finally block
			// restores the flag.
			TestHost.run(() => data.haveAllMovies = true);
			try {
				var loc = play(0, 1);
				// the button itself: a tip may hang beside it
				ScreensTests.click(find<SpriteButton>(it => it.parent is TutorialMovieButton));
				Assert.True(StartTests.waitFor(() => UI.getDialog<ConfirmationDialog>() != null, 5));
				ScreensTests.click(button(CommonBundle.icon_ok));
				// The replay is a new location whose behaviour is TUTORIAL_READ.
				Assert.True(StartTests.waitFor(() => GameLocation.instance != loc && GameLocation.instance?.behaviour == LocationBehaviour.TUTORIAL_READ, 10));
				var replay = GameLocation.instance;
				Assert.Equal(watched + 1, level.movieWatchCount);
				Assert.True(data.walkthroughWatched);
				// the recorded touches jump the char
				Assert.True(StartTests.waitFor(() => replay.jumpsCount > 0, 10));
			} finally {
				TestHost.run(() => data.haveAllMovies = false);
			}
		}
	}
}
