/*
 * Shows the results of a finished level: a cave backdrop, a lamp with three flash slots and wing
 * progress sprites, a jumps panel, a caption and up to three buttons, revealed by a timed
 * sequence. onAdd copies appData.tempLevelData into _levelData before construct and startEffects,
 * since both read it. Control passes through tween completions: startEffects, then checkPackUnlock
 * (which may show a pack-unlocked dialog first), then continueEffects, which schedules the jumps
 * count-up, one step per collected flash and finally the caption, whose completion calls
 * showCaption and sets _effectsCompleted. Pressing next or replay earlier jumps to the final state
 * through showResultsNow and navigates after NAVIGATE_NEXT_SCREEN_DELAY. Wing progress advances
 * one frame per achievement through addProgress.
 */
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Display;
using Lightomania.Location;
using Lightomania.Location.Components;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.Platforms;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;
using Lightomania.Utils;
using RallaTo.Motion;
using System.Collections.Generic;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Particles;
using Lightomania.Abstracts;

namespace Lightomania.UserInterface.Screens
{
	class LevelCompleteScreen : AppScreen
	{
		public LevelCompleteScreen()
		{
			bundles = AppBundles.locationBundles;
		}

		protected override void onAdd()
		{
			// Must be set before construct, which reads maxJumps, totalJumps and
			// superBonusCollected to build the panel, label, caption tape and buttons.
			_levelData = appData.tempLevelData;
			app.saveNow();
			construct();
			startEffects();
		}

		protected override void onRemove()
		{
			base.onRemove();
			// The win jingle started by continueEffects may still be playing when the screen is
			// removed, so it is faded out here.
			SoundHelper.fadeOutAndStop(SoundRes.level_win, 200);
		}

		protected override void onBackButton()
		{
			onBackButtonClick();
		}

		private void playScreenMusic()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			applyMusic();
		}

		private void startEffects()
		{
			initEngine();

			// The light actor is handed to the shadow controller below through a lambda, so the
			// shadows are cast from this point: horizontal centre, Y of 512.
			RallaTo.Engine.Data.Position levelWinPosition = new RallaTo.Engine.Data.Position(size.X * 0.5, 512);

			var light = new ActorEntity();
			light.position = levelWinPosition;

			var dust = ParticlesEmitter.create(CommonParticles.main_dust);
			dust.autoPutToPool = false;
			dust.position = V(size.X / 2, size.Y / 2);
			_dustContainer.addChild(dust);

			engine.start();

			// Created and added only after engine.start has run.
			var shadowController = new GlobalShadowController(() => light, _shadowContainer);
			engine.addComponent(shadowController);
			shadowController.setLightingModelScreen();

			// The whole reveal begins here: a self-tween of 100 whose completion runs
			// checkPackUnlock.
			TweenUtil.tweenSelf(this, 100).onComplete(checkPackUnlock);
		}

		private void checkPackUnlock()
		{
			var justUnlockedPack = appData.justUnlockedPack;
			// Without a pending unlock message, continueEffects runs after a further wait of 300.
			if (justUnlockedPack == null || !justUnlockedPack.showUnlockMessage)
			{
				TweenUtil.tweenSelf(this, 300).onComplete(continueEffects);
				return;
			}

			// Cleared before showing the dialog so the unlock message appears only once; the
			// dialog is given continueEffects to run next.
			justUnlockedPack.showUnlockMessage = false;

			Navigation.showNextPackUnlockedDialog(continueEffects);
		}

		private void continueEffects()
		{
			const int FLASH_MOVIECLIP_STEP = 400;
			const int FLASH_MOVIECLIP_APPEAR_TIME = 300;

			SoundHelper.playUi(SoundRes.level_win, false);

			TweenUtil.tweenSelf(this, 5000).onComplete(playScreenMusic);

			// time is the running start offset for each step. The jumps count starts at 100;
			// adding 1500 puts the first flash at 1600, and each further flash comes 400 later.
			// After the loop 200 more is added for the caption, so the caption starts at 3000 with
			// three flashes and at 1800 with none.
			int time = 100;

			// Counts the panel's TOTAL_JUMPS from 0 up to totalJumps over 800. On each update the
			// panel switches to its fail state as soon as the shown count passes maxJumps: with
			// maxJumps 5 and totalJumps 7 this happens as the count goes past 5. A result within
			// the limit instead earns a jump bonus burst and one progress step.
			TweenUtil
				.tweenSelf(_jumpsInfoPanel, time).tween(800).add(JumpsInfoPanel.TOTAL_JUMPS, _levelData.totalJumps)
				.onComplete(() =>
				{
					UIUtil.showSprite(_jumpsLabel, 600);
					if (_levelData.totalJumps <= _levelData.maxJumps)
					{
						playJumpBonusEffect(V(size.X * 0.5f, _jumpsInfoPanel.y));
						addProgress();
					}
				})
				.onUpdate(() =>
				{
					if (_jumpsInfoPanel.totalJumps > _levelData.maxJumps && !_jumpsInfoPanel.isFailState)
					{
						_jumpsInfoPanel.setFailState();
					}
				});

			time += 1500;

			//Flash effects

			for (int i = 0; i < _levelData.flashesCollected; i++)
			{
				// Indices follow flashesCollected into the three-entry arrays built by createLamp.
				MovieClip flash = _activeFlashes[i];
				flash.gotoRandomFrame();
				flash.play();
				flash.visible = true;
				flash.alpha = 0;
				flash.scaleXY = 1.3f;

				// The flash starts hidden by alpha 0 at scale 1.3, then fades in and grows to 1.5
				// over 300. A particle burst and one progress step are attached to this chain,
				// while the matching inactive sprite fades out over the same window.
				TweenUtil.tweenSelf(flash, time)
					.onComplete(() =>
					{
						playFlashParticleEffect(flash.position);
						addProgress();
					})
					.tween(FLASH_MOVIECLIP_APPEAR_TIME).add(ALPHA, 1).add(SCALE_XY, 1.5f);

				var inactiveFlash = _inactiveFlashes[i];
				TweenUtil.tweenSelf(inactiveFlash, time).tween(FLASH_MOVIECLIP_APPEAR_TIME).add(ALPHA, 0);

				time += FLASH_MOVIECLIP_STEP;
			}

			//Caption effect
			_caption.text = getCaptionMessage();
			_caption.alpha = 0;
			time += 200;

			const int CAPTION_APPEAR_TIME = 400;
			const int SCALE = 1;

			// Grows from 0.9 to 1 while fading in over 400. The caption's completion resets the
			// lamp from frame 1, set in createLamp, to frame 0 before showCaption.
			_caption.scaleXY = 0.9f;

			TweenUtil.tweenSelf(_caption, time)
				.onComplete(() =>
				{
					_lamp.currentFrame = 0;
					showCaption();
				})
				.tween(CAPTION_APPEAR_TIME).add(ALPHA, 1).add(SCALE_XY, SCALE);
		}

		private void showCaption()
		{			
			// Set first so the next and replay buttons navigate at once from here on.
			_effectsCompleted = true;

			var lampFlies = new ParticleRenderer(CommonParticles.level_complete_lamp_flies, _lampContainer);
			lampFlies.position = new Position(60, 60);

			engine.addComponent(lampFlies);

			playCaptionSoundEffect();
			playCaptionEffect(_caption.position);

			// Replaces the partial wing progress sprites with the full wings.
			if (_levelData.superBonusCollected)
			{
				playWingsEffect(_lampContainer.position);

				UIUtil.hideSprite(_leftWingProgress, 600);
				UIUtil.hideSprite(_rightWingProgress, 600);
				UIUtil.showSprite(_leftWing, 600);
				UIUtil.showSprite(_rightWing, 600);
			}

			// The tip shows only once across sessions, tracked by appData, and only when the super
			// bonus was missed. It fades in over 1000, holds for 3000, fades out over 1000 and is
			// then detached.
			if (!_levelData.superBonusCollected && !appData.wasHelpInCompletedScreen)
			{
				appData.wasHelpInCompletedScreen = true;

				string tipText = messages.formulaTip;

				WingsScreenTip helpTips = new WingsScreenTip(tipText);
				helpTips.parent = this;
				helpTips.alpha = 0;

				TweenUtil
					.tweenSelf<DisplayObject, float>(helpTips, 1000, ALPHA, 1)
					.tween(3000)
					.tween(1000).add(ALPHA, 0)
					.onComplete(() =>
					{
						helpTips.detachFromContainer();
						helpTips = null;
					});
			}
		}

		/// <summary>
		/// Both wings advance together. The frame reached equals the number of calls since the last
		/// reset: one for jumps within the limit and one per flash.
		/// </summary>
		private void addProgress()
		{
			_leftWingProgress.gotoNextFrame();
			_rightWingProgress.gotoNextFrame();
		}
		private string getCaptionMessage()
		{
			// Counts 0 and 1 share a message, 2 uses the next, and 3 picks excellent only with the
			// super bonus. Any other count falls through to the "Error!" text.
			switch (_levelData.flashesCollected)
			{
				case 0:
				case 1:
					return messages.good;

				case 2:
					return messages.greate;

				case 3:
					return _levelData.superBonusCollected ? messages.excellent : messages.perfect;
			}
			return "Error!";
		}

		void playCaptionSoundEffect()
		{
			// The excellent sound needs both the super bonus and all three flashes. Every other
			// result shares one sound.
			if (_levelData.superBonusCollected && _levelData.flashesCollected == 3)
			{
				SoundHelper.playUi(SoundRes.particles_level_complete_excellent, false);
			}
			else
			{
				SoundHelper.playUi(SoundRes.particles_level_complete_good_great_perfect, false);
			}
		}

		void onNextButtonClick()
		{
			// Before the reveal ends, the first press disables the screen, marks it finished and
			// snaps to the final state. Navigation then follows after NAVIGATE_NEXT_SCREEN_DELAY,
			// so the press is not handled twice.
			if (_effectsCompleted)
			{
				navigateToNextScreen();
			}
			else
			{
				enabled = false;
				_effectsCompleted = true;
				showResultsNow();
				TweenUtil.tweenSelf(this, NAVIGATE_NEXT_SCREEN_DELAY).onComplete(navigateToNextScreen);
			}
		}

		void onReplayLevelButtonClick()
		{
			if (_effectsCompleted)
			{
				replayLastLevel();
			}
			else
			{
				enabled = false;
				_effectsCompleted = true;
				showResultsNow();
				TweenUtil.tweenSelf(this, NAVIGATE_NEXT_SCREEN_DELAY).onComplete(replayLastLevel);
			}
		}

		static void navigateToNextScreen()
		{
			// Checked in this order: pack-complete wins over all-packs-complete, and only when
			// neither is set does play go to the next level.
			if (appData.gotoPackComplete)
			{
				Navigation.gotoPackComplete(Navigation.Transitions.QUICK);
			}
			else if (appData.gotoAllPacksComplete)
			{
				Navigation.gotoAllPacksPassedScreen(Navigation.Transitions.QUICK);
			}
			else
			{
				Navigation.gotoNextLevel(Navigation.Transitions.QUICK);
			}
		}

		static void replayLastLevel()
		{
			Navigation.replayLevel(Navigation.Transitions.QUICK);
		}

		/// <summary>
		/// Fades out every effect sound and cancels the pending tweens on the screen, the jumps
		/// panel, each flash pair that was animated and the caption. Particle emitters are left
		/// running.
		/// </summary>
		private void stopAllEffects()
		{
			SoundHelper.fadeOutAndStop(SoundRes.particles_jump_bonus_appear, 200);
			SoundHelper.fadeOutAndStop(SoundRes.lightning, 200);
			SoundHelper.fadeOutAndStop(SoundRes.level_win, 200);

			TweenUtil.removeSelfTweens(this);

			TweenUtil.removeSelfTweens(_jumpsInfoPanel);

			for (int i = 1; i <= _levelData.flashesCollected; i++)
			{
				MovieClip flash = _activeFlashes[i - 1];
				Sprite inactiveFlash = _inactiveFlashes[i - 1];

				TweenUtil.removeSelfTweens(inactiveFlash);
				TweenUtil.removeSelfTweens(flash);
			}

			TweenUtil.removeSelfTweens(_caption);
		}

		/// <summary>
		/// Wing progress is reset to frame 0 before steps are added again, so steps already taken
		/// by a partly played reveal are not counted twice. For example, with jumps within the
		/// limit and two flashes there are three addProgress calls, ending on frame 3. Every
		/// element is then set to its final look without tweens, and showCaption runs directly.
		/// </summary>
		private void showResultsNow()
		{
			const int ANIMATION_TIME = 600;

			SoundHelper.fadeOutAndStop(SoundRes.level_win, 400);

			_lamp.currentFrame = 0;
			_leftWingProgress.currentFrame = 0;
			_rightWingProgress.currentFrame = 0;

			TweenUtil.removeSelfTweens(_jumpsInfoPanel);
			_jumpsInfoPanel.alpha = 1;
			_jumpsInfoPanel.visible = true;
			_jumpsInfoPanel.totalJumps = _levelData.totalJumps;

			if (_levelData.totalJumps > _levelData.maxJumps)
			{
				_jumpsInfoPanel.setFailState();
			}
			else
			{
				addProgress();
			}

			UIUtil.showSprite(_jumpsLabel, ANIMATION_TIME);

			for (int i = 1; i <= _levelData.flashesCollected; i++)
			{
				MovieClip flash = _activeFlashes[i - 1];

				flash.gotoRandomFrame();
				TweenUtil.removeSelfTweens(flash);
				flash.play();
				flash.visible = true;
				flash.alpha = 1;
				flash.scaleXY = 1.5f;

				Sprite inactiveFlash = _inactiveFlashes[i - 1];

				TweenUtil.removeSelfTweens(inactiveFlash);
				inactiveFlash.alpha = 0;
				addProgress();
			}

			TweenUtil.removeSelfTweens(_caption);
			_caption.scaleXY = 1;
			_caption.alpha = 1;
			showCaption();
		}

		void construct()
		{
			float centerY = size.Y * 0.5f;

			createBack();
			createLamp();

			_shadowContainer = new DisplayContainer();
			_shadowContainer.parent = this;

			// The caption tape is purple when the super bonus was collected and blue otherwise.
			// Its text is replaced later by getCaptionMessage.
			_caption = new ResultLabel(!_levelData.superBonusCollected ? ResultLabel.TapeType.BLUE : ResultLabel.TapeType.PURPLE);
			_caption.text = messages.greate;
			_caption.position = V(size.X * 0.5, centerY - 340);
			_caption.parent = this;
			_caption.alpha = 0;

			_dustContainer = new DisplayContainer();
			_dustContainer.parent = this;

			_jumpsInfoPanel = new JumpsInfoPanel();
			_jumpsInfoPanel.parent = this;
			_jumpsInfoPanel.position = V(size.X * 0.5f - 75f, centerY);
			_jumpsInfoPanel.scaleXY = 1.5f;
			// The panel starts at 0 so continueEffects can count up from there.
			_jumpsInfoPanel.totalJumps = 0;
			_jumpsInfoPanel.maxJumps = _levelData.maxJumps;

			_jumpsLabel = new LimitedWidthTextField(AppFont.FONT_45);
			_jumpsLabel.width = 320;
			_jumpsLabel.position = V(size.X * 0.5f, _jumpsInfoPanel.position.Y + 60);
			_jumpsLabel.textField.hAlignment = HAlign.CENTER;
			_jumpsLabel.parent = this;
			_jumpsLabel.visible = false;

			if (_levelData.totalJumps <= _levelData.maxJumps)
			{
				_jumpsLabel.text = messages.goodJumps;
			}
			else
			{
				_jumpsLabel.text = messages.badJumps;
				_jumpsLabel.color = FontColor.GRAY;
			}

			var buttons = new DisplayContainer();

			var items = new List<LightomaniaIconButton>();

			LightomaniaIconButton replayLevelButton;
			items.Add(replayLevelButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_reset)
			{
				clickAction = onReplayLevelButtonClick
			});

			LightomaniaIconButton levelMapButton;
			items.Add(levelMapButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_menu)
			{
				clickAction = onBackButtonClick
			});

			LightomaniaIconButton nextButton;
			items.Add(nextButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_next)
			{
				clickAction = onNextButtonClick
			});

			// When the next screen is a pack or all-packs completion, only the next button is
			// kept.
			if (appData.gotoPackComplete || appData.gotoAllPacksComplete)
			{
				items.Remove(replayLevelButton);
				items.Remove(levelMapButton);
			}

			float buttonX = 0;

			// Each button is placed at the running sum of the previous buttons' scaled widths plus
			// a 20 gap. With scale s and width w, the second button sits at 20 + w*s. The group is
			// then centred horizontally, 20 above the bottom edge.
			foreach (var item in items)
			{
				item.parent = buttons;
				item.x = buttonX;
				item.scaleXY = LocConstants.UI_BUTTONS_SCALE;

				buttonX += 20f + item.width * (LocConstants.UI_BUTTONS_SCALE);
			}

			buttons.position = V((size.X - buttons.width) * 0.5, size.Y - buttons.height - 20);

			buttons.parent = this;

			if (app.data.showRateThisAppAlert && appData.levelNum == 10)
			{
				RateThisAppAlert.show();
			}
		}

		void onBackButtonClick()
		{
			// Sounds and tweens are stopped before leaving for the current pack's level map with
			// no transition.
			stopAllEffects();
			Navigation.gotoLevelMap(app.data.packNum, Navigation.Transitions.NONE);
		}

		void createLamp()
		{
			float centerY = size.Y * 0.5f;

			_lampContainer = new DisplayContainer();

			_lamp = new Sprite(CommonBundle.icon_lamp);
			_lamp.flipVertical = true;
			// Frame 1 is shown during the reveal. continueEffects and showResultsNow switch it to
			// frame 0.
			_lamp.currentFrame = 1;

			_activeFlashes = new MovieClip[3];
			_inactiveFlashes = new Sprite[3];

			for (int i = 0; i < 3; i++)
			{
				var activeFlash = new MovieClip(CommonBundle.flash_effect_static);
				activeFlash.visible = false;
				activeFlash.parent = _lampContainer;
				activeFlash.scaleXY = 1.5f;
				_activeFlashes[i] = activeFlash;

				var inactiveFlash = new Sprite(CommonBundle.flash_effect_inactive);
				inactiveFlash.parent = _lampContainer;
				_inactiveFlashes[i] = inactiveFlash;

				new DisplayObjectMover(_activeFlashes[i], 1000, 5, 0, true, 0);
				new DisplayObjectMover(_inactiveFlashes[i], 1000, 5, 0, true, 0);
			}

			// Each inactive sprite shares its position with its active flash so the fade swaps one
			// for the other. Positions are relative to the lamp container: left, raised middle and
			// right.
			_inactiveFlashes[1].position = _activeFlashes[1].position = V(50, 140);
			_inactiveFlashes[0].position = _activeFlashes[0].position = V(-25, 110);
			_inactiveFlashes[2].position = _activeFlashes[2].position = V(125, 110);

			_wingsContainer = new DisplayContainer();

			_rightWing = new Sprite(CommonBundle.wing);
			_rightWing.position = V(85, 2);
			_rightWing.visible = false;

			_rightWingProgress = new Sprite(CommonBundle.wing_progress);
			_rightWingProgress.position = _rightWing.position;

			_leftWing = new Sprite(CommonBundle.wing);
			// The left wing and its progress sprite are mirrored with scaleX -1, and each progress
			// sprite sits on its full wing's position.
			_leftWing.scaleX = -1;
			_leftWing.position = V(55, 2);
			_leftWing.visible = false;

			_leftWingProgress = new Sprite(CommonBundle.wing_progress);
			_leftWingProgress.scaleX = -1;
			_leftWingProgress.position = _leftWing.position;

			_leftWingProgress.parent = _wingsContainer;
			_rightWingProgress.parent = _wingsContainer;
			_rightWing.parent = _wingsContainer;
			_leftWing.parent = _wingsContainer;

			_wingsContainer.position = V(0, 0);
			_wingsContainer.parent = _lampContainer;
			_lamp.parent = _lampContainer;

			_lampContainer.position = V(size.X * 0.5f - 65, centerY - 230);
			_lampContainer.parent = this;

			new DisplayObjectMover(_lampContainer, 1000, 5, 0, true, 0);
		}

		void createBack()
		{
			var centerPos = size * 0.5f;

			// The back and animated hole sprites share this offset from the screen centre. The
			// characters are centred horizontally, 162 below the centre.
			var holePosition = V(centerPos.X - 272, centerPos.Y - 319);

			CaveBackground background = new CaveBackground(size);
			background.parent = this;

			var hole = new Sprite(CommonBundle.ventilation_hole_back);
			hole.position = holePosition;
			hole.parent = this; 
			hole.scaleXY = 2;

			var holeActive = new MovieClip(CommonBundle.ventilation_hole);
			holeActive.position = holePosition;
			holeActive.parent = this;

			var holeCharacters = new MovieClip(CommonBundle.chars_on_pipe);
			holeCharacters.parent = this;

			holeCharacters.position = V((size.X - holeCharacters.width) * 0.5, size.Y * 0.5 + 162);
		}

		void playFlashParticleEffect(Microsoft.Xna.Framework.Vector2 position)
		{
			SoundHelper.playUi(SoundRes.lightning, false);

			Microsoft.Xna.Framework.Vector2 offset = V(20, 20);
			var effect = ParticlesEmitter.create(CommonParticles.flash_appear);
			// flash.position is relative to the lamp container, so the burst is added there,
			// shifted by (20, 20).
			effect.position = position + offset;
			effect.autoPutToPool = false;
			_lampContainer.addChild(effect);
		}

		void playWingsEffect(Microsoft.Xna.Framework.Vector2 position)
		{
			// The burst is placed at the lamp container's position plus (70, 30) and added to the
			// dust container.
			Microsoft.Xna.Framework.Vector2 offset = V(70, 30);
			var effect = ParticlesEmitter.create(CommonParticles.star_appear);
			effect.position = position + offset;
			effect.autoPutToPool = false;
			_dustContainer.addChild(effect);
		}

		void playJumpBonusEffect(Microsoft.Xna.Framework.Vector2 position)
		{
			SoundHelper.playUi(SoundRes.particles_jump_bonus_appear, false);
			var effect = ParticlesEmitter.create(CommonParticles.jump_bonus_appear);
			effect.position = position;
			effect.autoPutToPool = false;
			addChild(effect);
		}

		void playCaptionEffect(Microsoft.Xna.Framework.Vector2 position)
		{
			var effect = ParticlesEmitter.create(CommonParticles.word_appear);
			effect.position = position;
			effect.autoPutToPool = false;
			_dustContainer.addChild(effect);
		}

		/// <summary>
		/// The wait after a skipping button press before navigating, long enough for the 600 reveal
		/// animations in showResultsNow.
		/// </summary>
		const int NAVIGATE_NEXT_SCREEN_DELAY = 2000;

		Sprite _lamp;
		MovieClip[] _activeFlashes;
		Sprite[] _inactiveFlashes;
		LevelData _levelData;
		ResultLabel _caption;
		DisplayContainer _shadowContainer;
		DisplayContainer _dustContainer;
		DisplayContainer _wingsContainer;
		DisplayContainer _lampContainer;
		/// <summary>
		/// False while the reveal runs. showCaption and the button handlers set it to true, and
		/// after that the buttons navigate straight away.
		/// </summary>
		bool _effectsCompleted;
		Sprite _rightWingProgress;
		Sprite _leftWingProgress;
		Sprite _rightWing;
		Sprite _leftWing;
		JumpsInfoPanel _jumpsInfoPanel;
		LimitedWidthTextField _jumpsLabel;
	}
}
