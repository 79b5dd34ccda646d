/*
 * Shows the celebration screen for finishing every pack. onAdd clears the pending flag and saves,
 * builds the display tree, starts the engine, then attaches a shadow controller to the shadow
 * layer that construct created. A timed sequence then runs: the win sound plays and the next
 * button is enabled after 500 ms, the caption fades in with a particle burst, and menu music takes
 * over after a further 5 s. The next button selects the highest-numbered available pack and opens
 * the pack map.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Data;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.Platforms;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Screens
{
	//==============================================================================
	//
	//==============================================================================
	internal class AllPacksPassedScreen : AppScreen
	{
		//--------------------------------------
		//  PUBLIC METHODS
		//--------------------------------------

		public AllPacksPassedScreen()
		{
			bundles = new [] { AppBundles.location, AppBundles.common };
		}

		//--------------------------------------
		//  PROTECTED METHODS
		//--------------------------------------

		protected override void onAdd()
		{
			// Cleared before the saveNow call below, so the saved data holds the cleared flag.
			appData.gotoAllPacksComplete = false;

			// initEngine
			initEngine();
			app.saveNow();

			construct();
			engine.start();

			// The controller reads the light through a lambda, so it sees this local entity. It
			// must be added after construct, because _shadowContainer is null until then.
			var light = new ActorEntity();
			// Light sits at horizontal centre, 100 units above vertical centre.
			light.position = new Position(size.X*0.5, size.Y*0.5f - 100);
			var shadowController = new GlobalShadowController(() => light, _shadowContainer);
			engine.addComponent(shadowController);
			shadowController.setLightingModelScreen();
			startEffects();
		}

		protected override void onRemove()
		{
			base.onRemove();
			// The win sound may still be playing when the screen leaves, so it is faded out over
			// 200.
			SoundHelper.fadeOutAndStop(SoundRes.pack_win, 200);
		}

		//--------------------------------------
		//  PRIVATE METHODS
		//--------------------------------------

		private void playScreenMusic()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			applyMusic();
		}

		private void startEffects()
		{
			// Hidden here; continueEffects tweens it back to alpha 1.
			_caption.alpha = 0;
			// The self-tween only serves as a 500 ms timer before continueEffects.
			TweenUtil.tweenSelf(this, 500).onComplete(continueEffects);
		}

		private void continueEffects()
		{
			SoundHelper.playUi(SoundRes.pack_win, false);
			_nextButton.enabled = true;
			// Menu music replaces the win sound 5000 after this point, 5500 after startEffects.
			TweenUtil.tweenSelf(this, 5000).onComplete(playScreenMusic);

			const int DELAY = 700;
			// Timeline from onAdd: 500 + 700 = 1200 ms until the particle burst, then 600 more
			// until the caption reaches alpha 1 at 1800 ms.
			const int APPEAR_DURATION = 500 + 100;

			TweenUtil.tweenSelf(_caption, DELAY).onComplete(() => playCaptionEffect(_caption.position)).
				tween(APPEAR_DURATION).add(DisplayObject.ALPHA, 1f);
		}

		private void playCaptionEffect(Vector2 position)
		{
			SoundHelper.playUi(SoundRes.particles_level_complete_good_great_perfect, false);
			var p = ParticlesEmitter.create(CommonParticles.word_appear);
			p.position = position;
			p.autoPutToPool = false;
			_dustContainer.addChild(p);

			// The rate prompt appears only in the IOS_FREE configuration, and only while the app
			// data flag allows it.
			if (gameConfig == GameConfig.IOS_FREE && app.data.showRateThisAppAlert)
			{
				RateThisAppAlert.show();
			}
		}

		private void construct()
		{
			createBack();

			float centerY = size.Y*0.5f;

			_caption = new ResultLabel(ResultLabel.TapeType.PURPLE);
			_caption.text = messages.youDidIt;
			_caption.position = DisplayObject.V(size.X * 0.5, centerY - 260);
			_caption.parent = this;

			_dustContainer = new DisplayContainer();
			_dustContainer.parent = this;

			var dust = ParticlesEmitter.create(CommonParticles.main_dust);
			dust.autoPutToPool = false;
			dust.position = DisplayObject.V(size.X/2, size.Y/2);
			dust.parent = _dustContainer;

			_shadowContainer = new DisplayContainer();
			_shadowContainer.parent = this;

			_nextButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_next);
			_nextButton.parent = this;
			_nextButton.clickAction = () => { gotoNextPack(); };
			_nextButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
			// Centres the button using its scaled width: x = (size.X - width*scale)/2, placed 370
			// below the centre.
			_nextButton.position = DisplayObject.V((size.X - _nextButton.width*LocConstants.UI_BUTTONS_SCALE)*0.5, centerY + 370);
			// Stays disabled until continueEffects, so the screen cannot be left before the win
			// sound starts.
			_nextButton.enabled = false;

			TextField textField = new TextField(AppFont.FONT_40);
			// Half the gap between base.centerY + 180 and the button top. With base.centerY 512
			// and button y 882, topSpace = (882 - 512 - 180)/2 = 95, so the text sits at 787.
			float topSpace = (_nextButton.y - base.centerY - 180)*0.5f;
			textField.parent = this;
			textField.width = size.X - 100;
			textField.position = DisplayObject.V((size.X-textField.width)*0.5f, base.centerY + 180 + topSpace);
			textField.text = messages.allPacksPassedMsg;
			textField.shadowColor = FontColor.BLUE_SHADOW;
			textField.shadowOffset = DisplayObject.V(3, 4);
			textField.hAlignment = HAlign.CENTER;
			textField.vAlignment = VAlign.MIDDLE;

			MovieClip mcConfetti = new MovieClip(CommonBundle.mcWinScreenConfetti);
			mcConfetti.parent = this;
			mcConfetti.scaleXY = 1.5f;
			mcConfetti.position = DisplayObject.V((size.X - mcConfetti.width)*0.5f, 0);
			AnimationUtil.play(mcConfetti);
		}

		private void gotoNextPack()
		{
			// Scanning from the last index down means the first available pack found is the
			// highest-numbered one. If none is available, packNum keeps its old value and the map
			// still opens.
			for (int i = PackList.packList.Count - 1; i >= 0; i--)
			{
				PackData pack = PackList.getPackByNum(i);
				if (pack.available)
				{
					appData.packNum = i;
					break;
				}
			}

			Navigation.gotoPackMap(Navigation.Transitions.NONE);
		}

		private void createBack()
		{
			Vector2 center = size*0.5f;
			// The hole's top-left is offset (-264, -319) from the centre. The game_complete clip
			// goes 50 below it and is parented between the hole's back sprite and its front clip.
			Vector2 ventilationHolePos = DisplayObject.V(center.X - 264, center.Y - 319);

			var back = new CaveBackground(size);
			back.parent = this;

			Sprite ventilationHoleBackSprite = new Sprite(CommonBundle.ventilation_hole_back);
			ventilationHoleBackSprite.position = ventilationHolePos;
			ventilationHoleBackSprite.scaleXY = 2f;
			ventilationHoleBackSprite.parent = this;

			var mc = new MovieClip(LocBundle.game_complete);
			mc.position = DisplayObject.V(ventilationHolePos.X, ventilationHolePos.Y + 50);
			mc.parent = this;
			AnimationUtil.play(mc);

			var ventilationHoleMc = new MovieClip(CommonBundle.ventilation_hole);
			ventilationHoleMc.position = ventilationHolePos;
			ventilationHoleMc.parent = this;
		}

		//--------------------------------------
		//  VARIABLES
		//--------------------------------------

		private ResultLabel _caption;
		private DisplayContainer _shadowContainer;
		private DisplayContainer _dustContainer;
		private LightomaniaIconButton _nextButton;
	}
}
