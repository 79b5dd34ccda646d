using System;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Dialogs;
using Lightomania.UserInterface.LevelsPack;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Services.AppPurchases;
using RallaTo.UserInterface;
using Xamarin.InAppBilling;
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

		internal static void waitFor(Func<bool> condition) {
			Assert.True(StartTests.waitFor(condition, 20), "the program did not get there");
		}

		private static T find<T>(Func<T, bool> match = null) where T : DisplayObject {
			return TestHost.run(() => search(match));
		}

		/// <summary>
		/// find on the game thread (inside waitFor's condition).
		/// </summary>
		private static T search<T>(Func<T, bool> match = null) where T : DisplayObject {
			return find(Stage.root, match ?? (it => true));
		}

		private static T find<T>(DisplayObject obj, Func<T, bool> match) where T : DisplayObject {
			if (obj is T found && obj.visible && match(found))
				return found;
			if (obj is DisplayContainer container)
				foreach (var child in container.children)
					if (find(child, match) is T inner)
						return inner;
			return null;
		}

		private static void click(DisplayObject target, int holdTicks = 3) {
			TestHost.click(TestHost.run(() => target.getGlobalBounds()).Center.ToVector2(), holdTicks);
		}

		[Fact]
		public void theMusicMuteOfTheSoundSettingsIsSavedAndReadBack() {
			TestHost.run(() => {
				Navigation.gotoMainMenu();
				Application.instance.musicMuted = false;
			});
			waitFor(() => UI.currentScreen is MainMenu);
			TestHost.run(() => Navigation.showSoundSettingsDialog());
			waitFor(() => UI.getDialog<SoundSettingsDialog>() != null);
			click(find<MuteButton>());
			try {
				Assert.True(TestHost.run(() => Application.instance.musicMuted));
				TestHost.run(() => {
					Application.instance.saveNow();
					Application.instance.musicMuted = false;
					new AppPersister().loadData();
				});
				Assert.True(TestHost.run(() => Application.instance.musicMuted));
			} finally {
				TestHost.run(() => {
					UI.hideAllDialogs();
					Application.instance.musicMuted = false;
					Application.instance.saveNow();
				});
			}
		}

		[Fact]
		public void thePackMapShowsTheChosenPackAndItsPlayButtonOpensItsLevelMap() {
			var pack = TestHost.run(() => {
				var first = PackList.getPackByNum(PackList.getFirstAvailablePackNum().Value);
				first.isUnlocked = true;
				first.graphicsInSelectScreenLocked = false;
				Application.instance.data.packNum = first.packNum;
				Navigation.gotoPackMap();
				return first;
			});
			waitFor(() => UI.currentScreen is PackSelectScreen);
			Assert.NotNull(find<Sprite>(it => it.resource == pack.screen));

			click(find<LightomaniaIconButton>(it => it.parent is PackPageRenderer page && page.packData == pack));
			waitFor(() => UI.currentScreen is LevelSelectScreen);
			Assert.Equal(pack.packNum, TestHost.run(() => Application.instance.data.packNum));
		}

		[Fact]
		public void theLevelMapOpensAnUnlockedLevelAndIgnoresALockedOne() {
			TestHost.run(() => {
				var pack = PackList.getPackByNum(PackList.getFirstAvailablePackNum().Value);
				pack.getLevelData(3).locked = false;
				pack.getLevelData(4).locked = true;
				// the map opens on the page of the last level played
				Application.instance.data.lastPlayedLevel = 1;
				Navigation.gotoLevelMap(pack.packNum);
			});
			waitFor(() => UI.currentScreen is LevelSelectScreen);

			click(find<LevelButton>(it => it.levelNum == 4));
			TestHost.waitTicks(60);
			Assert.IsType<LevelSelectScreen>(TestHost.run(() => UI.currentScreen));

			click(find<LevelButton>(it => it.levelNum == 3));
			waitFor(() => UI.currentScreen is LocationScreen);
			Assert.Equal(3, TestHost.run(() => Application.instance.data.levelNum));
		}

		[Fact]
		public void buyingTheWalkthroughsOnTheStandInStoreLeavesThemLocked() {
			var product = new Product { ProductId = StuffData.MOVIES_ALL.productId, Price = "$1.99" };
			BillingHandler.products.Add(product);
			try {
				TestHost.run(() => {
					AppPurchasesApi.requestProductData();
					Navigation.gotoTutorialShop();
				});
				waitFor(() => UI.currentScreen is MovieShopScreen);
				var buy = find<LoadingBuyButton>();
				waitFor(() => buy.active);

				click(buy);
				waitFor(() => buy.active && !buy.isLoading);
				Assert.False(TestHost.run(() => Application.instance.data.haveAllMovies));
			} finally {
				BillingHandler.products.Remove(product);
			}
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
			foreach (var answer in new[] { CommonBundle.icon_no, CommonBundle.icon_ok }) {
				waitFor(() => search<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_dustbin) != null);
				// the panel's buttons spring into place
				TestHost.waitTicks(60);
				click(find<LightomaniaIconButton>(it => it.icon.resource == CommonBundle.icon_dustbin));
				waitFor(() => UI.getDialog<ConfirmationDialog>() != null);
				click(find<LightomaniaIconButton>(it => it.icon.resource == answer));
				waitFor(() => UI.getDialog<ConfirmationDialog>() == null);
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
			int passed = 0, failed = 0;
			try {
				for (int attempt = 0; attempt < 2; attempt++) {
					TestHost.run(() => {
						Application.instance.gameConfig = GameConfig.IOS_FULL;
						Navigation.showCaptureDialog(() => passed++, () => failed++);
					});
					waitFor(() => UI.getDialog<CaptureDialog>() != null);
					// the dialog names one of its shapes (figure numbers 0..2)
					var shapes = TestHost.run(() => Array.ConvertAll(new[] { "circle", "rectangle", "triangle" },
						Application.instance.data.messages.getMessage));
					int named = Array.FindIndex(shapes, shape => find<TextLabel>(label => label.text == shape) != null);
					if (attempt == 0)
						click(find<CaptureFigure>(it => it.figureNum == named), 150);
					else
						click(find<CaptureFigure>(it => it.figureNum != named));
					waitFor(() => UI.getDialog<CaptureDialog>() == null);
				}
				Assert.Equal(1, passed);
				Assert.Equal(1, failed);
			} finally {
				TestHost.run(() => Application.instance.gameConfig = config);
			}
		}
	}
}
