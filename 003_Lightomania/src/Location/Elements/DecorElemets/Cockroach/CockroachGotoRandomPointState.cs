/*
 * Sends the cockroach toward a random point ahead of it and reports when it gets there. On
 * initialize, getNextWayPoint turns cockroach.direction by a random angle and picks a random
 * distance. setToBoundsPoint keeps turning until the point falls inside
 * CockroachController.walkBounds. The state then starts the walk animations and a looping step
 * sound. Each update measures the squared distance to the target and dispatches completion once it
 * is inside the arrival radius. Dispose fades out the step sound that initialize started.
 */
using System;
using System.Linq;
using FarseerPhysics.Dynamics.Contacts;
using Lightomania.Bundles;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Lightomania.Physics.Collision;
using RallaTo.Display.Utils;


namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachGotoRandomPointState : CockroachState
    {
        /// <summary>
        /// Compared with a squared distance, so this is a 25-unit arrival radius (625), which
        /// avoids a square root every frame.
        /// </summary>
        private const float MIN_TARGET_DISTANCE = 25*25;
        private const int MIN_WALK_DISTANCE = 50;
        private const int MAX_WALK_DISTANCE = 200;
        /// <summary>
        /// A quarter turn in radians: each random turn is between 0 and π/2, with its sign chosen
        /// separately.
        /// </summary>
        private const float MAX_ANGLE = (float) (Math.PI/2);


        public CockroachGotoRandomPointState()
        {
        }

        protected override void onInitialize()
        {
            canBeCanceled = true;
            isUpdatable = true;
            setWalkPoint();
            cockroach.speed = 2;
            // Reverses and shrinks the current speed vector, for example (10, 0) becomes (-7, 0).
            cockroach.speedVector *= -0.7f;
            AnimationUtil.play(cockroach.renderer);
            AnimationUtil.play(cockroach.mustacheRenderer);
            SoundHelper.playLong(SoundRes.ladybug_step, true);
        }

        protected override void onDispose()
        {
            base.onDispose();
            SoundHelper.fadeOutAndStop(SoundRes.ladybug_step);
        }

        protected override void onUpdate()
        {
            checkTargetHitting();
        }

        private void setWalkPoint()
        {
            cockroach.targetPoint = getNextWayPoint();
            cockroach.haveTarget = true;
        }

        private void checkTargetHitting()
        {
            var dist = Vector2.DistanceSquared(actor.position.vector, cockroach.targetPoint);
            
            // Once within 25 units, completion is dispatched with no next state, and again on
            // every later update until the state is replaced.
            if (Math.Abs(dist) < MIN_TARGET_DISTANCE)
            {
                dispatchCockroachComplete();
            }
        }

        private Vector2 getNextWayPoint()
        {
            var a = (float) cockroach.direction;

            // Example: a direction of 0, a sign of -1 and a draw of 0.5 give a heading of -0.5
            // radians.
            a += RandomUtil.randomSign()*RandomUtil.randomFloat(0, MAX_ANGLE);

            var dist = getRandomWalkDistance();
            var next = getPointForDirection(cockroach.position.vector, a, dist);

            next = setToBoundsPoint(cockroach.position.vector, next, dist, a);

            return next;
        }

        private Vector2 setToBoundsPoint(Vector2 fromPoint, Vector2 nextPoint, float dist, float a)
        {
            var randSign = RandomUtil.randomSign();

            // The sign is drawn once and kept for every step, so the search sweeps one way around
            // the circle of radius dist. It returns only when a point lies inside the bounds.
            while (!CockroachController.walkBounds.Contains(nextPoint))
            {
                a += randSign* RandomUtil.randomFloat(0, MAX_ANGLE);
                nextPoint = getPointForDirection(fromPoint, a, dist);
            }
            
            return nextPoint;
        }

        private Vector2 getPointForDirection(Vector2 fromP, float a, float dist)
        {
            // Converts polar to Cartesian around fromP, with a in radians: a = 0 and dist = 100
            // from (50, 50) give (150, 50).
            return LocController.V(Math.Cos(a)*dist, Math.Sin(a)*dist) + fromP;
        }

        private float getRandomWalkDistance()
        {
            return RandomUtil.randomFloat(MIN_WALK_DISTANCE, MAX_WALK_DISTANCE);
        }
    }
}
