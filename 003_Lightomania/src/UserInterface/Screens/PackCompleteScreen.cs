/*
 * Shows the result screen after a pack is finished. onAdd loads the current pack, sets
 * appData.gotoPackComplete to false and saves, then builds a cave backdrop with a caption, a wing
 * count and buttons. It then starts the engine with a shadow controller whose light sits at the
 * horizontal center, 512 units down. Self-tweens act as timers for the reveal: the win sound
 * plays, the wings icon and then the caption fade in, each with a particle burst, and menu music
 * follows. The next button moves to the following pack if one exists; the map button opens the
 * current pack's level map.
 */
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.Location.Shadow;
using Lightomania.UserInterface.Controls;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Lightomania.Bundles;
using Lightomania.Utils;
using RallaTo.Motion;
using RallaTo.Engine.Particles;
using Lightomania.UserInterface.Buttons;
using Lightomania.Abstracts;
using Lightomania.Location.Elements;
using RallaTo.Engine.Data;
using Lightomania.Platforms;

namespace Lightomania.UserInterface.Screens
{
	class PackCompleteScreen : AppScreen
	{
		private PackData _packData;

		private ResultLabel _caption;
		private DisplayContainer _shadowContainer;
		private DisplayContainer _dustContainer;

		private WingsCountIcon _wingsIcon;

		public PackCompleteScreen():base()
		{
            
		}

		protected override void onAdd()
		{
			_packData = PackList.getPackByNum(appData.packNum);
			
			// Cleared before app.saveNow below, so the saved data already holds false.
			appData.gotoPackComplete = false;
			
			initEngine();
			app.saveNow();

			construct();
			engine.start();

			ActorEntity light = new ActorEntity();
			light.position = new Position(size.X * 0.5, 512);
			// The light entity is captured by a lambda, so the controller reads it through the
			// delegate rather than taking a copy of its position.
			GlobalShadowController shadowController = new GlobalShadowController(()=>light, _shadowContainer);
			engine.addComponent(shadowController);
			shadowController.setLightingModelScreen();

			startEffects();
		}

		protected override void onRemove()
		{
			base.onRemove();
			SoundHelper.fadeOutAndStop(SoundRes.pack_win, 200);
		}

		private void playScreenMusic()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			applyMusic();
		}

		private void startEffects()
		{
			_caption.alpha = 0;
			_wingsIcon.alpha = 0;

			// A self-tween with no properties works as a plain delay: continueEffects runs 500 ms
			// after the screen is added.
			TweenUtil.tweenSelf(this, 500).onComplete(continueEffects);
		}

		private void continueEffects()
		{
			SoundHelper.playUi( SoundRes.pack_win );
			TweenUtil.tweenSelf(this, 5000).onComplete(playScreenMusic);
			// Delays count from when continueEffects runs. The icon waits 700 ms and the caption
			// 1400 ms; each burst fires at the end of its wait, as the 600 ms fade-in starts.
			// Music replaces the win sound after 5000 ms.
			int t = 700;
			TweenUtil.tweenSelf(_wingsIcon, t).onComplete( ()=>playWingsEffect( _wingsIcon.position ) ).tween(600).add( DisplayObject.ALPHA, 1 );
			t+=700;
			TweenUtil.tweenSelf(_caption, t).onComplete( ()=>playCaptionEffect( _caption.position) ).tween(600).add( DisplayObject.ALPHA, 1 );
		}

		private void playWingsEffect( Vector2 position )
		{
			var emt = ParticlesEmitter.create( CommonParticles.star_appear );
			emt.position = position;
			emt.autoPutToPool = false;
			_dustContainer.addChild( emt );
		}

		private void playCaptionEffect( Vector2 position )
		{
			SoundHelper.playUi( SoundRes.particles_level_complete_good_great_perfect );
		
			var emt = ParticlesEmitter.create( CommonParticles.word_appear );
			emt.position = position;
			emt.autoPutToPool = false;
			_dustContainer.addChild( emt );

			// The rate prompt appears only on the IOS_FREE configuration and only while
			// app.data.showRateThisAppAlert is set.
			if (gameConfig == GameConfig.IOS_FREE && app.data.showRateThisAppAlert)
			{
				RateThisAppAlert.show();
			}
		}

		protected override void onBackButton ()
		{
			goTelevelMap();
		}

		private void construct()
		{
			createBack();

			// The caption sits 260 above the vertical middle, and the wings icon sits 150 below
			// the caption.
			float midlle = size.Y * 0.5f;

			_caption = new ResultLabel(ResultLabel.TapeType.PURPLE);
			_caption.text = messages.packComplete;
			_caption.position = DisplayObject.V( size.X * 0.5, midlle - 260 );
			_caption.parent = this;

			_wingsIcon = new WingsCountIcon(1, AppFont.FONT_70, string.Empty);
			_wingsIcon.parent = this;
			_wingsIcon.position = DisplayObject.V( size.X * 0.5, _caption.position.Y + 150 );
			_wingsIcon.count = PackList.totalWings(_packData);
			_wingsIcon.hAlignment = HAlign.CENTER;
			
			_dustContainer = new DisplayContainer();
			_dustContainer.parent = this;
			ParticlesEmitter particlesEmitter = ParticlesEmitter.create( CommonParticles.main_dust );
			particlesEmitter.autoPutToPool = false;
			particlesEmitter.position = DisplayObject.V(size.X / 2, size.Y / 2);
			particlesEmitter.parent = _dustContainer;
			
			_shadowContainer = new DisplayContainer();
			_shadowContainer.parent = this;

			var buttons = new DisplayContainer();

			//mapButton
			LightomaniaIconButton mapButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_menu);
			mapButton.clickAction = goTelevelMap;
			
			//nextButton
			LightomaniaIconButton nextButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_next);
			nextButton.clickAction = delegate() 
			{
				setNextPackActiveInSelectPackScreen();
				Navigation.gotoPackMap(Navigation.Transitions.LOADING);
			};
			
			var list = new System.Collections.Generic.List<DisplayObject>();
			list.Add(nextButton);
			
			// On WINDOWS_PHONE only the next button is placed.
			if (app.gameConfig != GameConfig.WINDOWS_PHONE)
			{
				list.Add(mapButton);
			}
			
			// Buttons are laid out left to right, each starting at the previous x plus its scaled
			// width plus a 20 gap. With a width of 100 and a scale of 0.8, they sit at 0 and 100.
			// The row is then centered horizontally, 20 above the bottom edge.
			float x = 0;
			foreach (var b in list)
			{
				b.parent = buttons;
				b.x = x;
				b.scaleXY = LocConstants.UI_BUTTONS_SCALE;
				x += b.width * LocConstants.UI_BUTTONS_SCALE + 20;
			}
			
			buttons.position = DisplayObject.V( (this.size.X - buttons.width) * 0.5, this.size.Y - buttons.height - 20);
			buttons.parent = this;

			if (gameConfig.showFullVersionButton)
			{
				BuyFullVersionPanelPacket buyFullVersion = new BuyFullVersionPanelPacket(this.GetType().Name);
				buyFullVersion.parent = this;
				buyFullVersion.position = DisplayObject.V( this.size.X - 100, this.size.Y - 50);
			}
		}

		private static void goTelevelMap()
		{
			Navigation.gotoLevelMap(app.data.packNum);
		}

		/// <summary>
		/// If packNum + 1 has no pack, packNum stays as it is, so the pack map opens on the same
		/// pack.
		/// </summary>
		private void setNextPackActiveInSelectPackScreen()
		{
			PackData nextPack = PackList.getPackByNum(appData.packNum + 1);
			
			if (nextPack != null)
			{
				appData.packNum += 1;
			}
		}

		private void createBack()
		{
			Vector2 center = this.size * 0.5f;
			// Same offset from the center as in PackSelectScreen, so the hole art lines up when
			// switching between the two screens.
			Vector2 holePos = DisplayObject.V( center.X - 264, center.Y - 319);
			CaveBackground background = new CaveBackground(this.size);
			background.parent = this;
			
			Sprite holeBack = new Sprite(CommonBundle.ventilation_hole_back);
			holeBack.position = holePos;
			holeBack.scaleXY = 2;
			holeBack.parent = this;

			MovieClip holeLight = new MovieClip(CommonBundle.ventilation_hole);
			holeLight.position = holePos;
			holeLight.parent = this;
			
			MovieClip topPipe = new MovieClip(CommonBundle.chars_on_pipe);
			topPipe.parent = this;
			topPipe.position = DisplayObject.V( (this.size.X - topPipe.width) * 0.5, this.size.Y * 0.5 + 162 );
		}
	}
}
