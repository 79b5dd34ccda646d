/*
 * Falling money sprite for background decoration. Each one drifts down at a randomised speed,
 * sways sideways along a cosine, and spins. After it leaves the bounds it hides and waits a random
 * delay before reappearing at the top.
 */
using Lightomania.Bundles;
using System;
using RallaTo.Common.Utils;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.BackParticles
{
    public class Money : BackParticleBase
    {
        private const float SPEED = 0.8f;
        private const float MAX_ROTATION_SPEED = 0.01f;
        private const float MIN_ROTATION_SPEED = 0.005f;
        private const float MAX_DA = 0.02f;
        private const float MIN_DA = 0.01f;
        private const float Y_CIRCLE_SPEED = 2.9f;
        private const int MAX_CREATE_DELAY = 60000;

        private float _moveAngle;
        private float _moveAngleSpeed;
        private float _rotationSpeed;



        public Money(SpriteResource resource):base(resource)
        {
            _moveAngle = RandomUtil.randomFloat(0, Math.PI);
            _moveAngleSpeed = RandomUtil.randomFloat(MIN_DA, MAX_DA);
            _rotationSpeed = RandomUtil.randomFloat(MIN_ROTATION_SPEED, MAX_ROTATION_SPEED);

            // Wider margins let the sideways sway go well past the screen edges before a restart;
            // `refreshBounds` re-applies them.
            heightMargin = 100;
            widthMargin = 300;
            refreshBounds();
            // Hides the sprite right away. Since `update` does nothing while invisible, it stays
            // hidden until the delayed `restartImpl` places it.
            restart();
            randomizePosition();
        }



        public static BackParticleBase create()
        {
            SpriteResource res = LocBundle.money_particle;
            return new Money(res);
        }

        protected override void update()
        {
            if (visible)
            {
                base.update();
                // Sideways sway of up to 2.9 per frame. With the angle step of 0.01–0.02, one full
                // swing (2π) takes roughly 314–628 frames.
                x += (float)(Y_CIRCLE_SPEED * Math.Cos(_moveAngle));

                _moveAngle += _moveAngleSpeed;
                rotation += _rotationSpeed;
            }
        }

        protected override void restart()
        {
            visible = false;

            // Each respawn waits a random delay between 0 and `MAX_CREATE_DELAY`, which spreads
            // particles out over time.
            int delay = RandomUtil.randomInt(0, MAX_CREATE_DELAY);
            TweenUtil.tweenSelf(this, delay).onComplete(restartImpl);
        }

        private void restartImpl()
        {
            visible = true;
            // Starts at a random frame so that particles don't animate in step.
            AnimationUtil.gotoAndPlay(this, RandomUtil.randomInt(0, totalFrames - 1));

            x = RandomUtil.randomFloat(0, screenBounds.Width * 0.5);
            y = startY;

            speed = new Vector2(0, SPEED);
            // Base downward speed 0.8 scaled by 0.8–1.5, giving 0.64–1.2 per frame.
            speed *= RandomUtil.randomFloat(0.8, 1.5);
        }
    }
}
