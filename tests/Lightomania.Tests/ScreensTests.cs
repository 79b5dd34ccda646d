/*
 * Drives the started program through its screens the way a player would. Each test navigates on
 * the game thread through TestHost.run, waits for a screen or dialog to appear, finds a display
 * object in the visible tree and clicks it with TestHost.click. find walks the stage depth-first
 * from Stage.root on the game thread; search does the same without switching threads, so it can
 * sit inside a waitFor condition. The tests share one program and its data, so a test that changes
 * packs, config, language or settings restores them in a finally block or through withLockedPack.
 */
using System;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Dialogs;
using Lightomania.UserInterface.LevelsPack;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using RallaTo.Common.Logging;
using RallaTo.Common.Logging.Adapters;
using RallaTo.Display;
using RallaTo.Platforms;
using RallaTo.Services.AppPurchases;
using RallaTo.UserInterface;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// The menus, maps and shop of the started program, driven by mouse on its screen.
	/// </summary>
	[Collection("Program")]
	public class ScreensTests : IDisposable {
		public ScreensTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			StartTests.showProgram(false);
		}

		/// <summary>
		/// StartTests.waitFor checks the condition once per tick. Here it fails the test with a
		/// message if the condition has not held within 20 seconds.
		/// </summary>
		internal static void waitFor(Func<bool> condition) {
			Assert.True(StartTests.waitFor(condition, 20), "the program did not get there");
		}

		/// <summary>
		/// Returns the first visible match of type T, or null if there is none.
		/// </summary>
		private static T find<T>(Func<T, bool> match = null) where T : DisplayObject {
			return TestHost.run(() => search(match));
		}

		/// <summary>
		/// find on the game thread (inside waitFor's condition).
		/// </summary>
		private static T search<T>(Func<T, bool> match = null) where T : DisplayObject {
			// With no match given, every visible object of type T qualifies, so the first one in
			// tree order is returned.
			return find(Stage.root, match ?? (it => true));
		}

		/// <summary>
		/// The search is depth-first: a parent is checked before its children, and children in
		/// their list order. An invisible object never matches itself, but its children are still
		/// searched.
		/// </summary>
		internal static T find<T>(DisplayObject obj, Func<T, bool> match) where T : DisplayObject {
			if (obj is T found && obj.visible && match(found))
				return found;
			if (obj is DisplayContainer container)
				foreach (var child in container.children)
					if (find(child, match) is T inner)
						return inner;
			return null;
		}

		internal static void click(DisplayObject target, int holdTicks = 3) {
			// The click lands on the centre of the target's global bounds, which are read on the
			// game thread. holdTicks is passed on as the press length in ticks; the parental-gate
			// test raises it to 150.
			TestHost.click(TestHost.run(() => target.getGlobalBounds()).Center.ToVector2(), holdTicks);
		}

		/// <summary>
		/// Opens the main menu's options panel by its button and waits until its buttons have
		/// sprung into place.
		/// </summary>
		private static void openOptionsPanel() {
			TestHost.run(() => Navigation.gotoMainMenu());
			waitFor(() => UI.currentScreen is MainMenu);
			// The options button is told apart from the other icon buttons only by its icon
			// resource.
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_options));
			// The dustbin button showing is the sign that the options panel has opened.
			waitFor(() => search<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_dustbin) != null);
			// The 60 extra ticks let the buttons finish moving, so later clicks land where the
			// buttons finally rest.
			TestHost.waitTicks(60);
		}

		[Fact]
		public void theIntroPlaysToItsEndThenStartsTheFirstLevel() {
			TestHost.run(() => Navigation.gotoIntro());
			// The intro screen is matched by its type name, not by its type.
			waitFor(() => UI.currentScreen != null && UI.currentScreen.GetType().Name == "IntroScreen");
			waitFor(() => UI.currentScreen is LocationScreen);
			var first = TestHost.run(() => Application.instance.gameConfig.firstLevel);
			// When the intro ends, the level number must equal the Y of the config's firstLevel; X
			// is not checked here.
			Assert.Equal((int)first.Y, TestHost.run(() => Application.instance.data.levelNum));
		}

		[Fact]
		public void theLanguageButtonSwitchesEveryTextToTheNextLanguageAndBack() {
			var data = Application.instance.data;
			openOptionsPanel();
			// The language control is the SpriteButton whose parent is a ChangeLanguageButton.
			var language = find<SpriteButton>(it => it.parent is ChangeLanguageButton);
			try {
				// One click moves from "en" to "ru" with the selected index set to 1, and both the
				// messages and the pack titles change with it. A second click returns to "en".
				click(language);
				Assert.Equal("ru", TestHost.run(() => data.messageBundle.langId));
				Assert.Equal(1, TestHost.run(() => data.userSelectedLang));
				Assert.Equal("Уровень", TestHost.run(() => data.messages.getMessage("level")));
				Assert.Equal("Чердак", TestHost.run(() => PackList.getPackByNum(1).title));
				click(language);
				Assert.Equal("en", TestHost.run(() => data.messageBundle.langId));
				Assert.Equal("The Attic", TestHost.run(() => PackList.getPackByNum(1).title));
			} finally {
				// English and index 0 are set directly, whatever language the clicks reached.
				TestHost.run(() => {
					data.messageBundle.langId = "en";
					data.userSelectedLang = 0;
				});
			}
		}

		[Fact]
		public void theHelpPagesWrapAroundAndTheLastOneExplainsTheWings() {
			openOptionsPanel();
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_question));
			waitFor(() => UI.getDialog<HelpDialog>() != null);
			try {
				// The help dialog opens on a page other than the wings page.
				Assert.Null(find<WingsHelpPage>());
				// back from the first page turns to the last
				click(find<LightomaniaIconButton>(it => it.parent is HelpDialog && it.icon.rotation != 0));
				Assert.NotNull(find<WingsHelpPage>());
				// The forward button is the unrotated next icon. From the last page it wraps
				// around to a page without the wings help.
				click(find<LightomaniaIconButton>(it => it.parent is HelpDialog && it.icon.resource == CommonBundle.icon_next && it.icon.rotation == 0));
				Assert.Null(find<WingsHelpPage>());
			} finally {
				TestHost.run(() => UI.hideAllDialogs());
			}
		}

		[Fact]
		public void theCreditsShowTheVersionAndTheirPrivacyLinkAsksThePlatformToOpenItsPage() {
			openOptionsPanel();
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_information));
			waitFor(() => UI.currentScreen is CreditsScreen);
			// The credits must show a label starting with the version and revision text.
			Assert.NotNull(find<TextLabel>(it => it.text.StartsWith("1.2.3 rev: 4381-")));

			// the platform logs each url it is asked to open (and the desktop opens none)
			var platformLog = (Logger)Logger.loggers[typeof(AppPlatform).FullName].Target;
			var output = platformLog.adapter;
			// HistoryLogAdapter wraps the original output and keeps each logged line for the
			// assertion below. Raising the level to INFO lets the openUrl line through.
			var history = new HistoryLogAdapter(output);
			platformLog.adapter = history;
			platformLog.level = LogLevel.INFO;
			try {
				// a sliced button has no drawn bounds: pressed at the middle of its size
				var privacy = find<ThreePieceButton>();
				TestHost.click(TestHost.run(() => privacy.localToGlobal(privacy.size * 0.5f)));
				Assert.Contains("openUrl: http://game.example/privacy-policy-en/", history.getHistory());
			} finally {
				// The original adapter and the ERROR level are put back even if the click or the
				// assertion fails.
				platformLog.adapter = output;
				platformLog.level = LogLevel.ERROR;
			}
		}

		/// <summary>
		/// Runs test with pack locked and the player holding totalWings wings (whatever the save
		/// held), then puts both back; the main menu is shown meanwhile, so no pack map unlocks
		/// anything on the change.
		/// </summary>
		private static void withLockedPack(PackData pack, int totalWings, Action test) {
			var data = Application.instance.data;
			var level = PackList.getLevelDataByNum(pack.packNum, 1);
			// The four values are read together on the game thread as one tuple, so the finally
			// block can restore them in a single assignment.
			var saved = TestHost.run(() => (data.userWings, pack.isUnlocked, pack.graphicsInSelectScreenLocked, level.locked));
			TestHost.run(() => {
				Navigation.gotoMainMenu();
				pack.isUnlocked = false;
				pack.graphicsInSelectScreenLocked = true;
				level.locked = true;
				// Shifting userWings by the gap sets totalWings to the wanted count, provided
				// totalWings moves one for one with userWings. For example, with a total of 12, a
				// wanted count of 7 and userWings of 4, userWings becomes 4 + 7 − 12 = −1.
				data.userWings += totalWings - data.totalWings;
			});
			try {
				test();
			} finally {
				TestHost.run(() => {
					Navigation.gotoMainMenu();
					(data.userWings, pack.isUnlocked, pack.graphicsInSelectScreenLocked, level.locked) = saved;
					// showUnlockMessage is cleared rather than restored, so no unlock message is
					// left pending for other tests.
					pack.showUnlockMessage = false;
				});
			}
		}

		[Fact]
		public void enoughWingsUnlockTheNextPackOnThePackMap() {
			var data = Application.instance.data;
			var pack = PackList.getPackByNum(2);
			// The player holds exactly the pack's cost in wings, the least that should unlock it.
			withLockedPack(pack, pack.wingsCost, () => {
				TestHost.run(() => {
					// Starting with pack 1 selected makes the map turn to pack 2 when it unlocks.
					data.packNum = 1;
					Navigation.gotoPackMap();
				});
				waitFor(() => UI.currentScreen is PackSelectScreen);
				// the map turns to the pack, then its lock fades away
				waitFor(() => search<MovieClip>(it => it.resource == CommonBundle.lock_front
					&& it.parent is PackPageRenderer page && page.packData == pack && it.alpha == 0) != null);
				Assert.True(TestHost.run(() => pack.isUnlocked && !pack.graphicsInSelectScreenLocked && !pack.getLevelData(1).locked));
				// Unlocking also makes pack 2 the current pack.
				Assert.Equal(2, TestHost.run(() => data.packNum));
			});
		}

		[Fact]
		public void aLockedPackTellsTheWingsItLacksAndAComingSoonPackHasNoPlay() {
			var data = Application.instance.data;
			var locked = PackList.getPackByNum(2);
			// Holding five wings fewer than the cost makes the info panel report a shortfall of
			// exactly 5.
			withLockedPack(locked, locked.wingsCost - 5, () => {
				TestHost.run(() => {
					data.packNum = locked.packNum;
					Navigation.gotoPackMap();
				});
				waitFor(() => UI.currentScreen is PackSelectScreen);
				click(find<LightomaniaIconButton>(it => it.parent is PackPageRenderer page && page.packData == locked));
				waitFor(() => search<LockedPackInfoPanel>() != null);
				var wings = find<WingsCountIcon>(it => it.parent is LockedPackInfoPanel);
				// The "5" label is searched for only inside the panel's wings icon, so another "5"
				// on screen can't match.
				Assert.NotNull(TestHost.run(() => find<TextLabel>(wings, it => it.text == "5")));

				// The first pack in the list marked comingSoon is used.
				var soon = PackList.packList.Find(it => it.comingSoon);
				var soonPage = find<PackPageRenderer>(it => it.packData == soon);
				Assert.NotNull(find<JoinUsFaceBookPanel>(it => it.parent == soonPage));
				Assert.NotNull(find<TextLabel>(it => it.parent == soonPage && it.text == data.messages.getMessage(soon.infoMessageId)));
				// A coming-soon page has no play button at all.
				Assert.Null(find<LightomaniaIconButton>(it => it.parent == soonPage));
			});
		}

		[Fact]
		public void theFullIosConfigOffersTheTutorialOnceOnTheFirstPack() {
			var data = Application.instance.data;
			var config = TestHost.run(() => Application.instance.gameConfig);
			try {
				TestHost.run(() => {
					// The tutorial offer shows only with this config. The original config is put
					// back in finally.
					Application.instance.gameConfig = GameConfig.IOS_FULL;
					data.showPlayTutorialMessage = true;
					data.packNum = 1;
					Navigation.gotoPackMap();
				});
				waitFor(() => UI.currentScreen is PackSelectScreen);
				click(find<LightomaniaIconButton>(it => it.parent is PackPageRenderer page && page.packData.packNum == 1));
				waitFor(() => UI.getDialog<ConfirmationDialog>() != null);
				Assert.NotNull(find<TextBase>(it => it.text == data.messages.playTutorialQuestion));
				// The flag is cleared as soon as the question appears, so the offer is made only
				// once.
				Assert.False(TestHost.run(() => data.showPlayTutorialMessage));

				// Declining the tutorial still goes on to play the level.
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_no));
				waitFor(() => UI.currentScreen is LocationScreen);
			} finally {
				TestHost.run(() => Application.instance.gameConfig = config);
			}
		}

		/// <summary>
		/// Shows the level-complete screen as a finished level leaves it: the result in
		/// tempLevelData and the level numbers set.
		/// </summary>
		private static void completeLevel(int packNum, int levelNum, Action setUp = null) {
			TestHost.run(() => {
				var data = Application.instance.data;
				data.packNum = packNum;
				data.levelNum = levelNum;
				var level = PackList.getLevelDataByNum(packNum, levelNum);
				// The result imitates a finished level: 3 flashes collected, 2 of 3 jumps used,
				// the super bonus taken, completed and unlocked.
				data.tempLevelData = new LevelData {
					levelNum = levelNum, flashesCollected = 3, totalJumps = 2, maxJumps = 3,
					superBonusCollected = true, completed = true, locked = false
				};
				// setUp runs after the level numbers are set but before navigation, so any flag it
				// sets is already seen by the complete screen.
				setUp?.Invoke();
				Navigation.gotoLevelComplete();
			});
			waitFor(() => UI.currentScreen is LevelCompleteScreen);
		}

		[Fact]
		public void theLevelCompleteScreenShowsTheUnlockedPackThenTheResultAndNextPlaysTheNextLevel() {
			var data = Application.instance.data;
			var pack = PackList.getPackByNum(2);
			// Level 3 is unlocked so that Next from level 2 can open it.
			TestHost.run(() => PackList.getLevelDataByNum(1, 3).locked = false);
			completeLevel(1, 2, () => {
				data.justUnlockedPack = pack;
				pack.showUnlockMessage = true;
			});
			try {
				// The unlocked-pack dialog comes before the result.
				waitFor(() => UI.getDialog<NextPackUnlockedDialog>() != null);
				Assert.NotNull(find<Sprite>(it => it.resource == pack.paperIcon));
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_ok));
				waitFor(() => UI.getDialog<NextPackUnlockedDialog>() == null);
				Assert.False(TestHost.run(() => pack.showUnlockMessage));

				// The click waits until the "excellent" label is fully faded in.
				waitFor(() => search<ResultLabel>(it => it.text == data.messages.excellent && it.alpha == 1) != null);
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_next));
				waitFor(() => UI.currentScreen is LocationScreen);
				// Next from level 2 plays level 3.
				Assert.Equal(3, TestHost.run(() => data.levelNum));
			} finally {
				TestHost.run(() => data.justUnlockedPack = null);
			}
		}

		[Fact]
		public void nextAfterThePacksLastLevelShowsPackCompleteAndAfterTheGamesAllPacksComplete() {
			var data = Application.instance.data;
			var pack = PackList.getPackByNum(1);
			// The pack's last level is completed with gotoPackComplete set, so Next goes to the
			// pack-complete screen instead of another level.
			completeLevel(1, pack.levelsCount, () => data.gotoPackComplete = true);
			waitFor(() => search<ResultLabel>(it => it.alpha == 1) != null);
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_next));
			waitFor(() => UI.currentScreen is PackCompleteScreen);
			// The flag is consumed when the pack-complete screen opens.
			Assert.False(TestHost.run(() => data.gotoPackComplete));
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_next));
			waitFor(() => UI.currentScreen is PackSelectScreen);
			// Leaving pack-complete moves on to pack 2.
			Assert.Equal(2, TestHost.run(() => data.packNum));

			// The game's last pack is the last one in the list that is available and not coming
			// soon.
			var last = PackList.packList.FindLast(it => it.available && !it.comingSoon);
			completeLevel(last.packNum, last.levelsCount, () => data.gotoAllPacksComplete = true);
			try {
				waitFor(() => search<ResultLabel>(it => it.alpha == 1) != null);
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_next));
				waitFor(() => UI.currentScreen is AllPacksPassedScreen);
				Assert.NotNull(find<TextBase>(it => it.text == data.messages.allPacksPassedMsg));
				var next = find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_next);
				// The next button on the all-packs screen is clicked only once it is enabled.
				waitFor(() => next.enabled);
				click(next);
				waitFor(() => UI.currentScreen is PackSelectScreen);
			} finally {
				// gotoAllPacksComplete is cleared in finally so no later completion jumps to the
				// all-packs screen.
				TestHost.run(() => data.gotoAllPacksComplete = false);
			}
		}

		[Fact]
		public void theMusicMuteOfTheSoundSettingsIsSavedAndReadBack() {
			TestHost.run(() => {
				Navigation.gotoMainMenu();
				// Music starts unmuted so the single mute click is known to turn it on.
				Application.instance.musicMuted = false;
			});
			waitFor(() => UI.currentScreen is MainMenu);
			TestHost.run(() => Navigation.showSoundSettingsDialog());
			waitFor(() => UI.getDialog<SoundSettingsDialog>() != null);
			click(find<MuteButton>());
			try {
				Assert.True(TestHost.run(() => Application.instance.musicMuted));
				TestHost.run(() => {
					// The setting is saved, changed in memory and then loaded, so only the stored
					// value can bring the mute back.
					Application.instance.saveNow();
					Application.instance.musicMuted = false;
					new AppPersister().loadData();
				});
				Assert.True(TestHost.run(() => Application.instance.musicMuted));
			} finally {
				TestHost.run(() => {
					UI.hideAllDialogs();
					// Unmuting and saving again leaves the stored setting unmuted for later runs.
					Application.instance.musicMuted = false;
					Application.instance.saveNow();
				});
			}
		}

		[Fact]
		public void thePackMapShowsTheChosenPackAndItsPlayButtonOpensItsLevelMap() {
			var pack = TestHost.run(() => {
				// The first available pack is forced open so its page shows a play button.
				var first = PackList.getPackByNum(PackList.getFirstAvailablePackNum().Value);
				first.isUnlocked = true;
				first.graphicsInSelectScreenLocked = false;
				Application.instance.data.packNum = first.packNum;
				Navigation.gotoPackMap();
				return first;
			});
			waitFor(() => UI.currentScreen is PackSelectScreen);
			// The pack map shows the pack's own screen sprite.
			Assert.NotNull(find<Sprite>(it => it.resource == pack.screen));

			click(find<LightomaniaIconButton>(it => it.parent is PackPageRenderer page && page.packData == pack));
			waitFor(() => UI.currentScreen is LevelSelectScreen);
			Assert.Equal(pack.packNum, TestHost.run(() => Application.instance.data.packNum));
		}

		[Fact]
		public void theLevelMapOpensAnUnlockedLevelAndIgnoresALockedOne() {
			TestHost.run(() => {
				var pack = PackList.getPackByNum(PackList.getFirstAvailablePackNum().Value);
				// Level 3 is left open and level 4 locked, which gives the map one playable level
				// button and one blocked one.
				pack.getLevelData(3).locked = false;
				pack.getLevelData(4).locked = true;
				// the map opens on the page of the last level played
				Application.instance.data.lastPlayedLevel = 1;
				Navigation.gotoLevelMap(pack.packNum);
			});
			waitFor(() => UI.currentScreen is LevelSelectScreen);

			click(find<LevelButton>(it => it.levelNum == 4));
			// Sixty ticks give the click on the locked level time to act; the screen must still be
			// the level map.
			TestHost.waitTicks(60);
			Assert.IsType<LevelSelectScreen>(TestHost.run(() => UI.currentScreen));

			click(find<LevelButton>(it => it.levelNum == 3));
			waitFor(() => UI.currentScreen is LocationScreen);
			Assert.Equal(3, TestHost.run(() => Application.instance.data.levelNum));
		}

		[Fact]
		public void buyingTheWalkthroughsOnTheStandInStoreLeavesThemLocked() {
			TestHost.run(() => {
				// Product data is requested before the shop opens so the buy button can become
				// active.
				AppPurchasesApi.requestProductData();
				Navigation.gotoTutorialShop();
			});
			waitFor(() => UI.currentScreen is MovieShopScreen);
			var buy = find<LoadingBuyButton>();
			waitFor(() => buy.active);

			click(buy);
			// The purchase round ends with the button active and no longer loading, yet
			// haveAllMovies stays false.
			waitFor(() => buy.active && !buy.isLoading);
			Assert.False(TestHost.run(() => Application.instance.data.haveAllMovies));
		}

		[Fact]
		public void theOptionsPanelResetsTheProgressOnlyOnceTheResetIsConfirmed() {
			var pack = TestHost.run(() => {
				var first = PackList.getPackByNum(PackList.getFirstAvailablePackNum().Value);
				first.getLevelData(1).completed = true;
				Navigation.gotoMainMenu();
				return first;
			});
			waitFor(() => UI.currentScreen is MainMenu);
			click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_options));
			// The loop answers twice: No first, which keeps the progress, then Ok, which resets
			// it.
			foreach (var answer in new[] { CommonBundle.icon_no, CommonBundle.icon_ok }) {
				// After each answer the panel's buttons return, and the loop waits for them before
				// clicking again.
				waitFor(() => search<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_dustbin) != null);
				// the panel's buttons spring into place
				TestHost.waitTicks(60);
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_dustbin));
				waitFor(() => UI.getDialog<ConfirmationDialog>() != null);
				click(find<LightomaniaIconButton>(it => it.icon.resource == answer));
				waitFor(() => UI.getDialog<ConfirmationDialog>() == null);
				// The level must still be completed after No and no longer completed after Ok.
				Assert.Equal(answer == CommonBundle.icon_no, TestHost.run(() => pack.getLevelData(1).completed));
			}
		}

		[Fact]
		public void backOnThePackMapGoesToTheMainMenu() {
			TestHost.run(() => Navigation.gotoPackMap());
			waitFor(() => UI.currentScreen is PackSelectScreen);
			TestHost.pressKey(0xff55); // Page Up, the desktop's Back
			waitFor(() => UI.currentScreen is MainMenu);
		}

		[Fact]
		public void theParentalGatePassesOnTheNamedShapeHeldTwoSecondsAndFailsOnAnother() {
			var config = TestHost.run(() => Application.instance.gameConfig);
			// The pass and fail callbacks each count their own calls.
			int passed = 0, failed = 0;
			try {
				// The first attempt holds the named shape for 150 ticks; the second taps a
				// different shape with the default hold.
				for (int attempt = 0; attempt < 2; attempt++) {
					TestHost.run(() => {
						// The config is set on every attempt, and the original is restored in
						// finally.
						Application.instance.gameConfig = GameConfig.IOS_FULL;
						Navigation.showCaptureDialog(() => passed++, () => failed++);
					});
					waitFor(() => UI.getDialog<CaptureDialog>() != null);
					// the dialog names one of its shapes (figure numbers 0..2)
					var shapes = TestHost.run(() => Array.ConvertAll(new[] { "circle", "rectangle", "triangle" },
						Application.instance.data.messages.getMessage));
					// The named shape is the one whose message appears as a label. Its index in
					// the list is used as the figure number.
					int named = Array.FindIndex(shapes, shape => find<TextLabel>(label => label.text == shape) != null);
					if (attempt == 0)
						click(find<CaptureFigure>(it => it.figureNum == named), 150);
					else
						click(find<CaptureFigure>(it => it.figureNum != named));
					waitFor(() => UI.getDialog<CaptureDialog>() == null);
				}
				// Each outcome must have fired exactly once over the two attempts.
				Assert.Equal(1, passed);
				Assert.Equal(1, failed);
			} finally {
				TestHost.run(() => Application.instance.gameConfig = config);
			}
		}
	}
}
