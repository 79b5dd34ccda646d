/*
 * Wanders the butterfly between random points in flightBounds. It picks a new point whenever it
 * comes within 50 units of the current one, and it ends with no chosen successor after a random
 * number of frames.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class RandomFlightState : ButterflyState
    {
        private const float MIN_TARGET_DISTANCE = 2500;
        private const int MIN_FLIGHT_TIME = 4000;
        private const int MAX_FLIGHT_TIME = 10000;

        private int _flightTime;

        public RandomFlightState()
        {
        }

        override protected void onInitialize()
        {
            canBeCanceled = true;
            isUpdatable = true;

            setFlightPoint();

            _flightTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_FLIGHT_TIME, MAX_FLIGHT_TIME));
            butterfly.speed = 2.0f;
            butterfly.speedVector *= -.7f; //if need stop then stop

            AnimationUtil.play(butterfly.renderer);
            butterfly.rendererRotationSpeed = 0;
            butterfly.rotation.angle = 0;
        }

        override protected void onUpdate()
        {
            _flightTime--;
            checkTargetHitting();

            if (_flightTime < 0)
            {
                dispatchButterflyComplete();
            }
        }

        private void setFlightPoint()
        {
            var rect = ButterflyController.flightBounds;
            // Width and Height act as upper limits here, so X falls between -100 and LOC_WIDTH +
            // 100 and Y between -100 and LOC_HEIGHT - 300.
            butterfly.targetPoint = LocController.V(RandomUtil.randomInt(rect.X, rect.Width), RandomUtil.randomInt(rect.Y, rect.Height));
            butterfly.haveTarget = true;
        }

        private void checkTargetHitting()
        {
            var distance = Microsoft.Xna.Framework.Vector2.DistanceSquared(actor.position.vector, butterfly.targetPoint);
            // MIN_TARGET_DISTANCE is compared with the squared distance, so 2500 means 50 units.
            if (Math.Abs(distance) < MIN_TARGET_DISTANCE)
            {
                setFlightPoint();
            }
        }
    }
}
