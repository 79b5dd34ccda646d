/*
 * Moves a cockroach each frame and switches its states as the butterfly controller does: a
 * completing state names its successor, or the weighted pool supplies one. Unlike the butterfly,
 * the cockroach's velocity is rebuilt from speed and direction every frame whatever haveTarget
 * holds, and the sprite is rotated to the heading. A screen touch within 80 units of the cockroach
 * switches it to the escape state, fleeing from the touched point.
 */
using System;
using RallaTo.Common.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachController : LocController
    {
        public const float GRAVITY = .15f;
        public const float ROTATION_STEP = .06f * (float) Math.PI*2;
        public const float MAX_SPEED = 4f;
        public static Rectangle walkBounds = new Rectangle(0, 100, LocConstants.LOC_WIDTH, 700);

        public CockroachController()
        {
        }

        override protected void onInitialize()
        {
            setCockroachState(cockroach.stayState);
            // Removed again in onDispose, so a disposed controller stops reacting to touches.
            loc.inputListener.touchBeginEvent += onTouchScreen;
            isUpdatable = true;
        }

        override protected void onDispose()
        {
            loc.inputListener.touchBeginEvent -= onTouchScreen;
        }

        private void onTouchScreen(Microsoft.Xna.Framework.Input.Touch.TouchLocation obj)
        {
            if (loc.engine.isPaused) return;

            // Converts the touch into the cockroach layer's coordinates before measuring the
            // distance to the cockroach's position.
            var localPoint = cockroach.renderer.layer.globalToLocal(obj.Position);
            var dis = Vector2.Distance(localPoint, cockroach.position.vector);

            if (dis < 80)
            {
                // The escape point is stored in the same layer space used for
                // the check.
                cockroach.escapeState.escapePoint = localPoint;
                setCockroachState(cockroach.escapeState);
            }
        }

        public void setCockroachState(CockroachState state)
        {
            if (cockroach.state != null)
            {
                ((CockroachState)cockroach.state).cockroachStateCompleteEvent -= onCurrentStateComplete;
            }
            cockroach.state = state;
            state.cockroachStateCompleteEvent += onCurrentStateComplete;
        }

        private void onCurrentStateComplete(CockroachState nextState)
        {
            if (nextState == null)
            {
                setCockroachState(cockroach.statesPool.acquireObject());
            }
            else
            {
                setCockroachState(nextState);
            }
        }

        override protected void onUpdate()
        {
            cockroach.position.vector += cockroach.speedVector;
            cockroach.renderer.renderRotation.angle = cockroach.direction;
            // Moving before rebuilding means a turn made this frame takes effect on the next one.
            cockroach.speedVector = V(cockroach.speed * Math.Cos(cockroach.direction), cockroach.speed * Math.Sin(cockroach.direction));

            if (cockroach.haveTarget)
            {
                adjustRotation();
            }
        }

        private void adjustRotation()
        {
            var subPoint = Vector2.Subtract(cockroach.targetPoint, cockroach.position.vector);
            double directionPoint = Math.Atan2(subPoint.Y, subPoint.X);

            var angleDiff = RallaTo.Common.Utils.MathUtil.angleDiff(cockroach.direction, directionPoint);

            // ROTATION_STEP is 0.12π, about 0.377, so differences below it close by 80%; larger
            // ones turn 12% of the difference. The result scales with speed over MAX_SPEED, which
            // exceeds 1 while escaping at speed 5: an angleDiff of 1 turns 0.12 × 1.25 = 0.15
            // radians per frame.
            var delta = Math.Abs(angleDiff) < ROTATION_STEP ? .8 * angleDiff : Math.Min(.12 * angleDiff,
                                                                                        ROTATION_STEP);

            cockroach.direction += delta * (cockroach.speed / MAX_SPEED);
        }

        public CockroachEntity cockroach
        {
            get { return (CockroachEntity)parent; }
        }
    }
}
