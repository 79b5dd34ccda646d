/*
 * A touchable arrow inside a laser router. It puts a movie clip in its own container, listens to
 * touches at the LASER_ARROW priority and raises pressEvent when an active button is hit. Setting
 * active also sets the container's visibility, and inactive buttons ignore touches. The two state
 * methods only choose frame 0 or frame 1 of the clip.
 */
using System;
using RallaTo.Common.Utils;

using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;


namespace Lightomania.Location.Elements.Laser
{
    class ArrowButton: LocController
    {
        public event Action<ArrowButton> pressEvent;

        public readonly DisplayContainer container = new DisplayContainer();

        private readonly MovieClip _clip;
        private LocInputListener _input;

        public ArrowButton(MovieClipResource resource, DisplayContainer parent)
        {
            parent.addChild(container);

            _clip = new MovieClip(resource);
            _clip.currentFrame = 0;
            var w = _clip.width;
            // The hit area is read while the clip is stretched to 1.8 times its width, and then
            // the width is restored, so the touch target comes from the wider clip rather than the
            // drawn one.
            _clip.width = w * 1.8f;
            hitArea = _clip.getLocalBounds();
            container.addChild(_clip);
            _clip.width = w;

            active = false;
        }

        protected override void onInitialize()
        {
            _input = loc.input.getListener(Joints.LocTouchPriority.LASER_ARROW);
            _input.touchBeginEvent += onButtonPress;
        }

        protected override void onDispose()
        {
            _input.touchBeginEvent -= onButtonPress;
        }

        public void onButtonPress(TouchLocation touchLocation)
        {
            if (active && touchOnHitArea(touchLocation))
            {
                _input.swallow = true;
                pressEvent.dispatch(this);
            }
        }

        private bool touchOnHitArea(TouchLocation touchLocation)
        {
            // In TUTORIAL_READ locations, the touch is first mapped from the location content's
            // space to global space before it is tested.
            var touch = (loc.behaviour != LocationBehaviour.TUTORIAL_READ) 
                            ? touchLocation.Position
                            : loc.content.localToGlobal(touchLocation.Position);

            return hitArea.Contains(container.globalToLocal(touch));
        }

        public void setActivatedState()
        {
            if (_clip.totalFrames > 0)
            {
                _clip.currentFrame = 0;
            }
        }

        private bool _active;

        public bool active
        {
            get {return _active;}
            set
            {
                _active = value;
                container.visible = value;
            }
        }

        public void setDeactivatedState()
        {
            // Frame 1 is chosen only when the clip has at least two frames; otherwise the current
            // frame is left as it is.
            if (_clip.totalFrames > 1)
            {
                _clip.currentFrame = 1;
            }
        }

        public Rectangle hitArea{get;private set;}
    }
}
