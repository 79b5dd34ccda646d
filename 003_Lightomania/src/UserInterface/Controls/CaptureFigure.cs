/*
 * Wraps a sprite button with a figure sprite drawn from a shared sheet. The button's press,
 * release and leave events are re-raised with the CaptureFigure itself as the argument, so one
 * listener can tell which figure fired. figureNum chooses the frame shown by the figure sprite.
 */
using System;
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using RallaTo.Common.Utils;

namespace Lightomania.UserInterface.Controls
{
    internal class CaptureFigure : AppControl
    {
        private int _figureNum;
        private Sprite _figureSprite;
        private SpriteButton _button;



        public CaptureFigure()
        {
            construct();
        }
        public event Action<CaptureFigure> pressEvent;
        public event Action<CaptureFigure> releaseEvent;
        public event Action<CaptureFigure> leaveEvent;

        private void construct()
        {
            _button = new SpriteButton(CommonBundle.capture_back);
            _figureSprite = new Sprite(CommonBundle.capture_figures);


            _button.parent = this;
            // The figure is attached after the back button, so it sits over the button.
            _figureSprite.parent = this;


            _button.pressEvent += onPress;
            _button.leaveEvent += onLeave;
            _button.releaseEvent += onRelease;
        }

        private void onRelease(SpriteButton obj)
        {
            // The inner button argument is replaced with this control, so subscribers never handle
            // the SpriteButton directly.
            EventUtil.dispatch(releaseEvent, this);
        }

        private void onLeave(SpriteButton obj)
        {
            EventUtil.dispatch(leaveEvent, this);
        }

        private void onPress(SpriteButton obj)
        {
            EventUtil.dispatch(pressEvent, this);
        }

        /// <summary>
        /// The value is used directly as the sprite frame index, and no range check is done here.
        /// </summary>
        public int figureNum
        {
            get { return _figureNum; }
            set 
            { 
                _figureNum = value;
                _figureSprite.currentFrame = _figureNum;
            }
        }
    }
}
