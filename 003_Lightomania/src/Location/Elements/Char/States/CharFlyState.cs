/*
 * Steers a flying character's rotation and animation on each update according to its sub-state,
 * and routes physics contacts and touches to CharActions. PULLED faces along the velocity, REBOUND
 * spins, and near the lamp the character turns by a lamp-based angle. Contact with a saucepan or
 * another character switches to REBOUND, and the first common contact switches to KNOCKED. The
 * character drops to the stay state when its body sleeps or it stays nearly still too long, and
 * leaving the screen starts a timed level-fail check.
 */
using System;

using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;

using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Actions;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Physics.Collision;
using Lightomania.Utils;

using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.States {

	public class CharFlyState : CharState {
		private SubState _subState;
		private bool _checkFailStarted = false;
		private DelayActivity _delayFail;
		private MovieClipRenderer _goalEyesRenderer;
		private float _currentVelocity;
		private int _flyStateIdleCounter;

		public CharFlyState() {
		}

		protected override void onInitialize() {
			base.onInitialize();
			_subState = SubState.PULLED;
			isUpdatable = true;
			_checkFailStarted = false;
			charEntity.soundsController.enabled = true;
			rendererController.mainAnim = CharAnims.char_an_fly;
			rendererController.play(CharAnims.char_an_fly);
		}

		protected override void onUpdate() {
			_currentVelocity = charEntity.body.linearVelocity.Length();
			// Counts consecutive updates with speed under .01; any faster update resets it to
			// zero.
			_flyStateIdleCounter = _currentVelocity < .01 ? _flyStateIdleCounter + 1 : 0;
			switch (_subState) {
				case SubState.PULLED:
					updatePulled();
					break;
				case SubState.REBOUND:
					updateRebound();
					break;
				case SubState.GO_TO_LAMP:
					updateGoToLamp();
					break;
				case SubState.GO_FROM_LAMP:
					updateGoFromLamp();
					break;
			}
			updateDistanceToLamp();
			// Started by onLeaveScreen. The flag clears once the character is back inside screen
			// bounds, which stops the check.
			if (_checkFailStarted) {
				_checkFailStarted = !charEntity.screenListener.isInScreenBounds;
				// The fail fires once the 1500 delay is complete, unless the level fail action is
				// already initialized, so it runs only once.
				if (_delayFail.complete && !loc.actorsPool.levelFailAction.isInitialized) {
					LevelFailAction.execute();
				}
			}
			// More than 120 consecutive near-still updates count as stopped.
			if (_flyStateIdleCounter > 120) {
				charEntity.state = charEntity.stayState;
			}
		}

		private void updatePulled() {
			// Below speed .4 the character keeps its last angle.
			if (_currentVelocity < .4f) return;
			// Uses the negated angle of the velocity vector from the origin, so the character
			// faces where it moves.
			double angle = -Geom.getAngle(new Vector2(), physicsEntity.body.linearVelocity);
			physicsEntity.rotation.angle = angle;
			physicsEntity.body.applyRotation();
		}

		private void updateRebound() {
			// Adds .3 each update, a steady spin until another sub-state takes over.
			physicsEntity.rotation.angle += .3;
			physicsEntity.body.applyRotation();
		}

		private void updateGoFromLamp() {
			double angle = Math.PI - Geom.getAngle(loc.lamp.position.vector, charEntity.position.vector);
			physicsEntity.rotation.angle = angle;
			physicsEntity.body.applyRotation();
		}

		private void updateGoToLamp() {
			// Turns by pi minus the angle between lamp and character positions; GO_FROM_LAMP uses
			// the same formula.
			double angle = Math.PI - Geom.getAngle(loc.lamp.position.vector, charEntity.position.vector);
			physicsEntity.rotation.angle = angle;
			physicsEntity.body.applyRotation();
		}

		private void updateDistanceToLamp() {
			// Runs after every sub-state handler, so coming within 125 of the lamp overrides
			// PULLED, REBOUND or KNOCKED.
			float dist = Vector2.Distance(charEntity.position.vector, loc.lamp.position.vector);
			if (dist < 125) {
				if (_subState != SubState.GO_TO_LAMP) {
					_subState = SubState.GO_TO_LAMP;
					// Plays once and holds the last frame, with no main animation resumed.
					rendererController.playToEndAndStop(CharAnims.char_an_fly_to_lamp);
				}
			} else {
				// Only leaving while in GO_TO_LAMP switches to GO_FROM_LAMP, which loops the
				// from-lamp animation and makes it the main one.
				if (_subState == SubState.GO_TO_LAMP) {
					_subState = SubState.GO_FROM_LAMP;
					rendererController.mainAnim = CharAnims.char_an_fly_from_lamp;
					rendererController.play(CharAnims.char_an_fly_from_lamp);
				}
			}
		}

		internal override void onChangeGameState() {
			// Eyes are added only when the goal is reached with the global shadow on. Index 0 puts
			// them below the other children of the tips layer.
			if (LocController.loc.gameState == GameState.GOAL && LocController.loc.globalShadowEnabled) {
				_goalEyesRenderer = new MovieClipRenderer(LocBundle.char_eyes_fly);
				_goalEyesRenderer.renderPosition = charEntity.position;
				_goalEyesRenderer.renderRotation = charEntity.rotation;
				_goalEyesRenderer.layer = loc.tipsLayer;
				addComponent(_goalEyesRenderer);
				loc.tipsLayer.setChildIndex(_goalEyesRenderer.clip, 0);
				AnimationUtil.play(_goalEyesRenderer);
			}
		}

		internal override void onSightActivateEvent(bool isActive) {
			base.onSightActivateEvent(isActive);
			sightIsActive = isActive;
		}

		internal override void onContactThorn(PhysicsContact contact) {
			CharActions.contactThorn(charEntity, contact);
		}

		internal override void onCharDetectedByLaser() {
			CharActions.setDetectedByLaser(charEntity);
		}

		internal override void onCharDetectedByCamera() {
			CharActions.setDetectedByCamera(charEntity);
		}

		internal override void onContactFlash(PhysicsContact contact) {
			CharActions.contactFlash(charEntity, contact);
		}

		internal override void onContactLamp(PhysicsContact contact) {
			CharActions.contactLamp(charEntity, contact);
		}

		internal override void onContactSaucepan(PhysicsContact contact) {
			CharActions.contactSaucepan(charEntity, contact);
			_subState = SubState.REBOUND;
		}

		internal override void onContactChar(PhysicsContact contact) {
			_subState = SubState.REBOUND;
			CharActions.contactChar(charEntity, contact);
		}

		internal override void onContactSticky(PhysicsContact contact) {
			CharActions.contactSticky(charEntity, contact);
		}

		internal override void onSeparateSticky(PhysicsContact contact) {
			CharActions.separateSticky(charEntity, contact);
		}

		internal override void onContactCommon(PhysicsContact contact) {
			// Only the first common contact is handled until the sub-state changes, for example
			// near the lamp.
			if (_subState == SubState.KNOCKED) return;
			_subState = SubState.KNOCKED;
			CharActions.contactCommon(charEntity, contact);
		}

		internal override void onBodyStartSleeping() {
			// A sleeping body ends the flight at once, without waiting for the idle counter.
			physicsEntity.state = charEntity.stayState;
		}

		internal override void onLeaveScreen() {
			// Acts only in the ACTIVE game state and only once per exit. Further exits are ignored
			// until the check clears.
			if (loc.gameState == GameState.ACTIVE && !_checkFailStarted) {
				_checkFailStarted = true;
				_delayFail = new DelayActivity(1500);
			}
		}

		internal override void onTouchOnCharBegin() {
			CharActions.activateSight(this);
		}

		internal override void onTouchOnCharEnd() {
			CharActions.deactivateSight(this, true);
		}

		private enum SubState {
			PULLED, REBOUND, KNOCKED, GO_TO_LAMP, GO_FROM_LAMP
		}
	}
}
