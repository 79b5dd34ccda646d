/*
 * Drops a butterfly after it strikes the lamp, then brakes it and ends with no chosen successor.
 * Gravity pulls it down until a random countdown expires or it nears the floor. The animation then
 * restarts and vertical speed decays until it is small.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class FallState : ButterflyState
    {
        private const int MIN_FALL_TIME = 200;
        private const int MAX_FALL_TIME = 1000;

        private int _fallTime;
        private bool _isFalling;

        public FallState()
        {
        }

        override protected void onInitialize()
        {
            canBeCanceled = false;
            isUpdatable = true;
            butterfly.haveTarget = false;

            AnimationUtil.stop(butterfly.renderer);
            _fallTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_FALL_TIME, MAX_FALL_TIME));
            _isFalling = true;
        }

        override protected void onUpdate()
        {
            _fallTime--;
            if (_isFalling)
            {
                onFall();
            }
            else
            {
                onBreak();
            }
        }

        private void onBreak()
        {
            // Vertical speed keeps 90% per frame: from 5 it falls below 0.5 after 22 frames. A
            // butterfly already moving upward ends at once.
            butterfly.speedVector = LocController.V(butterfly.speedVector.X * .98, butterfly.speedVector.Y * .9);
            if (butterfly.speedVector.Y < 0.5)
            {
                dispatchButterflyComplete();
            }
        }

        private void onFall()
        {
            // Each frame adds GRAVITY (0.15) to the vertical speed and keeps 98% of the horizontal
            // speed.
            butterfly.speedVector = LocController.V(butterfly.speedVector.X * .98, (butterfly.speedVector.Y + ButterflyController.GRAVITY));

            if (_fallTime < 0 || butterfly.position.y > LocConstants.FLOOR_POSITION - 100)
            {
                AnimationUtil.play(butterfly.renderer);
                butterfly.rotation.angle = 0;
                butterfly.rendererRotationSpeed = 0;
                _isFalling = false;
            }
        }
    }
}
