/*
 * Keeps the butterfly circling near the lamp by aiming at a point 30 units from it in a random
 * direction, re-rolled on its own countdown. The lamp position is re-read every frame, so the
 * butterfly follows the lamp if it moves. When the flight countdown expires, the state names its
 * successor itself instead of leaving it to the pool.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class FlyAroundLampState : ButterflyState
    {
        private const float TARGET_DISTANCE = 30f;
        private const int MIN_FLIGHT_TIME = 5000;
        private const int MAX_FLIGHT_TIME = 10000;
        private const int MIN_CHANGE_TARGET_TIME = 200;
        private const int MAX_CHANGE_TARGET_TIME = 500;

        private int _changeTargetTime;
        private int _flightTime;
        private Vector2 _targetShift;

        public FlyAroundLampState()
        {
        }

        override protected void onInitialize()
        {
            canBeCanceled = true;
            isUpdatable = true;

            AnimationUtil.play(butterfly.renderer);
            butterfly.rendererRotationSpeed = 0;
            butterfly.rotation.angle = 0;

            butterfly.haveTarget = true;
            butterfly.speed = 2.5f;
            butterfly.targetPoint = loc.lamp.position.vector;

            _flightTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_FLIGHT_TIME, MAX_FLIGHT_TIME));

            // Picking the first offset here resets both the offset and its countdown, so values
            // left from an earlier run are never used.
            changeTarget();
        }

        override protected void onUpdate()
        {
            _flightTime--;
            _changeTargetTime--;

            butterfly.targetPoint = loc.lamp.position.vector + _targetShift;

            if (_changeTargetTime < 0)
            {
                changeTarget();
            }

            if (_flightTime < 0)
            {
                // In GAME_PLAY the butterfly then flies into the lamp. Elsewhere it goes back to random
                // flight, since hitting the lamp is absent there.
                if (loc.behaviour == LocationBehaviour.GAME_PLAY)
                {
                    dispatchButterflyComplete(butterfly.goToLamp);
                }
                else
                {
                    dispatchButterflyComplete(butterfly.randomFlight);
                }
            }
        }

        private void changeTarget()
        {
            _changeTargetTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_CHANGE_TARGET_TIME, MAX_CHANGE_TARGET_TIME));
            var angle = RandomUtil.randomFloat(-Math.PI, Math.PI);

            // A random angle in [-π, π] puts the point on a circle of radius 30 around the lamp:
            // an angle of π/2 gives (0, 30).
            _targetShift = LocController.V(TARGET_DISTANCE * Math.Cos(angle), TARGET_DISTANCE * Math.Sin(angle));
        }
    }
}
