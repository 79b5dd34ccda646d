/*
 * Shows a shop screen that sells the movie walkthrough pack (StuffData.MOVIES_ALL) over a lit cave
 * background with an animated sepia-tinted TV. On add, the engine is initialised and started
 * before construct, because createBack adds a shadow component to the engine. Product data flows
 * in from PurchasesService: when it is missing, the screen requests it if the device is online, or
 * waits for a connectivity change, and retries when the app or screen is activated. Each
 * dataReceivedEvent refreshes the buy button and ends any loading state. The loading state blocks
 * repeated buy and restore clicks while a store operation is pending.
 */
namespace Lightomania.UserInterface.Screens {
   using System;
   using RallaTo.Display;
   using RallaTo.Display.Utils;
   using RallaTo.Platforms;
   using RallaTo.Services.AppPurchases;
   using RallaTo.Services.Connectivity.Android;
   using RallaTo.UserInterface.Controls;
   using Microsoft.Xna.Framework;
   using Bundles;
   using Lightomania.Abstracts;
   using Lightomania.Data;
   using Lightomania.Display.Effects;
   using Lightomania.Location.Elements;
   using Lightomania.Location.Shadow;
   using Lightomania.Services;
   using Lightomania.UserInterface.Buttons;
   using Lightomania.UserInterface.Controls;

   class MovieShopScreen :AppScreen {

      public MovieShopScreen( AppScreen lastScreen= null ) {
         _lastScreen= lastScreen;
         music= SoundRes.MENU_MUSIC_LIST;
         bundles= AppBundles.movieShopScreenBundles;
      }

      protected override void onAdd() {
         base.onAdd();
         initEngine();
         engine.start();
         construct();

         // Called after construct because it needs _buyButton, and before subscribing so the
         // initial state reflects data that was already received.
         refreshPurchasePanelsState();
         AppPlatform.appActivateEvent += onAppActivate;
         PurchasesService.dataReceivedEvent += refreshPurchasePanelsState;

         if( !PurchasesService.isDataReceived ) {
            // Connectivity is checked through the Android application context of the XNA activity.
            var cs= NetworkStatus.getConnectivityStatus( Microsoft.Xna.Framework.Game.Activity.ApplicationContext );
            if( cs.isConnected ) {
               tryToRequestProductData();
            } else {
               // The connectivity handler is only added when offline; onRemove removes it in every
               // case, and removing a handler that was never added does nothing in C#.
               NetworkStatus.onNetworkStatusChange += onConectivityChange;
            }
         }
      }

      void onConectivityChange( NetworkStatus.ConnectionStatus status ) {
         if( status.isConnected && !PurchasesService.isDataReceived ) {
            tryToRequestProductData();
         }
      }

      void tryToRequestProductData() {
         // This guard prevents a request once data exists, whichever of the event, activation or
         // connectivity paths calls in.
         if( PurchasesService.isDataReceived ) {
            return;
         }
         // The request is not made directly but queued through Stage.addEvent.
         Stage.addEvent( () => {
            AppPurchasesApi.requestProductData();
         });
      }

      protected override void onRemove() {
         base.onRemove();
         AppPlatform.appActivateEvent -= onAppActivate;
         PurchasesService.dataReceivedEvent -= refreshPurchasePanelsState;
         NetworkStatus.onNetworkStatusChange -= onConectivityChange;
      }

      protected override void onBackButton() {
         // The default null previous screen, or any screen other than LocationScreen, leads back
         // to the pack map; coming from a level replays the stored pack and level.
         if( _lastScreen is LocationScreen ) {
            Navigation.playLevel( appData.packNum, appData.levelNum, Navigation.Transitions.LOADING );
         } else {
            Navigation.gotoPackMap( Navigation.Transitions.NONE );
         }
      }

      void construct() {
         createBack();

         var back= new Slice9Panel( CommonBundle.blue_panel_bg );
         back.size= V( 520, 750 );
         back.parent= this;
         // The panel is centred on screen and then lifted by 20.
         back.position= V( ( this.size.X - back.size.X ) * 0.5, ( this.size.Y - back.size.Y ) * 0.5 - 20 );

         _movieContainer= new DisplayContainer();
         _movieContainer.parent= this;
         _movieContainer.position= back.position;
         
         var leftShine= new Sprite( CommonBundle.television_mask );
         leftShine.position= back.position;
         leftShine.parent= this;

         var rightShine= new Sprite( CommonBundle.television_mask );
         rightShine.parent= this;
         // A negative X scale mirrors the second mask, so it is anchored at the panel's right edge
         // and extends back over the panel.
         rightShine.scaleX= -1;
         rightShine.position= V( back.position.X + back.size.X, back.position.Y );

         // The on-screen back button is created for every config except WINDOWS_PHONE; rotating
         // the next icon by PI (180 degrees) makes it point backwards.
         if( app.gameConfig != GameConfig.WINDOWS_PHONE ) {
            var backButton= new LightomaniaIconButton( this, CommonBundle.button_back, CommonBundle.icon_next );
            backButton.icon.rotation= (float)Math.PI;
            backButton.position= V( 0, size.Y - backButton.height );
            backButton.clickAction= onBackButton;
         }

         var tv= new MovieClip( CommonBundle.animation_tv );
         tv.parent= _movieContainer;
         AnimationUtil.play( tv );
         tv.position= V( 100, 10 );

         var txtOption= new DrawOptions();
         // The sepia shader applies only to the TV animation through its draw options.
         txtOption.effect= new SepiaEffect( Stage.graphicsDevice, EffectsBundle.sepia );
         tv.drawOptions= txtOption;

         var msg1= new LimitedWidthTextField( this, AppFont.FONT_45 );
               msg1.width= size.X - 50f;
         msg1.parent= this;
               msg1.position= V( size.X * 0.5, 240 + back.position.Y );
         msg1.textField.hAlignment= HAlign.CENTER;
         msg1.color= FontColor.YELLOW;
         msg1.textField.shadowColor= FontColor.BLUE_SHADOW;
         msg1.textField.shadowOffset= V( 0, 4 );
         msg1.text= messages.videoTips;

         var tv2= new TextField( AppFont.FONT_35 );
         tv2.size= new Vector2( back.size.X - 80, 200 );
         // Placed 10 below the rendered height of the first message, so it moves down when that
         // text wraps onto more lines.
         tv2.position= V( ( size.X - tv2.size.X ) * 0.5, msg1.position.Y + msg1.textField.textHeight + 10 );
         tv2.hAlignment= HAlign.CENTER;
         tv2.vAlignment= VAlign.TOP;
         tv2.parent= this;
         tv2.text= messages.useVideoTipsMsg;

         var glow= new Sprite( CommonBundle.shop_shine );
         _movieIcon= new Sprite( CommonBundle.button_walkthrough );

         glow.setAnchorAtCenter();
         glow.scaleXY= 1.5f;
         glow.alpha= 0.5f;

         // The glow is centre-anchored 230 above the panel's bottom, and the icon shares that
         // position.
         glow.position= V( size.X * 0.5f, back.position.Y + back.height - 230 );
         _movieIcon.position= glow.position;

         _buyButton= new LoadingBuyButton( StuffData.MOVIES_ALL );
         // The buy button sits 30 above the bottom of the panel.
         _buyButton.position= V( size.X * 0.5f, back.position.Y + back.height - _buyButton.height - 30 );
         _buyButton.clickAction += onBuyButtonClick;

         glow.parent= this;
         _movieIcon.parent= this;
         _buyButton.parent= this;

         if( app.gameConfig.showRestorePurchaseButton ) {
            _restorePurchasesButton= new RestorePurchasesPanel();
            _restorePurchasesButton.parent= this;
            _restorePurchasesButton.position= V( size.X - _restorePurchasesButton.internalBounds.Width, size.Y - _restorePurchasesButton.internalBounds.Height - 10 );
            _restorePurchasesButton.restoreButton.clickAction += onRestoreClick;
         }
      }

      void onHiddenButtonPress( SpriteButton obj ) {
         if( isLoading || !_buyButton.active ) {
            return;
         }
         onBuyButtonClick( _buyButton );
      }

      /// <summary>
      /// Any pending store operation makes the click a no-op. Otherwise it logs the attempt with
      /// the current level number and asks for confirmation; only on confirmation does it play the
      /// sound, start the purchase for the button's product and show loading.
      /// </summary>
      void onBuyButtonClick( BuyButton obj ) {
         if( isLoading ) {
            return;
         }

         app.analytics.logEvent( "IAP_initiated", appData.levelNum.ToString(), string.Empty );

         Navigation.showCaptureDialog(() => {
            SoundHelper.playUi( SoundRes.bought_wings, false );
            AppPurchasesApi.purchaseProduct( obj.data.productId );
            startLoading();
         }, null, Navigation.Transitions.QUICK );
      }

      /// <summary>
      /// The restore request is sent only from the dialog's confirm action.
      /// </summary>
      void onRestoreClick() {
         if( isLoading ) {
            return;
         }

         app.analytics.logEvent( "IAP_try_to_restore", appData.levelNum.ToString() );

         Navigation.showCaptureDialog( () => {
            AppPurchasesApi.restoreCompletedTransactions();
         }, null, Navigation.Transitions.QUICK );

         startLoading();
      }

      void createBack() {
         var back= new CaveBackground( size );
         back.parent= this;

         var settableLight= new DisplayContainer();
         settableLight.parent= this;

         var light= new ActorEntity();
         light.position= new RallaTo.Engine.Data.Position( size.X * 0.5, size.Y * 0.5 );
         // The shadow controller takes its light from an entity fixed at the screen centre.
         var lightModel= new GlobalShadowController( () => light, settableLight );
         engine.addComponent( lightModel );
         lightModel.setLightingModelScreenLight();
      }

      void refreshPurchasePanelsState() {
         _buyButton.refresh();
         // Buying is possible only once product data has arrived and not every movie is owned; the
         // walkthrough icon is shown exactly when the button is active.
         _buyButton.active= PurchasesService.isDataReceived && !appData.haveAllMovies;
         _movieIcon.enabled= _buyButton.active;
         // Any data event ends the loading state, so a finished purchase or restore unblocks the
         // buttons.
         stopLoading();
      }

      protected override void onActivate() {
         base.onActivate();

         if( !PurchasesService.isDataReceived ) {
            tryToRequestProductData();
         }
      }

      void onAppActivate() {
         // Returning to the app retries the product request if data is still missing.
         tryToRequestProductData();
      }

      void startLoading() {
         // _restorePurchasesButton exists only when showRestorePurchaseButton is set, so every use
         // of it is guarded by the same flag.
         if( app.gameConfig.showRestorePurchaseButton ) {
            _restorePurchasesButton.restoreButton.startLoading();
         }
         _buyButton.startLoading();
      }

      void stopLoading() {
         if( app.gameConfig.showRestorePurchaseButton ) {
            _restorePurchasesButton.restoreButton.stopLoading();
         }
         _buyButton.stopLoading();
      }

      /// <summary>
      /// True while either store button shows loading; when the restore panel is off, only the buy
      /// button counts.
      /// </summary>
      bool isLoading {
         get {
            if( !app.gameConfig.showRestorePurchaseButton ) {
               return _buyButton.isLoading;
            }
            return _restorePurchasesButton.restoreButton.isLoading || _buyButton.isLoading;
         }
      }

      readonly AppScreen _lastScreen;

      DisplayContainer _movieContainer;
      LoadingBuyButton _buyButton;
      RestorePurchasesPanel _restorePurchasesButton;

      Sprite _movieIcon;
   }
}
