/*
 * Moves a butterfly each frame and switches its behaviour states. The current state drives
 * movement through fields on the entity. While haveTarget is set, the controller rebuilds the
 * velocity from speed and direction and turns the direction toward targetPoint. Once it is
 * cleared, whatever velocity the state left is applied unchanged. When a state signals completion,
 * the controller installs the successor it named or, given none, one drawn from the entity's
 * statesPool.
 */
using System;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Char.States;
using Microsoft.Xna.Framework;
#pragma warning disable 1591

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class ButterflyController : LocController
    {
        public const float GRAVITY = .15f;
        public const float ROTATION_STEP = .06283186f;
        public const float MAX_SPEED = 4f;
        public const float MAX_LAMP_TOUCH_IMPULSE = 0.05f;
        public const float MAX_CHAR_TOUCH_IMPULSE = 0.6f;
        public static Rectangle flightBounds = new Rectangle(-100, -100, LocConstants.LOC_WIDTH + 100, LocConstants.LOC_HEIGHT - 300);

        public ButterflyController()
        {
        }

        override protected void onInitialize()
        {
            setButterflyState(butterfly.randomFlight);
            isUpdatable = true;
        }

        /// <summary>
        /// The previous state's handler is removed before subscribing, so only the current state's
        /// completion is heard; if the next state is the same instance, this keeps it at one
        /// subscription.
        /// </summary>
        private void setButterflyState(ButterflyState state)
        {
            if (butterfly.state != null)
            {
                ((ButterflyState)butterfly.state).butterflyStateCompleteEvent -= onCurrentStateComplete;
            }
            butterfly.state = state;
            state.butterflyStateCompleteEvent += onCurrentStateComplete;
        }

        private void onCurrentStateComplete(ButterflyState nextState)
        {
            if (nextState == null)
            {
                setButterflyState(butterfly.statesPool.acquireObject());
            }
            else
            {
                setButterflyState(nextState);
            }
        }

        override protected void onUpdate()
        {
            butterfly.position.vector += butterfly.speedVector;

            // Flips the sprite to face the direction of horizontal travel.
            butterfly.renderer.scaleX = butterfly.speedVector.X >= 0 ? 1 : -1;
            butterfly.rotation.angle += butterfly.rendererRotationSpeed;

            if (butterfly.haveTarget)
            {
                // The velocity is rebuilt after the move, so a turn made by adjustRotation this
                // frame shows up in the next frame's motion.
                butterfly.speedVector = V(butterfly.speed * Math.Cos(butterfly.direction), butterfly.speed * Math.Sin(butterfly.direction));
                adjustRotation();
            }
        }

        private void adjustRotation()
        {
            var subPoint = Vector2.Subtract(butterfly.targetPoint, butterfly.position.vector);
            double directionPoint = Math.Atan2(subPoint.Y, subPoint.X);

            var angleDiff = RallaTo.Common.Utils.MathUtil.angleDiff(butterfly.direction, directionPoint);

            // Small differences close by 80% per frame; larger ones move 12% of the difference,
            // capped at ROTATION_STEP. The turn then scales with speed over MAX_SPEED: an
            // angleDiff of 0.03 gives 0.024, and times 2.5/4 that is 0.015 radians.
            var delta = Math.Abs(angleDiff) < ROTATION_STEP ? .8 * angleDiff : Math.Min(.12 * angleDiff,
                                                                                        ROTATION_STEP);

            butterfly.direction += delta * (butterfly.speed / MAX_SPEED);
        }

        public void touchLamp()
        {
            // The impulse grows with speed: at 2.5 it is 0.05 * 2.5 / 4 = 0.03125, and at speed 4
            // it is the full 0.05.
            var impulse = MAX_LAMP_TOUCH_IMPULSE * butterfly.speed / MAX_SPEED;
            var vector = V(impulse * Math.Cos(butterfly.direction), impulse * Math.Sin(butterfly.direction));
            loc.lamp.body.boxBody.ApplyLinearImpulse(vector);

            if (loc.gameState == GameState.ACTIVE)
            {
                loc.showParticleEffect(LocParticles.lamp_reaction, loc.lamp.position, loc.bugsLayer);
                SoundHelper.playShort(SoundRes.insect_hits_lamp);
            }
        }

        //NOTE: also use by BiteCarState
        public void touchChar(CharEntity charEntity)
        {
            // A sleeping character gets an activity dispatch instead of the bite reaction.
            if (charEntity.state is CharSleepState)
            {
                charEntity.activityListener.dispatchActivity();
            }
            else
            {
                charEntity.charState.onButterFlyBite(butterfly);
            }
        }

        public ButterflyEntity butterfly { get { return (ButterflyEntity)parent; } }
    }
}
