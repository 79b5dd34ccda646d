/*
 * Runs the cockroach away from a touched point to a random spot 150 to 300 units off, kept inside
 * walkBounds. It plays a click and a looping step sound while it runs. The controller must set
 * escapePoint before installing the state, because the target is computed from it on
 * initialization. On arriving within 25 units it hands over to stay, and disposal fades the step
 * loop out.
 */
using System;
using RallaTo.Common.Utils;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachEscapeState : CockroachState
    {
        private const float MIN_TARGET_DISTANCE = 625;
        private const int MIN_ESCAPE_DISTANCE = 150;
        private const int MAX_ESCAPE_DISTANCE = 300;

        public Vector2 escapePoint;

        public CockroachEscapeState()
        {
        }

        override protected void onInitialize()
        {
            canBeCanceled = true;
            isUpdatable = true;

            setEscapePoint();

            //reset speed
            cockroach.speed = 5.0f;
            cockroach.speedVector *= -.7f; //if need stop then stop

            RallaTo.Display.Utils.AnimationUtil.play(cockroach.renderer);

            SoundHelper.playShort(SoundRes.ladybug_click);
            SoundHelper.playLong(SoundRes.ladybug_step, true);
        }

        override protected void onDispose()
        {
            base.onDispose();
            SoundHelper.fadeOutAndStop(SoundRes.ladybug_step, 100);
        }

        override protected void onUpdate()
        {
            checkTargetHitting();
        }

        private void setEscapePoint()
        {
            cockroach.targetPoint = getEscapePoint();
            cockroach.haveTarget = true;
        }

        private void checkTargetHitting()
        {
            var distance = Microsoft.Xna.Framework.Vector2.DistanceSquared(actor.position.vector, cockroach.targetPoint);
            // 625 is a squared distance, so arrival means within 25 units.
            if (Math.Abs(distance) < MIN_TARGET_DISTANCE)
            {
                dispatchCockroachComplete(cockroach.stayState);
            }
        }

        private Microsoft.Xna.Framework.Vector2 getEscapePoint()
        {
            var currentPoint = cockroach.position.vector;
            var sub = Vector2.Subtract(currentPoint, escapePoint);
            // sub points from the touch to the cockroach, so the angle leads away from the touch:
            // with the cockroach at (500, 400), a touch at (530, 400) and a distance of 200, the
            // angle is π and the point is (300, 400).
            float angle = (float)Math.Atan2(sub.Y, sub.X);
            var dist = RandomUtil.randomFloat(MIN_ESCAPE_DISTANCE, MAX_ESCAPE_DISTANCE);

            var direction = getPointForDirection(currentPoint, angle, dist);
            var sign = RandomUtil.randomSign();

            // Contains tests X from 0 up to LOC_WIDTH and Y from 100 up to 800; a point outside is
            // swung 0.1 radians at a time, always in the direction chosen by the random sign.
            while (!CockroachController.walkBounds.Contains(direction))
            {
                angle += sign * .1f;
                direction = getPointForDirection(currentPoint, angle, dist);
            }

            return direction;
        }

        private Vector2 getPointForDirection(Vector2 fromPoint, float angle, float dist)
        {
            return LocController.V(Math.Cos(angle) * dist, Math.Sin(angle) * dist) + fromPoint;
        }
    }
}
