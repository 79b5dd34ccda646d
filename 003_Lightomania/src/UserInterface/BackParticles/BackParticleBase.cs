/*
 * Base for drifting background sprites. Each particle moves by `speed` every frame and calls the
 * subclass's `restart` once its position leaves the screen bounds grown by the margins. Subclasses
 * that change the margins must call `refreshBounds` again for the new values to apply.
 */
using Lightomania.Abstracts;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.BackParticles
{
    public abstract class BackParticleBase : Sprite
    {
        protected int widthMargin = 50;
        protected int heightMargin = 50;

        protected int startX;
        protected int startY;

        protected Vector2 speed;
        protected float scaleMultiplier;

        protected Rectangle screenBounds;



        protected BackParticleBase(SpriteResource resource)
            : base(resource)
        {
            // Subscribed in the constructor, so movement runs for as long as the sprite receives
            // frames.
            enterFrameEvent += update;

            refreshBounds();
        }

        protected abstract void restart();

        protected void refreshBounds()
        {
            screenBounds = AppContext.appBounds;
            // `Inflate` grows each side by the margin. With the default 50, the area reaches 50
            // past every screen edge.
            screenBounds.Inflate(widthMargin, heightMargin);

            // Half a margin outside the top-left edge. For example, a height margin of 100 gives
            // `startY` = -50, which is off screen but still inside the inflated area.
            startX = -(int)(widthMargin * 0.5);
            startY = -(int)(heightMargin * 0.5);
        }

        protected virtual void update()
        {
            move();
            checkBounds();
        }

        protected virtual void move()
        {
            this.position += speed;
        }

        protected virtual void checkBounds()
        {
            // Leaving the inflated area is the only trigger for `restart`.
            if (!screenBounds.Contains(position))
            {
                restart();
            }
        }

        protected void randomizePosition()
        {
            x = RandomUtil.randomFloat(screenBounds.X, screenBounds.Width);
            y = RandomUtil.randomFloat(screenBounds.Y, screenBounds.Height);
        }
    }
}
