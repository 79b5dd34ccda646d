/*
 * Clickable icon over a background sprite. The control takes its size from the background and
 * centres the icon on it. Press, release and leave switch frames on both sprites and raise
 * matching events. Clicks invoke `clickAction`. Enabling and disabling use a third background
 * frame when one exists, and otherwise fall back to a faded frame 0.
 */
using System;
using Lightomania.Abstracts;
using Lightomania.Utils;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;
using Action = System.Action;

namespace Lightomania.UserInterface.Buttons
{
    public class LightomaniaIconButton :  AppControl, IButton
    {
        public Action clickAction;

        public event Action<LightomaniaIconButton> pressEvent;
        public event Action<LightomaniaIconButton> releaseEvent;
        public event Action<LightomaniaIconButton> leaveEvent;

        private Rectangle? _hitArea;



        public LightomaniaIconButton(SpriteResource buttonRes, SpriteResource iconRes)
        {
            button = new Sprite(buttonRes);
            addChild(button);
            // Size comes from the background sprite alone; the icon does not affect it.
            size = button.size;

            icon = new Sprite(iconRes);
            addChild(icon);
            setIconAtCenter();


            // Invokes whatever `clickAction` is assigned at click time, so it can be set after
            // construction.
            UIUtil.setClickHandler(this, () => EventUtil.dispatch(clickAction));
        }

        public LightomaniaIconButton(DisplayContainer parent, SpriteResource buttonRes, SpriteResource iconRes)
            : this(buttonRes, iconRes)
        {
            this.parent = parent;
        }



        private void setIconAtCenter()
        {
            // Half the background size, which places the icon's position at the background's
            // centre.
            Vector2 posWithoutAnchor = (button.size * 0.5f);
            icon.position = posWithoutAnchor;
        }

        #region IButton
        public void onButtonPress()
        {
            setPressedState();

            EventUtil.dispatch(pressEvent, this);
        }

        public void onButtonRelease()
        {
            setReleasedState();
            EventUtil.dispatch(releaseEvent, this);
        }

        public void onButtonLeave()
        {
            setReleasedState();
            EventUtil.dispatch(leaveEvent, this);
        }

        private void setPressedState()
        {
            // Frame 1 is the pressed look; single-frame sprites stay on frame 0.
            button.currentFrame = button.totalFrames <= 1 ? 0 : 1;
            icon.currentFrame = icon.totalFrames <= 1 ? 0 : 1;
        }

        private void setReleasedState()
        {
            button.currentFrame = 0;
            icon.currentFrame = 0;
        }
        #endregion

        protected override void onEnabledChange()
        {
            base.onEnabledChange();

            if (enabled)
            {
                // Frame 2 is set only by the disable branch with more than two frames, and that
                // branch leaves alpha unchanged, so only the reset is needed.
                if (button.currentFrame == 2)
                {
                    button.currentFrame = 0;
                }
                else
                {
                    alpha = 1;
                }
            }
            else
            {
                // Sprites with more than two frames have a dedicated disabled frame. Others are
                // shown at frame 0 with alpha 0.5.
                if (button.totalFrames > 2)
                {
                    button.currentFrame = 2;
                }
                else
                {
                    button.currentFrame = 0;
                    alpha = 0.5f;
                }
            }
        }

        #region Properties
        public Rectangle hitArea
        {
            // Without an explicit value, the hit area is the control's internal bounds.
            get { return _hitArea ?? internalBounds; }
            set { _hitArea = value; }
        }

        public Sprite button { get; private set; }
        public Sprite icon { get; private set; }
        #endregion
    }
}
