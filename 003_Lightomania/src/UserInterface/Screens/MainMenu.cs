/*
 * Builds and runs the game's main menu screen: a scaled background, a title container with
 * particle effects, a play button, a bottom controls panel and, when the game config allows it, a
 * full-version purchase panel. createBack must run first in construct, because it creates
 * _lightomaniaNameContainer, which the full-version panel and the free-version label are
 * positioned against. When _showTransition is set, a black full-screen sprite fades out over the
 * screen and then removes itself. While the screen is added it listens for language changes and
 * rebuilds the full-version panel. The hardware back button exits the application.
 */
namespace Lightomania.UserInterface.Screens {
   using RallaTo.Display;
   using RallaTo.Engine.Particles;
   using RallaTo.Motion;
   using RallaTo.Platforms;
   using RallaTo.UserInterface.Controls;
   using Microsoft.Xna.Framework;
   using Bundles;
   using Lightomania.Abstracts;
   using Lightomania.UserInterface.Buttons;
   using Lightomania.UserInterface.Controls;
   using Lightomania.Utils;

   class MainMenu :AppScreen {

      public MainMenu( bool showTransition= false ) {
         _showTransition= showTransition;
         music= SoundRes.MENU_MUSIC_LIST;
         bundles= AppBundles.mainMenuBundles;
      }

      protected override void onAdd() {
                  showPlayPhoneButtons = true;
         base.onAdd();
         construct();

         if( _showTransition ) {
            // One pixel is added to each dimension so the black cover leaves no uncovered edge at
            // the screen border; the tween fades it to zero alpha and detaches it when done.
            var trans= new Sprite( CommonBundle.pixel ) {
                  color= new Color( 0, 0, 0 ), size= size + Vector2.One,
                  parent= this, enabled= false,
               };
            trans.tweenSelf( 2500, DisplayObject.ALPHA, 0, null ).onComplete( trans.detachFromContainer );
         }
                  // Subscribed after construct so the handler can rely on the title container;
                  // onRemove unsubscribes it.
                  appData.languageChangeEvent += onLanguageChange;
      }

            protected override void onRemove() {
                  appData.languageChangeEvent -= onLanguageChange;
            }
            protected override void onMenuButton() {
                  _menuButtonsPanel.onMenuPressed();
            }


      protected override void onBackButton() {
         AppPlatform.instance.exit();
      }

      void onLanguageChange() {
         // The panel is null when showFullVersionButton is off, so there is nothing to rebuild.
         if( _fullVersionPanel == null ) {
            return;
         }
         _fullVersionPanel.parent= null;

         // The panel is recreated rather than updated so its content is rebuilt for the new
         // language; the old one is detached first.
         _fullVersionPanel= new BuyFullVersionPanel( GetType().Name );
         _fullVersionPanel.parent= this;
         // Right-aligned with a 20 margin and placed 15 above the bottom of the title container,
         // so it overlaps the title slightly.
         _fullVersionPanel.position= V( size.X - _fullVersionPanel.size.X - 20, _lightomaniaNameContainer.y + _lightomaniaNameContainer.internalBounds.Height - 15 );
      }

      void construct() {
         createBack();
   
               var playButtonContainer= new DisplayContainer();
               playButtonContainer.parent= this;

         _playButton= new SpriteButton( this, MainMenuBundle.button_play );
               // Centred horizontally and set 300 above the bottom edge of the screen.
               _playButton.position= V( size.X * 0.5 - MainMenuBundle.button_play.width * 0.5, size.Y - 300 );
         _playButton.setClickHandler( () => {
               // The intro plays at most once from the menu, because the flag is cleared on first
               // use, and only when the performance level is at least 1; otherwise play goes
               // straight to the pack map.
               if( appData.showIntroInMainMenu  && app.performanceLevel.level >= 1 ) {
			   appData.showIntroInMainMenu= false;
               Navigation.gotoIntro( Navigation.Transitions.LOADING );
            } else {
               Navigation.gotoPackMap( Navigation.Transitions.QUICK );
            }
         });

               _menuButtonsPanel= new MainMenuControlsPanel( size, playButtonContainer, this );
               _menuButtonsPanel.parent= this;
               _menuButtonsPanel.position= V( 0, size.Y );
               // The play button container shares the panel's origin at the bottom edge of the
               // screen, and the panel receives it in its constructor.
               playButtonContainer.position= _menuButtonsPanel.position;


         if( app.gameConfig.showFullVersionButton ) {
            _fullVersionPanel= new BuyFullVersionPanel( GetType().Name );
            _fullVersionPanel.parent= this;
            _fullVersionPanel.position= V( size.X - _fullVersionPanel.size.X - 20, _lightomaniaNameContainer.y + _lightomaniaNameContainer.internalBounds.Height - 15 );

            var freeVersionLabel= new MovieClip( CommonBundle.free_version );
            freeVersionLabel.parent= _lightomaniaNameContainer;
            freeVersionLabel.position= CommonBundle.lightomania_name.points[ "p_free_label" ];
         }
      }

      void createBack() {
         var back= new Sprite( MainMenuBundle.back );
         addChild( back );

         _lightomaniaNameContainer= new DisplayContainer();
         var nameImg= new Sprite( CommonBundle.lightomania_name );

         float topSpace= 0f;
         float yOffset= 0;
         float bgScale= 1f;
         // Per-device layout tuning: topSpace moves the title down, yOffset moves the background
         // down, and bgScale shrinks the title width (iPad only).
         if( app.platform.deviceType == DeviceType.IPHONE4 ) {
            topSpace= 10;
         } else if( app.platform.deviceType == DeviceType.IPHONE5 ) {
            topSpace= 50f;
         } else if( app.platform.deviceType == DeviceType.IPAD ) {
            yOffset= 30;
            topSpace= 15;
            bgScale= 0.9f;
         }

         // The background is only scaled up, uniformly, to fill the screen height; for example, a
         // 960-high image on a 1136-high screen gets a scale of about 1.18. It is never scaled
         // down.
         if( back.size.Y < size.Y ) {
            back.scaleXY= size.Y / back.size.Y;
         }

         back.position= V( ( size.X - back.width ) * 0.5, ( size.Y - back.height ) * 0.5 + yOffset );

         float scale;
         // The title's scale is set so its width fills the screen width times bgScale, which is
         // 90% on iPad.
         nameImg.scaleXY= scale= size.X / nameImg.width * bgScale;

         _lightomaniaNameContainer.position= V( ( size.X - nameImg.width ) * 0.5 + 50, topSpace );
         _lightomaniaNameContainer.parent= this;
         nameImg.parent= _lightomaniaNameContainer;

         var litEffect= ParticlesEmitter.create( CommonParticles.main_name_appear );
         litEffect.position= nameImg.position + new Vector2( nameImg.width * scale - 100, nameImg.height * scale ) * 0.5f;
         litEffect.parent= this;

         var lampEffect= ParticlesEmitter.create( CommonParticles.main_lamp_appear );
         // The lamp particles sit at a fixed offset from the background's top-left, so they follow
         // the background's centring and yOffset.
         lampEffect.position= back.position + V( 217, 503 );
         lampEffect.parent= this;
      }

      readonly bool _showTransition;
      SpriteButton _playButton;
      DisplayContainer _lightomaniaNameContainer;

      BuyFullVersionPanel _fullVersionPanel;

            MainMenuControlsPanel _menuButtonsPanel;
   }
}
