/*
 * Makes the butterfly trail another butterfly, or the lamp when no other butterfly is found. It
 * aims at a point 20 units from the target in a random direction. That direction is re-rolled
 * whenever its countdown runs out, and the state ends with no chosen successor when the flight
 * countdown does.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class ButterflyFollowState : ButterflyState
    {
        private const float TARGET_DISTANCE = 20f;
        private const int MIN_FLIGHT_TIME = 5000;
        private const int MAX_FLIGHT_TIME = 10000;
        private const int MIN_CHANGE_TARGET_TIME = 100;
        private const int MAX_CHANGE_TARGET_TIME = 300;

        private int _changeTargetTime;
        private int _flightTime;
        private ActorEntity _targetButterfly;
        private Vector2 _targetShift;

        public ButterflyFollowState()
        {
        }

        override protected void onInitialize()
        {
            setTarget();
            if (_targetButterfly == null)
            {
                dispatchButterflyComplete();
            }

            isUpdatable = true;
            canBeCanceled = true;

            AnimationUtil.play(butterfly.renderer);
            butterfly.rendererRotationSpeed = 0;
            butterfly.rotation.angle = 0;

            butterfly.haveTarget = true;
            butterfly.speed = 2.5f;

            // Both counters count frames and drop by one per update.
            _flightTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_FLIGHT_TIME, MAX_FLIGHT_TIME));
        }

        override protected void onUpdate()
        {
            _flightTime--;
            _changeTargetTime--;

            butterfly.targetPoint = _targetButterfly.position.vector + _targetShift;
            // _changeTargetTime is not reset on initialization, so the first new offset comes once
            // the counter left from the last run (0 on first use) drops below zero; until then the
            // previous offset stays.
            if (_changeTargetTime < 0)
            {
                changeTarget();
            }

            if (_flightTime < 0)
            {
                dispatchButterflyComplete();
            }
        }

        private void setTarget()
        {
            ButterflyEntity other;
            ListUtil.getRandomItem(LocController.loc.butterflies, (e) => e != butterfly, out other);
            // The cast lets the lamp stand in through ?? when no other butterfly passes the
            // filter.
            _targetButterfly = (ActorEntity)other ?? LocController.loc.lamp;
        }

        private void changeTarget()
        {
            _changeTargetTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_CHANGE_TARGET_TIME, MAX_CHANGE_TARGET_TIME));
            var angle = RandomUtil.randomFloat(-Math.PI, Math.PI);

            // Places the aim point on a circle of radius 20 around the target: an angle of 0 gives
            // (20, 0).
            _targetShift = LocController.V(TARGET_DISTANCE * Math.Cos(angle), TARGET_DISTANCE * Math.Sin(angle));
        }
    }
}
