/*
 * Builds and runs the level-selection screen for the pack whose number is in the app data. On add
 * it starts the engine and lays out a cave background, a shadow-casting light, a paged grid of
 * level buttons, page dots, a back button, a wings counter and the pack title. A button press only
 * starts that button's blink. The blink-complete event then either opens a purchase dialog or
 * stores the level and pack in app data and navigates to play. The light's intensity follows how
 * many of the pack's levels are complete and which page is showing, and is recomputed when the
 * active page changes.
 */
using RallaTo.Display;
using RallaTo.Engine.Data;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Controls.PageScroll;
using Lightomania.UserInterface.LevelsPack;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Screens {
	internal class LevelSelectScreen : AppScreen {
		/// <summary>
		/// A press whose cursor has moved further than this horizontally counts as a swipe and is
		/// ignored.
		/// </summary>
		private const int MIN_CURSOR_DELTA_X = 20;
		private const int ROWS = 4;
		private const int COLUMNS = 3;

		/// <summary>
		/// Starts at -1 so the first call to onActivePageChanged never matches a real page index
		/// and always sets the lighting.
		/// </summary>
		private int _currentPage = -1;
		private PageScroll _pageScroll;
		/// <summary>
		/// Page size shared by the scroll area, its centring and the placement of the full-version
		/// ad.
		/// </summary>
		private static Vector2 _pageBounds = new Vector2(520, 810);

		private PackData _packData;
		private List<LevelButton> _buttons = new List<LevelButton>();
		private TextLabel _levelPackName;
		private WingsCountIcon _wingsIcon;
		private LevelSelectLightingController _lightController;
		/// <summary>
		/// Only one button blinks at a time; pressing another stops this one first.
		/// </summary>
		private LevelButton _blinkingButton;
		private FieldPhaseController _fieldPhaseController;
		private LevelButtonField _levelButtonField;
		private List<PageRendererBase> _pages = new List<PageRendererBase>();
		private WingsScreenTip _helpTips;

		public LevelSelectScreen() {
			music = SoundRes.MENU_MUSIC_LIST;
		}

		protected override void onAdd() {
			base.onAdd();

			_packData = PackList.getPackByNum(app.data.packNum);
			initEngine();
			engine.start();
			construct();
			// Pages hold 12 buttons, so a last-played level above 12 opens on the second page,
			// placed without a scroll animation.
			if (appData.lastPlayedLevel > 12) {
				_pageScroll.activePage = _pages[1];
				_pageScroll.moveToActivePageImmediately();
			}
			showLastPlayedLevelEffect();
			// Called directly so the light is set when the screen appears; the _currentPage guard
			// skips the work if an event already handled this page.
			onActivePageChanged();
		}

		protected override void onBackButton() {
			Navigation.gotoPackMap(Navigation.Transitions.QUICK);
		}

		protected override void onActivate() {
			base.onActivate();
			_pageScroll.scrollEnabled = true;
		}

		protected override void onDeactivate() {
			base.onDeactivate();
			_pageScroll.scrollEnabled = false;
		}

		private void onWingsIconClick() {
			// Only one tip can exist, so clicks while it is showing do nothing.
			if (_helpTips == null) {
				_helpTips = new WingsScreenTip(messages.formulaTip);
				_helpTips.parent = this;
				_helpTips.alpha = 0;
				// The tip fades in over 1000, holds for 3000 and fades out over 1000. On
				// completion it is removed and the title and wings icon, hidden below, fade back
				// in.
				_helpTips.tweenSelf(1000, ALPHA, 1)
					.tween(3000)
					.tween(1000).add(ALPHA, 0)
					.onComplete(delegate {
						_helpTips.detachFromContainer();
						_helpTips = null;
						_levelPackName.tweenSelf(250, ALPHA, 1);
						_wingsIcon.tweenSelf(250, ALPHA, 1);
					});
				_levelPackName.tweenSelf(250, ALPHA, 0);
				_wingsIcon.tweenSelf(250, ALPHA, 0);
			}
		}

		private void onActivePageChanged() {
			if (_currentPage == _pageScroll.activePageIndex) {
				return;
			}
			_currentPage = _pageScroll.activePageIndex;
			var complete = PackList.totalCompletedLevels(_packData);
			float backItensity;
			float frontIntensity;
			// Example: 18 levels complete gives back 1 and front 6/12 = 0.5. Page 0 then gets
			// 1*0.8+0.2 = 1.0 and page 1 gets 0.5*0.8+0.2 = 0.6. With 6 complete, page 0 gets 0.6
			// and page 1 the floor of 0.2.
			if (complete > 12) {
				backItensity = 1;
				frontIntensity = (complete - 12) / 12f;
			} else {
				backItensity = complete / 12f;
				frontIntensity = 0;
			}
			_lightController.turnOn();
			// Only page 0 uses the back value; every other page index uses the front value.
			_lightController.intensity = _pageScroll.activePageIndex == 0 ? backItensity * 0.8f + 0.2f : frontIntensity * 0.8f + 0.2f;
		}

		private void onButtonPress(ButtonBase button) {
			var levelButton = (LevelButton)button;

			// Stops a drag that ends over a button from selecting the level.
			if (Math.Abs(_pageScroll.cursorDeltaX()) > MIN_CURSOR_DELTA_X)
				return;

			// Blocked buttons lead to the buy-all-levels screen instead of blinking.
			if (levelButton.isBlocked) {
				Navigation.gotoBuyAllLevelScreen(levelButton.packData, Navigation.Transitions.QUICK);
				return;
			}

			// Outside IOS_FREE a locked level ignores presses. In IOS_FREE it still blinks, and
			// the purchase dialog opens when the blink completes.
			if (app.gameConfig != GameConfig.IOS_FREE && levelButton.levelData.locked) {
				return;
			}
			if (_blinkingButton != null) {
				_blinkingButton.stopBlink();
			}
			_blinkingButton = levelButton;
			_blinkingButton.startBlink();
			SoundHelper.playUi(SoundRes.button_interface);
		}

		private void onButtonBlinkComplete(LevelButton button) {
			if (app.gameConfig == GameConfig.IOS_FREE && button.levelData.locked) {
				showBuyFullVersionDialog();
				return;
			}

			appData.levelNum = button.levelNum;
			appData.packNum = _packData.packNum;

			if (_packData.packNum == 0 && appData.levelNum == 1 && app.performanceLevel.level >= 1)
				Navigation.gotoIntro(Navigation.Transitions.LOADING);
			else
				Navigation.playLevel(_packData.packNum, appData.levelNum, Navigation.Transitions.LOADING);
		}

		private void showBuyFullVersionDialog() {
			// Scrolling stays off while the dialogs show and is turned back on by onActivate. The
			// capture dialog's second callback calls this method again, reopening the purchase
			// dialog.
			_pageScroll.scrollEnabled = false;
			Navigation.showBuyFullVersionDialog(delegate {
				Navigation.showCaptureDialog(
					delegate {
						Navigation.gotoFullVersion(GetType().Name);
					},
					delegate {
						showBuyFullVersionDialog();
					},
					Navigation.Transitions.QUICK
			);
			});
		}

		private void showLastPlayedLevelEffect() {
			// The emitter sits at 65,65 inside the button and is kept out of the pool so it stays
			// attached.
			var lvlButton = _buttons.Find(button => button.levelNum == appData.lastPlayedLevel);
			var emitter = ParticlesEmitter.create(CommonParticles.level_button_select);
			emitter.position = DisplayObject.V(65f, 65f);
			emitter.autoPutToPool = false;
			lvlButton.addChild(emitter);
		}

		private void construct() {
			createBack();
			// The light sits at the screen centre, and the shadow controller reads it through the
			// lambda.
			var light = new ActorEntity {position = new Position(size.X * 0.5, size.Y * 0.5)};
			var shadowController = new GlobalShadowController(() => light, this);
			engine.addComponent(shadowController);
			_lightController = new LevelSelectLightingController(shadowController);
			engine.addComponent(_lightController);
			_pageScroll = new PageScroll(_pageBounds, 350);
			_pageScroll.activePageChangedEvent += onActivePageChanged;
			// Centres the scroll area on the screen.
			_pageScroll.position = DisplayObject.V((size.X - _pageBounds.X) * 0.5f, (size.Y - _pageBounds.Y) * 0.5f);
			createPages();
			_pageScroll.activePage = _pages[0];
			_pageScroll.parent = this;

			var dotIndicatorController = new PageIndicatorController();
			dotIndicatorController.addIndicators(_pageScroll.pages);
			float scrollWithDelta = 0.5f;
			// The dots are centred horizontally, two indicator heights above the bottom edge.
			dotIndicatorController.container.position = DisplayObject.V(scrollWithDelta * (size.X - dotIndicatorController.container.width),
				size.Y - 2 * dotIndicatorController.res.height);
			_pageScroll.activePageChangedEvent += dotIndicatorController.refreshIndicators;
			dotIndicatorController.container.parent = this;

			// The Windows Phone config gets no on-screen back button. The icon is rotated by pi so
			// the next arrow points back.
			if (app.gameConfig != GameConfig.WINDOWS_PHONE) {
				var backButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_next);
				backButton.icon.rotation = Convert.ToSingle(Math.PI);
				backButton.position = DisplayObject.V(0, size.Y - backButton.height);
				backButton.clickAction = onBackButton;
			}

			_wingsIcon = new WingsCountIcon(0.6f, null);
			_wingsIcon.parent = this;
			// Anchored 10 from the top-right corner through right alignment.
			_wingsIcon.position = DisplayObject.V(size.X - 10, 10);
			_wingsIcon.count = appData.totalWings;
			_wingsIcon.hAlignment = HAlign.RIGHT;
			_wingsIcon.clickAction += onWingsIconClick;

			_levelPackName = new TextLabel(AppFont.FONT_35);
			_levelPackName.color = FontColor.WHITE;
			_levelPackName.position = DisplayObject.V(size.X * 0.5, 10);
			_levelPackName.hAlignment = HAlign.CENTER;
			_levelPackName.text = _packData.title;
			_levelPackName.parent = this;

			// Dust emitter at the screen centre, kept out of the pool so it is not reclaimed.
			var dustParticles = ParticlesEmitter.create(CommonParticles.main_dust);
			dustParticles.autoPutToPool = false;
			dustParticles.position = DisplayObject.V(size.X / 2, size.Y / 2);
			dustParticles.parent = this;
		}

		private void createPages() {
			_levelButtonField = new LevelButtonField();
			_levelButtonField.colsCount = COLUMNS;
			_levelButtonField.rowsCount = ROWS;

			// One field and phase controller are shared by every button's balloon mover.
			_fieldPhaseController = new FieldPhaseController(_levelButtonField);
			engine.addComponent(_fieldPhaseController);

			var buttonSpacing = DisplayObject.V(200, 200);
			LevelsPageRenderer currentPage = createPage(buttonSpacing);
			// The full-version ad appears only on the first page of pack 0 in the IOS_FREE config.
			if (_packData.packNum == 0 && app.gameConfig == GameConfig.IOS_FREE) {
				addFullVersionAdd(currentPage);
			}
			int pageIndex = 1;
			_pageScroll.addPage(currentPage);

			// Levels are numbered from 1. A new page starts whenever i exceeds 12 times the pages
			// so far: i = 13 opens page 2 and i = 25 opens page 3, so 30 levels give 3 pages.
			for (int i = 1; i < _packData.levelsCount + 1; i++) {
				if (i > (12 * pageIndex)) {
					currentPage = createPage(buttonSpacing);
					_pageScroll.addPage(currentPage);
					pageIndex++;
				}

				var levelData = _packData.getLevelData(i);
				var button = new LevelButton(levelData, _packData);
				button.clickAction = onButtonPress;
				button.blinkCompleteEvent += onButtonBlinkComplete;
				button.levelCompleted = levelData.completed;
				currentPage.addItem(button);

				var levelBalloonMover = new FieldBalloonMover(_levelButtonField, button);
				engine.addComponent(levelBalloonMover);
				_buttons.Add(button);
			}
		}

		private void addFullVersionAdd(LevelsPageRenderer currentPage) {
			var fvAdd = new FullVersionAdd();
			// Centred horizontally, at three quarters of the page height.
			fvAdd.position = DisplayObject.V(_pageBounds.X * 0.5f, _pageBounds.Y * 0.75f);
			fvAdd.parent = currentPage;
		}

		private LevelsPageRenderer createPage(Vector2 buttonSpacing) {
			var result = new LevelsPageRenderer(buttonSpacing, COLUMNS);
			// Recording each page in _pages lets onAdd pick a page by index.
			_pages.Add(result);
			return result;
		}

		private void createBack() {
			var back = new CaveBackground(size);
			back.parent = this;
		}
	}
}
