/*
 * Shop screen that sells the all-levels product. onAdd builds the panel, a sepia-tinted TV
 * animation, the text, the icon and the buy button. It then syncs the button, subscribes to
 * app-activation and purchase-data events, and requests product data if none has arrived yet.
 * onRemove drops the subscriptions. A click on the button, or a press on the invisible hit area
 * beneath it, opens a capture dialog, and only its confirm callback starts the purchase and the
 * loading state. Each purchase-data event reruns refreshPurchasePanelsState, which resets the
 * button.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Data;
using RallaTo.Platforms;
using RallaTo.Services.AppPurchases;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Display.Effects;
using Lightomania.Location;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.Services;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Screens
{
	//==============================================================================
	//
	//==============================================================================
	internal class BuyAllLevelsScreen : AppScreen
	{
		//--------------------------------------
		//  PUBLIC METHODS
		//--------------------------------------

		public BuyAllLevelsScreen() : this(null)
		{
		}

		/// <summary>
		/// A null pack sends the back action to the main menu. Otherwise it returns to that pack's
		/// level map.
		/// </summary>
		public BuyAllLevelsScreen(PackData packToShowOnHide)
		{
			_packToShowOnHide = packToShowOnHide;
			music = SoundRes.MENU_MUSIC_LIST;
			bundles = AppBundles.movieShopScreenBundles;
		}

		//--------------------------------------
		//  PROTECTED METHODS
		//--------------------------------------

		protected override void onAdd()
		{
			base.onAdd();

			// The engine must exist before construct, because createBack adds the shadow
			// controller to it.
			initEngine();
			engine.start();
			construct();
			// Until product data arrives, isDataReceived is false, so the button starts inactive.
			refreshPurchasePanelsState();
			// Both handlers are removed in onRemove. Without that, the removed screen would keep
			// reacting to these static events.
			AppPlatform.appActivateEvent += onAppActivate;
			PurchasesService.dataReceivedEvent += refreshPurchasePanelsState;
			tryToRequestProductData();
		}

		//--------------------------------------
		//  PRIVATE METHODS
		//--------------------------------------

		private void tryToRequestProductData()
		{
			// Skips the request once data exists, so the retries from onActivate and onAppActivate
			// stop after the first success.
			if (PurchasesService.isDataReceived) return;
			Stage.addEvent(AppPurchasesApi.requestProductData);
		}

		protected override void onRemove()
		{
			base.onRemove();
			AppPlatform.appActivateEvent -= onAppActivate;
			PurchasesService.dataReceivedEvent -= refreshPurchasePanelsState;
		}

		protected override void onBackButton()
		{
			if (_packToShowOnHide != null)
			{
				Navigation.gotoLevelMap(_packToShowOnHide.packNum, Navigation.Transitions.QUICK);
			}
			else
			{
				Navigation.gotoMainMenu(true, Navigation.Transitions.QUICK);
			}
		}

		private void construct()
		{
			createBack();

			Slice9Panel bluePanel = new Slice9Panel(CommonBundle.blue_panel_bg);
			bluePanel.size = DisplayObject.V(520, 750);
			bluePanel.parent = this;
			// A 520x750 panel, centred and lifted 20. On a 768x1024 screen its top-left is (124,
			// 117).
			bluePanel.position = DisplayObject.V((size.X - bluePanel.size.X) * 0.5f, (size.Y - bluePanel.size.Y) * 0.5f - 20);

			_movieContainer = new DisplayContainer();
			_movieContainer.parent = this;
			// The TV clip at (100, 10) is placed relative to this container, which shares the
			// panel's origin.
			_movieContainer.position = bluePanel.position;

			var holeLeft = new Sprite(CommonBundle.television_mask);
			holeLeft.position = bluePanel.position;
			holeLeft.parent = this;

			var holeRight = new Sprite(CommonBundle.television_mask);
			holeRight.parent = this;
			// Flipped with scaleX -1 and placed at the panel's right edge, so it mirrors the left
			// mask.
			holeRight.scaleX = -1;
			holeRight.position = DisplayObject.V(bluePanel.position.X + bluePanel.size.X, bluePanel.position.Y);

			// The WINDOWS_PHONE configuration gets no on-screen back button.
			if (app.gameConfig != GameConfig.WINDOWS_PHONE)
			{
				LightomaniaIconButton backButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_next);
				//noinspection AssignToLocalVariableIgnored
				backButton.icon.rotation = MathHelper.Pi;
				backButton.position = DisplayObject.V(0, size.Y - backButton.height);
				backButton.clickAction = onBackButton;
			}

			var mc = new MovieClip(CommonBundle.animation_tv);
			mc.parent = _movieContainer;
			AnimationUtil.play(mc);
			mc.position = DisplayObject.V(100, 10);
			DrawOptions drawOptions = new DrawOptions();
			// The sepia effect applies only to the TV clip, through its drawOptions.
			var effect = new SepiaEffect(Stage.graphicsDevice, EffectsBundle.sepia);
			drawOptions.effect = effect;
			mc.drawOptions = drawOptions;

			TextField textField = new TextField(AppFont.FONT_35);
			textField.size = DisplayObject.V(bluePanel.size.X - 80, 200);
			textField.position = DisplayObject.V((size.X - textField.size.X)*0.5, 280 + bluePanel.position.Y);
			textField.hAlignment = HAlign.CENTER;
			textField.vAlignment = VAlign.TOP;
			textField.shadowColor = FontColor.BLUE_SHADOW;
			textField.shadowOffset = DisplayObject.V(2, 2);
			textField.parent = this;
			textField.text = messages.buyAllLevels;

			Sprite shineContainer = new Sprite(CommonBundle.shop_shine);
			shineContainer.setAnchorAtCenter();
			shineContainer.scaleXY = 1.5f;
			shineContainer.alpha = 0.5f;

			_buyAllLevelsIconContainer = new MovieClip(CommonBundle.mcBuyLevelsIcon);
			shineContainer.position = DisplayObject.V(size.X*0.5f, bluePanel.position.Y + bluePanel.height - 230);
			_buyAllLevelsIconContainer.position = shineContainer.position;

			_buyButton = new LoadingBuyButton(StuffData.ALL_LEVELS);
			// The button's x is the shine centre. The hidden button below subtracts half its own
			// width to centre on the same x.
			_buyButton.position = new Vector2(shineContainer.position.X, bluePanel.position.Y + bluePanel.height - _buyButton.height - 30);
			_buyButton.clickAction += onBuyButtonClick;

			_hiddenButton = new SpriteButton(CommonBundle.pixel);
			_hiddenButton.color = new Color(100, 0, 0);
			// An invisible hit area 100 wider than the buy button (50 on each side) and 120 tall,
			// shifted 40 down.
			_hiddenButton.size = DisplayObject.V(_buyButton.width + 100, 120);
			_hiddenButton.alpha = 0;
			_hiddenButton.position = _buyButton.position + DisplayObject.V(-_hiddenButton.width*0.5f, 40);
			_hiddenButton.pressEvent += onHiddenButtonPress;

			shineContainer.parent = this;
			_buyAllLevelsIconContainer.parent = this;
			// The hidden button is parented before the buy button, so the buy button is added
			// after it.
			_hiddenButton.parent = this;
			_buyButton.parent = this;
		}

		private void onHiddenButtonPress(SpriteButton obj)
		{
			// Uses the same guards as the direct click, so a press while loading or inactive does
			// nothing.
			if (isLoading) return;
			if (!_buyButton.active) return;
			onBuyButtonClick(_buyButton);
		}

		private void onBuyButtonClick(BuyButton obj)
		{
			if (isLoading) return;
			app.analytics.logEvent("IAP_initiated", appData.levelNum.ToString(), string.Empty);

			// The purchase is requested only from the dialog's confirm callback; the second
			// callback is null.
			Navigation.showCaptureDialog(
				() =>
				{
					SoundHelper.playUi(Lightomania.Bundles.SoundRes.bought_wings, false);
					AppPurchasesApi.purchaseProduct(obj.data.productId);
					_buyButton.startLoading();
				}, null, Navigation.Transitions.QUICK);
		}

		private void createBack()
		{
			var back = new CaveBackground(size);
			back.parent = this;

			DisplayContainer shadowContainer = new DisplayContainer();
			shadowContainer.parent = this;

			var light = new ActorEntity();
			light.position = new Position(size.X * 0.5, size.Y * 0.5);
			var shadowController = new GlobalShadowController(() => light, shadowContainer);
			engine.addComponent(shadowController);
			shadowController.setLightingModelScreenLight();
		}

		private void refreshPurchasePanelsState()
		{
			_buyButton.refresh();
			// Active only once data has arrived and all levels are not yet bought. The icon's
			// enabled state follows the button.
			_buyButton.active = PurchasesService.isDataReceived && !appData.allLevelsBought;
			_buyAllLevelsIconContainer.enabled = _buyButton.active;
			// Every refresh, including each data-received event, ends the loading state started in
			// onBuyButtonClick.
			_buyButton.stopLoading();
		}

		protected override void onActivate()
		{
			base.onActivate();
			// Retries the product request when the screen activates again without data.
			if (!PurchasesService.isDataReceived)
			{
				tryToRequestProductData();
			}
		}

		private void onAppActivate()
		{
			tryToRequestProductData();
		}

		//--------------------------------------
		//  GETTERS / SETTERS
		//--------------------------------------

		private bool isLoading
		{
			get
			{
				return _buyButton.isLoading;
			}
		}

		//--------------------------------------
		//  VARIABLES
		//--------------------------------------

		private readonly PackData _packToShowOnHide;

		private DisplayContainer _movieContainer;
		private LoadingBuyButton _buyButton;
		private SpriteButton _hiddenButton;
		private DisplayContainer _buyAllLevelsIconContainer;
	}
}
