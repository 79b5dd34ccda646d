/*
 * Keeps a character stuck to a sticky element through a Farseer weld joint. The joint field must
 * be set before the state initializes. On entry, the character's sounds are disabled, it breathes
 * and looks at the user, and the joint gets a breakpoint and a Broke handler. When the joint
 * breaks, the character is switched to flying after a forced transform-change event. Closing the
 * sight restores breathing and lookAtUser. Other contacts play reactions or go to CharActions, and
 * a lamp contact is ignored once the goal is reached.
 */
using System;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using FarseerPhysics.Dynamics.Joints;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Location.Elements.Sticky;
using Lightomania.Physics.Joints;
using Lightomania.Physics.Collision;
using Lightomania.Location.Elements.Char.States.Idle;
using FarseerPhysics.Dynamics;

namespace Lightomania.Location.Elements.Char.States
{

	public class CharStickedState : CharStaticState
	{
		/// <summary>
		/// Sticky element this character is attached to.
		/// </summary>
		public StickyEntity sticky;
		/// <summary>
		/// Weld joint holding the character; it is cleared on dispose.
		/// </summary>
		public PhysicsWeldJoint joint;
		public long destroyStep;

		public CharStickedState()
		{

		}

		protected override void onInitialize()
		{
			// Runs the static-state setup first, so the sticked pool is built before the idle
			// chain starts here.
			base.onInitialize();
			charEntity.soundsController.enabled = false;
			rendererController.mainAnim = CharAnims.char_an_breathe;
			rendererController.play(CharAnims.char_an_breathe);
			idleController.isActive = true;
			eyesController.lookAtUserImmediately();
			idleController.setProcess(idleController.lookAtUser);
			// Farseer raises Broke once the joint's load passes Breakpoint; onBrokeJoint then
			// frees the character.
			joint.boxJoint.Breakpoint = 4000;
			joint.boxJoint.Broke += onBrokeJoint;
		}

		protected override void onDispose()
		{
			// Unsubscribes before the reference is dropped so the broken-joint handler cannot fire
			// on a disposed state.
			joint.boxJoint.Broke -= onBrokeJoint;
			joint = null;
		}

		void onBrokeJoint (Joint joint, float p1)
		{
			// Raises the transform-change event before the switch to flyState.
			charEntity.dispatchForceChangedTransformEvent();
			charEntity.state = charEntity.flyState;
		}

		internal override void onSightActivateEvent(bool isActive)
		{
			base.onSightActivateEvent(isActive);
			idleController.onSightActivateEvent(isActive);
			eyesController.onSightActivateEvent(isActive);
			sightIsActive = isActive;
			// When the sight closes, breathing and the look at the user restart here, as well as
			// in the idle controller.
			if(!isActive)
			{
				rendererController.mainAnim = CharAnims.char_an_breathe;
				rendererController.play(CharAnims.char_an_breathe);
				eyesController.lookAtUserImmediately();
				idleController.setProcess(idleController.lookAtUser);
			}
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

		internal override void onContactLamp (PhysicsContact contact)
		{
			// At the goal the lamp contact is ignored.
			if(loc.gameState == GameState.GOAL)
				return;
			CharActions.contactLamp(charEntity, contact);
		}

		internal override void onContactChar (PhysicsContact contact)
		{
			charEntity.activityListener.dispatchActivity();
			idleController.charHit.customFinalProcess = idleController.followChar;
			idleController.setProcess(idleController.charHit);
		}

		internal override void onOtherContactFlash (PhysicsContact contact)
		{
			var otherChar = loc.findOtherChar(charEntity);
			// Unlike the stay state, this does not skip when happy3 is already running, so the
			// process restarts.
			if(charEntity.charState.rendererController.currentAnim == CharAnims.char_an_hit || otherChar.isDead)
				return;
			idleController.charHappy3.customFinalProcess = idleController.followChar;
			idleController.setProcess(idleController.charHappy3);
		}

		internal override void onContactCommon (PhysicsContact contact)
		{
			CharActions.contactCommon(charEntity, contact);
		}

		internal override void onTouchOnCharBegin()
		{
			CharActions.activateSight(this);
		}
		
		internal override void onTouchOnCharEnd()
		{
			CharActions.deactivateSight(this, true);
		}
	}
}
