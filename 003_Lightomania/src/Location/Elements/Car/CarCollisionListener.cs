/*
 * Watches one arrow part's physics body for collisions, plays a rate-limited collision sound, and
 * raises contactEvent when the other body's name equals PhysicsTag.COMMON. onInitialize turns on
 * collision detection and subscribes onCollision, onUpdate lowers a per-update cooldown, and
 * onDispose unsubscribes. The cooldown starts at 100 updates, so contacts right after creation
 * make no sound. After a sound plays it is set back to 15.
 */
using System;
using Lightomania.Location.Abstracts;
using Lightomania.Physics.Collision;
using RallaTo.Common.Utils;
using Lightomania.Utils;
using Lightomania.Location.Data;
using Lightomania.Location.Controllers;

namespace Lightomania.Location.Elements.Car
{
    class CarCollisionListener : PhysicsEntityState
    {
        private Action _contactAction;
        private int _soundTimeCounter = 100;

        /// <summary>
        /// Both accessors swap the delegate with a compare-exchange loop. If another thread changed
        /// _contactAction between the read and the swap, the exchange returns the newer value and
        /// the loop retries, so no subscription is lost.
        /// </summary>
        public event Action contactEvent
        {
            add
            {
                Action a;
                Action b = _contactAction;
                do
                {
                    a = b;
                    Action c = (Action)Delegate.Combine(a, value);
                    b = System.Threading.Interlocked.CompareExchange(ref _contactAction, c, a);
                } while (b != a);
            }
            remove
            {
                Action a;
                Action b = _contactAction;
                do
                {
                    a = b;
                    Action c = (Action)Delegate.Remove(a, value);
                    b = System.Threading.Interlocked.CompareExchange(ref _contactAction, c, a);
                } while (b != a);
            }
        }

        protected override void onInitialize()
        {
            physicsEntity.body.collideDetection = true;
            physicsEntity.body.onCollision += onCollision;
            isUpdatable = true;
        }

        protected override void onDispose()
        {
            base.onDispose();
            physicsEntity.body.onCollision -= onCollision;
        }

        protected override void onUpdate()
        {
            base.onUpdate();
            _soundTimeCounter--;
        }

        private void onCollision(PhysicsContact physicsContact)
        {
            var body = ContactUtil.findContactBody(physicsEntity, physicsContact);
            // The sound needs the cooldown below zero and a game state that is neither LOSE nor
            // INACTIVE. The contact event below is raised whether or not this branch runs.
            if (_soundTimeCounter < 0 && LocController.loc.gameState != GameState.LOSE && LocController.loc.gameState != GameState.INACTIVE)
            {
                // Impact strength is the sum of both bodies' speeds, not their relative speed. For
                // example, speeds of 3 and 4 give 7 even if both bodies move the same way.
                var velocity = physicsEntity.body.boxBody.LinearVelocity.Length() +
                               ContactUtil.findContactBody(physicsEntity, physicsContact).boxBody.LinearVelocity.Length();
                if (SoundsCollisionController.tryToPlayCollisionSound(physicsContact, velocity, physicsEntity))
                {
                    // The cooldown resets only when a sound actually played, so a rejected attempt
                    // lets the very next contact try again.
                    _soundTimeCounter = 15;
                }
            }
            if (approveBody(body))
            {
                EventUtil.dispatch(_contactAction);
            }
        }

        private bool approveBody(Lightomania.Physics.PhysicsBody body)
        {
            // A null name is rejected before the comparison.
            return body.name != null && body.name.Equals(PhysicsTag.COMMON);
        }

    }
}
