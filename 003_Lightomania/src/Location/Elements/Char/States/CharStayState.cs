using System;
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using RallaTo.Motion;
using RallaTo.Engine.Components;
using RallaTo.Engine.Resources;
using Lightomania.Location.Actions;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
using Lightomania.Utils;
using Lightomania.Bundles;
using Lightomania.Location.Elements.Char.States.Idle;
using Lightomania.Location.Elements.Char.Components;

namespace Lightomania.Location.Elements.Char.States
{
	/// <summary>
	/// Keeps a free-standing character upright and idle on the ground. Each time it is entered, the
	/// body angle is normalised and, except on the first entry, tweened back toward upright. A
	/// timer repeats that correction. The return sound plays when the tilt was over 0.2 radians
	/// during active play with the sight off. Leaving the screen starts a 1.5-second fail check
	/// that ends if the character comes back into view. Contacts and flashes by the other character
	/// play reaction processes that end in following it. Touch toggles the sight, movement switches
	/// to the fly state, and an idle delay can put the character to sleep.
	/// </summary>
	public class CharStayState : CharStaticState
	{
		private TimerActivity _correctRotationTimer = new TimerActivity(3000, 1000);
		private CharNearestController _nearestController = new CharNearestController();
		/// <summary>
		/// Tilt in radians from the nearest upright angle, 0 or 2π, above which the return sound
		/// plays.
		/// </summary>
		private const float DELTA_ROTATION = 0.2f;
		private bool _makeRotationCorrection;
		private SoundResource[] _rotateBackSounds;
		private bool _checkFailStarted;
		private DelayActivity _delayFail;

		public CharStayState() : base()
		{
			_rotateBackSounds = new SoundResource[]{SoundRes.char_returns, SoundRes.char_returns_purple};
		}

		protected override void onInitialize()
		{
			base.onInitialize();
			isUpdatable = true;
			idleController.isActive = true;
			_checkFailStarted = false;
			// The checks below compare the angle with π, 0 and 2π, so it is normalised and pushed
			// back to the body first.
			physicsEntity.body.rotation.angle = Geom.normalizeAngle(physicsEntity.body.rotation.angle);
			physicsEntity.body.applyRotation();
			// Skipped on the first entry, so a newly created character keeps its starting angle.
			// Later entries correct at once.
			if(_makeRotationCorrection)
			{
				correctRotation();
			}
			_makeRotationCorrection = true;
			initializeRenderer();
			// Measures from whichever upright is nearer. With an angle of 6.1, the minimum is 2π
			// and the gap is about 0.18, so there is no sound. With an angle of 1.0, the gap is
			// 1.0 and the sound plays.
			var minimum = physicsEntity.body.rotation.angle > Math.PI ? Math.PI * 2 : 0;
			if(Math.Abs(physicsEntity.body.rotation.angle - minimum) > DELTA_ROTATION && loc.gameState == GameState.ACTIVE && !sightIsActive)
			{
				SoundHelper.playShort(_rotateBackSounds[charEntity.typeNum], false);
			}
			eyesController.lookAtUserImmediately();
			idleController.setProcess(idleController.lookAtUser);
			addComponent(_nearestController);
			// Covers a touch that began before this state was entered, so the sight still opens.
			if(charEntity.touchHandler.isTouchedOnChar)
				onTouchOnCharBegin();
		}

		private void initializeRenderer()
		{
			rendererController.mainAnim = CharAnims.char_an_breathe;
			switch(loc.gameState)
			{
				case GameState.LOSE:
					if(charEntity.screenListener.isInScreenBounds)
					{
						rendererController.playToEndAndStop(CharAnims.char_an_sad);
					}
					else
					{
						rendererController.play(CharAnims.char_an_breathe);
					}
					break;
				default:
					rendererController.play(CharAnims.char_an_breathe);
					break;
			}
		}

		internal override void onSightActivateEvent(bool isActive)
		{
			base.onSightActivateEvent(isActive);
			idleController.onSightActivateEvent(isActive);
			eyesController.onSightActivateEvent(isActive);
			// Recorded after the controllers react; onInitialize reads it to suppress the return
			// sound.
			sightIsActive = isActive;
			if(isActive)
			{
				SoundHelper.fadeOutAndStop(_rotateBackSounds[charEntity.typeNum], 0);
			}
		}

		protected override void onUpdate()
		{
			if(_correctRotationTimer.tick)
			{
				correctRotation();
			}
			if(_checkFailStarted)
			{
				// The check continues only while the character is still off screen. Coming back
				// clears it.
				_checkFailStarted = !charEntity.screenListener.isInScreenBounds;
				// levelFailAction.isInitialized is checked so that the fail action is not run
				// while it is already initialised.
				if(_delayFail.complete && !loc.actorsPool.levelFailAction.isInitialized)
				{
					LevelFailAction.execute();
				}
			}
		}

		private void correctRotation()
		{
			// Rotates toward 2π above π and toward 0 otherwise, taking the shorter way to upright.
			var rotationTarget = physicsEntity.body.rotation.angle > Math.PI ? Math.PI * 2 : 0;
			TweenUtil.tweenSelf(physicsEntity.body, 350).add(PhysicsBody.ROTATION, (float)rotationTarget);
		}

		internal override void onOtherContactFlash (PhysicsContact contact)
		{
			var otherChar = loc.findOtherChar(charEntity);
			if(charEntity.charState.rendererController.currentAnim == CharAnims.char_an_hit || otherChar.isDead || idleController.currentProcess == idleController.charHappy3)
				return;
			idleController.charHappy3.customFinalProcess = idleController.followChar;
			idleController.setProcess(idleController.charHappy3);
		}

		internal override void onLeaveScreen ()
		{
			// Only one fail countdown runs at a time, and only during active play.
			if(loc.gameState != GameState.ACTIVE || _checkFailStarted)
				return;
			_checkFailStarted = true;
			_delayFail = new DelayActivity(1500);
		}

		internal override void onContactChar (PhysicsContact contact)
		{
			charEntity.activityListener.dispatchActivity();
			// Plays the hit reaction and then follows the other character.
			idleController.charHit.customFinalProcess = idleController.followChar;
			idleController.setProcess(idleController.charHit);
		}

		internal override void onContactThorn (PhysicsContact contact)
		{
			CharActions.contactThorn(charEntity, contact);
		}

		internal override void onCharDetectedByLaser ()
		{
			CharActions.setDetectedByLaser(charEntity);
		}
		
		internal override void onCharDetectedByCamera ()
		{
			CharActions.setDetectedByCamera(charEntity);
		}
		
		internal override void onContactFlash (PhysicsContact contact)
		{
			CharActions.contactFlash(charEntity, contact);
		}

		internal override void onContactSticky (PhysicsContact contact)
		{
			CharActions.contactSticky(charEntity, contact);
		}

		internal override void onSeparateSticky (PhysicsContact contact)
		{
			CharActions.separateSticky(charEntity, contact);
		}

		internal override void onDelayActivity ()
		{
			// The character never falls asleep at the goal or when the level disables sleeping.
			if(loc.gameState == GameState.GOAL || !loc.charSleepEnabled)
				return;
			charEntity.state = charEntity.sleepState;
		}

		internal override void onStartMoving()
		{
			// Closes the sight on the state currently held by the physics entity before switching
			// to flying.
			CharActions.deactivateSight(physicsEntity.state as CharState, false);
			physicsEntity.state = charEntity.flyState;
		}

		internal override void onTouchOnCharBegin()
		{
			CharActions.activateSight(this);
		}

		internal override void onTouchOnCharEnd()
		{
			// The second argument differs from onChangeGameState, which passes false.
			CharActions.deactivateSight(this, true);
		}
	}
}
