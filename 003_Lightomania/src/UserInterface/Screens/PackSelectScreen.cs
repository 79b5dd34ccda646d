/*
 * Lets the player pick a pack. Each available pack becomes a page in a horizontal page scroll over
 * a cave backdrop, with a wings total, page indicators and a pack preview inside a ventilation
 * hole. app.data.packNum chooses the starting page, page changes write it back, and a
 * packChangeEvent handler rebuilds the preview through setPackScreen. When the wings total changes
 * or the screen is activated, checkPackUnlock unlocks one pack whose wing cost is now met. It then
 * runs a two-step timed effect that scrolls to that pack, saves, and swaps the hole grid for the
 * preview. Both app data handlers are attached in onAdd and detached in onRemove.
 */
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.LevelsPack;
using Lightomania.UserInterface.Controls.PageScroll;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Screens
{
	class PackSelectScreen : AppScreen
	{
		private PackData _packData;
		
		/// <summary>
		/// Static, so every instance of the screen shares the page size and the 430 by 430 clip
		/// used for the preview sprite.
		/// </summary>
		private static Vector2 _pageBounds = new Vector2(520, 810);
		private static Rectangle _packScreenScrollRect = new Rectangle(0, 0, 430, 430);

		private DisplayContainer _packScreenContainer;
		private DisplayContainer _paperAnimationContainer;
		private Sprite _packScreen;

		private List<PackPageRenderer> _pages = new List<PackPageRenderer>();
		private PaperAnimation _currentPaperAnimation;
		private DisplayContainer _globalShadowContainer;
		private DisplayContainer _caveShadowContainer;
		private WingsCountIcon _wingsIcon;

		private PageIndicatorController _indicatorController;
		private MovieClip _holeGrid;
		private Controls.PageScroll.PageScroll _pageScroll;

		private WingsScreenTip _helpTips;

		public PackSelectScreen():base()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			bundles = AppBundles.selectPackScreenBundles;
		}

		private void refresh()
		{
			_wingsIcon.count = appData.totalWings;
			checkPackUnlock();
		}

		/// <summary>
		/// A pack queued in appData.justUnlockedPack is handled first. Otherwise packs are scanned
		/// in index order and the first match is unlocked. A match must cost no more than the
		/// current total, must not already be unlocked, must not be coming soon, must be available,
		/// and must have a nonzero cost, so free packs are never picked here. For example, with 30
		/// wings a locked, available pack costing 25 qualifies. Only one pack is unlocked per call.
		/// The effect later calls refresh, which calls this method again, so several packs that
		/// became affordable at once are unlocked one after another.
		/// </summary>
		private void checkPackUnlock()
		{
			if (appData.justUnlockedPack != null)
			{
				showPackUnlockEffect(appData.justUnlockedPack);
				appData.justUnlockedPack = null;

				return;
			}

			int totalWings = app.data.totalWings;

			for( int i = 0; i < PackList.packList.Count; i++ )
			{
				PackData packData = PackList.getPackByNum(i);

				if (packData.wingsCost <= totalWings && !packData.isUnlocked && !packData.comingSoon && packData.available &&  packData.wingsCost != 0)
				{
					app.data.justUnlockedPack = packData;
					packData.isUnlocked = true;
					packData.getLevelData(1).locked = false;
					packData.showUnlockMessage = true;

					showPackUnlockEffect(appData.justUnlockedPack);
					appData.justUnlockedPack = null;

					return;
				}
			}
		}

		/// <summary>
		/// Scrolling stays blocked from here until the second step sets scrollEnabled. After 1000
		/// ms the pack becomes current, the scroll moves to its page, the graphics and level 1 are
		/// unlocked, and the data is saved. 1000 ms after that, the page plays its unlock and the
		/// grid fades out while the preview fades in.
		/// </summary>
		private void showPackUnlockEffect(PackData packData)
		{
			PackPageRenderer activePage = _pages.Find(p => p.packData == packData);
			_pageScroll.scrollEnabledWithoutMove = false;

			TweenUtil.tweenSelf(this, 1000).onComplete
			(
				()=>
				{
					app.data.packNum = packData.packNum;
					_pageScroll.activePage = activePage;
					_pageScroll.moveToActivePage();
					refresh();
					
					packData.graphicsInSelectScreenLocked = false;
					
					LevelData levelData = packData.getLevelData(1);
					levelData.locked = false;

					app.saveNow();
				}
			).tween(1000).onComplete
			(
				()=>
				{
					activePage.unlock();
					hideSprite(_holeGrid);
					showSprite(_packScreenContainer);
					
					_pageScroll.scrollEnabled = true;

					if (_currentPaperAnimation != null)
					{
						UIUtil.hideAndRemoveSprite(_currentPaperAnimation, 600);      
					}
				}
			);
		}

		protected override void onAdd ()
		{
			base.onAdd ();
			construct();
			setPackScreen();
			app.data.wingsCountChangeEvent += refresh;
			app.data.packChangeEvent += onPackChangeEvent;
		}

		protected override void onRemove ()
		{
			base.onRemove ();
			app.data.wingsCountChangeEvent -= refresh;
			app.data.packChangeEvent -= onPackChangeEvent;
		}

		protected override void onActivate ()
		{
			base.onActivate ();
			_pageScroll.scrollEnabled = true;
			checkPackUnlock();
		}

		protected override void onBackButton ()
		{
			Navigation.gotoMainMenu(false, Navigation.Transitions.QUICK);
		}

		protected override void onDeactivate ()
		{
			base.onDeactivate ();
			_pageScroll.scrollEnabled = false;
		}
		

		private void onPackChangeEvent()
		{
			_packData = PackList.getPackByNum(app.data.packNum);
			setPackScreen();
		}

		/// <summary>
		/// If the current pack is unavailable, the first available pack in list order is shown
		/// instead, but app.data.packNum is left unchanged.
		/// </summary>
		private void setPackScreen()
		{
			_packData = PackList.getPackByNum(app.data.packNum);

			if (!_packData.available)
			{
				foreach (PackData pack in PackList.packList)
				{
					if (pack.available)
					{
						_packData = pack;
						break;
					}
				}
			}

			if (_packScreen != null)
			{
				_packScreen.detachFromContainer();
			}

			// The switch sound plays only for packs whose preview is unlocked.
			if (!_packData.graphicsInSelectScreenLocked)
			{
				SoundHelper.playUi(SoundRes.interface_switch_on);
			}

			if (_currentPaperAnimation != null)
			{
				UIUtil.hideAndRemoveSprite(_currentPaperAnimation, 600);      
			}


			// A locked preview keeps its container hidden, shows the grid, and places a paper
			// animation 50 above the center. A new preview sprite is still added below in both
			// cases.
			if (!_packData.graphicsInSelectScreenLocked)
			{
				showSprite(_packScreenContainer);
				hideSprite(_holeGrid);
			}
			else
			{
				hideSprite(_packScreenContainer);
				showSprite(_holeGrid);

				_currentPaperAnimation = new PaperAnimation(_packData); 
				_currentPaperAnimation.parent = _paperAnimationContainer;
				Vector2 center = this.size * 0.5f;
				_currentPaperAnimation.position = DisplayObject.V(center.X, center.Y - 50);
				_currentPaperAnimation.showAnimation();
			}

			_packScreen = new Sprite(_packData.screen);
			_packScreen.scrollRect = _packScreenScrollRect;
			_packScreenContainer.addChild(_packScreen);
		}

		/// <summary>
		/// The guard stops a second tip while one is showing. The tip fades in over 1 s, holds for
		/// 4 s and fades out over 1 s, then it is removed. The wings icon is hidden for that time
		/// and fades back in over 250 ms.
		/// </summary>
		private void showWingsTip()
		{
			if (_helpTips == null)
			{
				_helpTips = new WingsScreenTip(messages.formulaTip);
				_helpTips.parent = this;
				_helpTips.alpha = 0;

				TweenUtil.tweenSelf(_helpTips, 1000, DisplayObject.ALPHA, 1).tween(4000).tween( 1000 )
					.add( DisplayObject.ALPHA, 0 ).onComplete(delegate()
					{
						_helpTips.detachFromContainer();
						_helpTips = null;

						TweenUtil.tweenSelf(_wingsIcon, 250, DisplayObject.ALPHA, 1);
					});

				TweenUtil.tweenSelf(_wingsIcon, 250, DisplayObject.ALPHA, 0);
			}
		}
		
		private void onPageChange()
		{
			_indicatorController.refreshIndicators();
			appData.packNum = ((PackPageRenderer)_pageScroll.activePage).packData.packNum;
		}
		
		private void showSprite(DisplayObject displayObject)
		{
			// Any running fade is stopped first, so an earlier hide cannot finish later and set
			// visible to false after this show.
			TweenUtil.removeSelfTweens(displayObject);
			displayObject.visible = true;
			displayObject.alpha = 0;
			TweenUtil.tweenSelf(displayObject, 600).add( DisplayObject.ALPHA, 1 );
		}
		
		private void hideSprite(DisplayObject displayObject)
		{
			TweenUtil.removeSelfTweens(displayObject);
			// visible is set to false only after the 600 ms fade ends, so the object stays drawn
			// while it fades.
			TweenUtil.tweenSelf(displayObject, 600).add( DisplayObject.ALPHA, 0 ).onComplete( ()=>
			{
				displayObject.visible = false;
			} );
		}

		private void construct()
		{
			Vector2 center = this.size * 0.5f;
			Vector2 holePos = DisplayObject.V( center.X - 264, center.Y - 319);
			Vector2 packScreenPos = DisplayObject.V( center.X - 213, center.Y - 264);

			CaveBackground background = new CaveBackground(this.size);
			background.parent = this;
			
			Sprite holeBack = new Sprite(CommonBundle.ventilation_hole_back);
			holeBack.position = holePos;
			holeBack.scaleXY = 2;
			
			MovieClip holeLight = new MovieClip(CommonBundle.ventilation_hole);
			holeLight.position = holePos;

			_holeGrid = new MovieClip(CommonBundle.ventilation_hole_grid);
			_holeGrid.position = holePos;
			_holeGrid.visible = false;

			MovieClip topPipe = new MovieClip(CommonBundle.chars_on_pipe);
			topPipe.position = DisplayObject.V( (this.size.X - topPipe.width) * 0.5, this.size.Y * 0.5 + 190 );
			
			_packScreenContainer = new DisplayContainer();
			_paperAnimationContainer = new DisplayContainer();
			_packScreenContainer.position = packScreenPos;

			_globalShadowContainer = new DisplayContainer();
			_caveShadowContainer = new DisplayContainer();
			
			_wingsIcon = new WingsCountIcon( .6f, null, messages.total );
			_wingsIcon.position = DisplayObject.V( size.X - 10, 10 );
			_wingsIcon.count = appData.totalWings;
			_wingsIcon.hAlignment = HAlign.RIGHT;
			_wingsIcon.clickAction += showWingsTip; 
			
			_pageScroll = new Controls.PageScroll.PageScroll( _pageBounds, -80, false );

			// Only available packs get pages, so page indexes can differ from pack numbers.
			foreach (var packData in PackList.packList)
			{
				if (!packData.available)
				{
					continue;
				}

				PackPageRenderer page = new PackPageRenderer(packData);
				page.showWingsTipEvent += showWingsTip;
				_pages.Add(page);
				_pageScroll.addPage(page);
			}

			_pageScroll.position = DisplayObject.V(holePos.X + 70, 80);

			PackData activePack = PackList.getPackByNum(appData.packNum);
			PackPageRenderer activePackPageRenderer = _pages.Find(p => p.packData == activePack);

			// Falls back to the first page when the current pack has no page. This needs at least
			// one available pack.
			if (activePackPageRenderer == null)
			{
				activePackPageRenderer = _pages[0];
			}

			_pageScroll.activePage = activePackPageRenderer;
			_pageScroll.moveToActivePageImmediately();

			_indicatorController = new PageIndicatorController();
			_indicatorController.addIndicators( _pageScroll.pages );
			
			float VERTICAL_ALIGN = 0.5f;
			// x centers the indicator row horizontally, and y places it two indicator heights
			// above the bottom edge.
			_indicatorController.container.position = DisplayObject.V( VERTICAL_ALIGN * (this.size.X - _indicatorController.container.width), this.size.Y - 2 * _indicatorController.res.height );

			_pageScroll.activePageChangedEvent += onPageChange;
			_indicatorController.refreshIndicators();
			
			ParticlesEmitter particlesEmitter = ParticlesEmitter.create( CommonParticles.main_dust );
			particlesEmitter.autoPutToPool = false;
			particlesEmitter.position = DisplayObject.V(size.X / 2, size.Y / 2);
			
			background.parent = this;

			// Objects created above are attached here in a single sequence, from the backdrop
			// through the preview, hole, scroll and shadows, up to the icon and the dust.
			holeBack.parent = this;
			_packScreenContainer.parent = this;
			holeLight.parent = this;
			_holeGrid.parent = this;
			_paperAnimationContainer.parent = this;
			_caveShadowContainer.parent = this;
			topPipe.parent = this;
			_pageScroll.parent = this;
			_globalShadowContainer.parent = this;
			_indicatorController.container.parent = this;
			_wingsIcon.parent = this;
			particlesEmitter.parent = this;

			if (app.gameConfig != GameConfig.WINDOWS_PHONE)
			{
				// The icon is rotated by Pi so it points backward, and the button does the same as
				// the back button: it goes to the main menu.
				LightomaniaIconButton nextButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_next);
				nextButton.icon.rotation = MathHelper.Pi;
				nextButton.position = DisplayObject.V(0, this.size.Y - nextButton.height );
				nextButton.clickAction = this.onBackButton;
			}

			if (gameConfig.showFullVersionButton)
			{
				BuyFullVersionPanelPacket buyFullVersion = new BuyFullVersionPanelPacket(this.GetType().Name);
				buyFullVersion.parent = this;
				buyFullVersion.position = DisplayObject.V( this.size.X - 100, this.size.Y - 50);
			}
		}
	}
}
