/*
 * Moves an entity back and forth along a straight line through its starting position. onInitialize
 * computes two anchors at the given distance on either side, then starts an endless chain of
 * linear tweens in which moveForward heads to the bottom anchor and moveBack heads to the up
 * anchor, each calling the other on completion. The component has no onUpdate; the tweens drive
 * all motion, and onDispose removes them.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Engine.Data;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Components
{
    internal class EntityMover : LocController
    {
        private readonly ActorEntity _entity;

        private readonly int _movePeriod;

        private readonly float _distance;

        private readonly float _direction;

        private readonly bool _randomStart;

        private Vector2 _startPosition;

        private Vector2 _upAnchor;

        private Vector2 _bottomAnchor;


        public EntityMover(ActorEntity entity, int movePeriod, float distance, float direction, bool randomStart = false)
        {
            _entity = entity;
            _movePeriod = movePeriod;
            _distance = distance;
            _direction = direction;
            _randomStart = randomStart;
        }


        protected override void onInitialize()
        {
            base.onInitialize();

            _startPosition = _entity.position.vector;
            // The x offset uses sine and the y offset uses cosine, so direction 0 moves along y;
            // example: distance 50 and direction 0 give anchors at start plus (0, 50) and start
            // minus (0, 50).
            _upAnchor = _startPosition + new Vector2(_distance * (float)Math.Sin(_direction), _distance * (float)Math.Cos(_direction));
            _bottomAnchor = _startPosition - new Vector2(_distance * (float)Math.Sin(_direction), _distance * (float)Math.Cos(_direction));

            if (_randomStart)
            {
                // A random fraction r places the entity r times the distance toward the up anchor,
                // and the first tween to the bottom anchor lasts r times the period before the
                // regular chain takes over.
                float randomMultiplier = RandomUtil.randomFloat(0, 1);
                float randomAngleOffsetLength = _distance * randomMultiplier;
                Vector2 randomDirectionOffset = _startPosition + new Vector2(randomAngleOffsetLength * (float)Math.Sin(_direction), randomAngleOffsetLength * (float)Math.Cos(_direction));

                _entity.position.x = randomDirectionOffset.X;
                _entity.position.y = randomDirectionOffset.Y;

                TweenUtil.tweenSelf(_entity.position)
                         .duration((int)(_movePeriod * randomMultiplier))
                         .easing(Linear.easeNone)
                         .add(Position.VECTOR, _bottomAnchor)
                         .onComplete(moveBack);
            }
            else
            {
                // Starts the endless chain only when no random start tween was set up.
                moveForward();
            }
        }

        /// <summary>
        /// Each regular leg runs a full period from one anchor to the other, so a complete
        /// back-and-forth takes two periods.
        /// </summary>
        private void moveForward()
        {
            TweenUtil.tweenSelf(_entity.position)
                     .duration(_movePeriod)
                     .easing(Linear.easeNone)
                     .add(Position.VECTOR, _bottomAnchor)
                     .onComplete(moveBack);
        }

        private void moveBack()
        {
            TweenUtil.tweenSelf(_entity.position)
                     .duration(_movePeriod)
                     .easing(Linear.easeNone)
                     .add(Position.VECTOR, _upAnchor)
                     .onComplete(moveForward);
        }


        protected override void onDispose()
        {
            base.onDispose();
            // Removes the pending tweens on the entity's position, which would otherwise keep
            // calling moveForward and moveBack after disposal.
            TweenUtil.removeSelfTweens(_entity.position);
        }


    }

}
