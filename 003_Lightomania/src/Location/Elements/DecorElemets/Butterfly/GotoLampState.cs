/*
 * Sends the butterfly at the lamp and accelerates it within 250 units. On reaching 20 units it
 * pushes the lamp, reverses the butterfly and hands over to the fall state. A counter counts
 * frames upward and, each time it passes the limit, points the direction straight at the lamp.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class GotoLampState : ButterflyState
    {
        private const float ACCELERATION = .09f;
        private const int MAX_FLIGHT_TIME = 5000;

        private int _flightTime;
        private int _maxFlightTime;

        public GotoLampState()
        {
        }

        override protected void onInitialize()
        {
            canBeCanceled = true;
            isUpdatable = true;

            _maxFlightTime = Stage.timeToFrames(MAX_FLIGHT_TIME);
            _flightTime = 0;

            AnimationUtil.play(butterfly.renderer);
            butterfly.rendererRotationSpeed = 0;
            butterfly.rotation.angle = 0;

            butterfly.haveTarget = true;
            butterfly.speed = 2.5f;
            butterfly.targetPoint = loc.lamp.position.vector;
        }

        override protected void onUpdate()
        {
            _flightTime++;

            // The controller turns only a limited amount per frame, so this snap puts the
            // butterfly back in line with the lamp if it has drifted into circling.
            if (_flightTime > _maxFlightTime)
            {
                setDirectionToLamp();
                _flightTime = 0;
            }

            butterfly.targetPoint = loc.lamp.position.vector;

            checkTargetHitting();
        }

        private void checkTargetHitting()
        {
            var distance = Vector2.Distance(actor.position.vector, butterfly.targetPoint);
            if (distance < 250 && butterfly.speed < 4)
            {
                butterfly.speed += ACCELERATION;
            }

            if (Math.Abs(distance) < 20)
            {
                butterfly.controller.touchLamp();
                fallDown();
            }
        }

        private void setDirectionToLamp()
        {
            var subPoint = Vector2.Subtract(butterfly.targetPoint, butterfly.position.vector);
            butterfly.direction = Math.Atan2(subPoint.Y, subPoint.X);
        }

        private void fallDown()
        {
            // Reverses velocity at 70% so the butterfly bounces off; FallState clears haveTarget,
            // so this vector stays in effect.
            butterfly.speedVector *= -.7f;
            AnimationUtil.stop(butterfly.renderer);
            // The controller adds this spin to rotation each frame while falling, and FallState
            // zeroes it when the fall ends.
            butterfly.rendererRotationSpeed = RandomUtil.randomFloat(-.15, .15);

            dispatchButterflyComplete(butterfly.fall);
        }
    }
}
