/*
 * Routes every event that concerns one character to that character's current CharState.
 * onInitialize subscribes to location game-state and shoot events, to world contact listeners
 * keyed by this character's tag paired with another tag, and to the entity's state, screen,
 * body-sleep, activity, movement, touch and detection events. Each handler calls the matching hook
 * on state. That property reads charEntity.charState on every call, so a state change applies to
 * the next event without resubscribing. Touch handlers drop input while the engine is paused.
 */
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Location.Elements.Char.Components;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Physics.Collision;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Lightomania.Analytics;

namespace Lightomania.Location.Elements.Char
{
	public class CharEventHandler : CharController
	{
		public CharEventHandler()
		{
		}
		
		#region ============ Methods ============
		
		/// <summary>
		/// Every subscription below goes through charEntity. The entity and its screenListener,
		/// bodyState, activityListener, speedHandler, input and touchHandler components must
		/// already exist when this runs.
		/// </summary>
		protected override void onInitialize()
		{
			loc.gameStateChangeEvent += onChangeGameState;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.STICKY).onContact += onContactSticky;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.STICKY).onSeparation += onSeparateSticky;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.LAMP).onContact += onContactLamp;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.FLASH).onContact += onContactFlash;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.SAUCEPAN).onContact += onContactSaucepan;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.THORN).onContact += onContactThorn;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.COMMON).onContact += onContactCommon;
			// The location supplies the second character's tag, so this listener fires when the
			// two characters touch each other.
			loc.world.getContactListener(charEntity.tag, loc.findOtherCharTag(charEntity)).onContact += onContactChar;
			
			// This listener is keyed by the other character's tag, not this one's. A flash
			// touching the other character is forwarded to this character's state as
			// onOtherContactFlash.
			loc.world.getContactListener(loc.findOtherCharTag(charEntity), PhysicsTag.FLASH).onContact += onOtherContactFlash;
			
			charEntity.statePrevChangeEvent += onPrevChangeStateEvent;
			charEntity.statePostChangeEvent += onPostChangeStateEvent;
			
			charEntity.screenListener.leaveScreenEvent += onLeaveScreen;
			charEntity.bodyState.onSleep += onBodyStartSleeping;
			charEntity.activityListener.delayActivityEvent += onDelayActivity;
			charEntity.activityListener.activityEvent += onActivityHappened;
			
			charEntity.speedHandler.startMovingEvent += onStartMoving;
			charEntity.speedHandler.stopMovingEvent += onStopMoving;
			
			charEntity.input.touchBeginEvent += onTouchBegin;
			charEntity.input.touchEndEvent += onTouchEnd;
			charEntity.touchHandler.touchOnCharBeginEvent += onTouchOnCharBegin;
			charEntity.touchHandler.touchOnCharEndEvent += onTouchOnCharEnd;
			charEntity.onDetectByLaserEvent += onCharDetectedByLaser;
			charEntity.onDetectByCameraEvent += onCharDetectedByCamera;
			charEntity.sightActivateEvent += onSightActivateEvent;
			
			loc.charShootEvent += onCharShoot;
		}

		private void onStopMoving()
		{
			state.onStopMoving();
		}

		private void onStartMoving()
		{
			state.onStartMoving();
		}

		private void onTouchBegin(TouchLocation touch)
		{
			// Touches are discarded while paused, not queued. A touch that begins during a pause
			// and ends after it reaches the state as an end without a begin.
			if (engine.isPaused) return;
			state.onTouchBegin(touch);
		}
		
		private void onTouchEnd(TouchLocation touch)
		{
			if (engine.isPaused) return;
			state.onTouchEnd(touch);
		}
		
		private void onTouchOnCharBegin()
		{
			if (engine.isPaused) return;
			state.onTouchOnCharBegin();
		}
		
		private void onTouchOnCharEnd()
		{
			if (engine.isPaused) return;
			state.onTouchOnCharEnd();
		}
		
		private void onActivityHappened()
		{
			state.onActivityHappened();
		}
		
		private void onOtherContactFlash(PhysicsContact contact)
		{
			state.onOtherContactFlash(contact);
		}
		
		private void onContactSticky(PhysicsContact contact)
		{
			state.onContactSticky(contact);
		}
		
		private void onSeparateSticky(PhysicsContact contact)
		{
			state.onSeparateSticky(contact);
		}
		
		private void onContactLamp(PhysicsContact contact)
		{
			state.onContactLamp(contact);
		}
		
		private void onContactFlash(PhysicsContact contact)
		{
			state.onContactFlash(contact);
		}
		
		private void onContactSaucepan(PhysicsContact contact)
		{
			state.onContactSaucepan(contact);
		}
		
		private void onContactThorn(PhysicsContact contact)
		{
			state.onContactThorn(contact);
		}
		
		private void onDetected()
		{
			state.onCharDetectedByLaser();
		}

		private void onContactCommon(PhysicsContact contact)
		{
			state.onContactCommon(contact);
		}

		private void onContactChar(PhysicsContact contact)
		{
			state.onContactChar(contact);
		}

		private void onChangeGameState()
		{
			state.onChangeGameState();
		}

		private void onLeaveScreen()
		{
			state.onLeaveScreen();
		}
		
		private void onBodyStartSleeping()
		{
			state.onBodyStartSleeping();
		}
		
		private void onDelayActivity()
		{
			state.onDelayActivity();
		}

		private void onCharShoot(CharEntity charEntity)
		{
			state.onCharShoot(charEntity);
		}

		/// <summary>
		/// The detecting entity passed by the event is not handed on; the state only learns that a
		/// detection happened.
		/// </summary>
		private void onCharDetectedByLaser(CharEntity charEntity)
		{
			state.onCharDetectedByLaser();
		}

		private void onCharDetectedByCamera(CharEntity charEntity)
		{
			state.onCharDetectedByCamera();
		}

		private void onSightActivateEvent(bool isActive)
		{
			state.onSightActivateEvent(isActive);
		}

		/// <summary>
		/// The parameter named state shadows the property, so this.state is needed to reach the
		/// current CharState. The parameter is the ActorState carried by the entity's event.
		/// </summary>
		private void onPrevChangeStateEvent(ActorState state)
		{
			this.state.onPrevChangeStateEvent(state);
		}
		
		private void onPostChangeStateEvent(ActorState state)
		{
			this.state.onPostChangeStateEvent(state);
		}

		/// <summary>
		/// Not cached, so all handlers follow whatever state the entity holds at the moment of the
		/// call.
		/// </summary>
		public CharState state
		{
			get
			{
				return charEntity.charState;
			}
		}

		#endregion
	}
}
