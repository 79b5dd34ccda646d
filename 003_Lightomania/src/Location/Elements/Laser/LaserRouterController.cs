/*
 * Runs a laser router element. It reads which of eight directions the level allows and which one
 * it starts with, turns named children of the router's movie clip into arrow buttons and marks,
 * and reports presses through routerPressEvent. The current direction, the turned-on flag and the
 * arrows-visible flag decide which arrows are active and which marks show, and each setter
 * refreshes only when its value changes. getAngle and getStartPoint turn the direction into an
 * angle and a point in location content coordinates.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;

using RallaTo.Display.Utils;
using RallaTo.Display;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Input;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;


namespace Lightomania.Location.Elements.Laser
{
    public class LaserRouterController: ActorState
    {
        public event Action<LaserRouterController> routerPressEvent;

        /// <summary>
        /// ARROW_COUNT fixes the child names mcArrow0..7, mcSelectedMark0..7 and
        /// mcAvailableMark0..7 and the custom properties r0..r7.
        /// </summary>
        private const int ARROW_COUNT = 8;
        private const int POINT_DISTANCE = 34;

        private MovieClip _clip;

        private int _direction;
        private bool _turnedOn;
        private bool _arrowsVisible;

        private LocInputListener _input;
        private Rectangle _touchBounds;

        private readonly List<ArrowButton> _arrows = new List<ArrowButton>(ARROW_COUNT);

        private readonly List<DisplayObject> _availableMarks = new List<DisplayObject>(ARROW_COUNT);
        private readonly List<MovieClipRenderer> _selectedMarks = new List<MovieClipRenderer>(ARROW_COUNT);

        private readonly List<int> _availableDirections = new List<int>(ARROW_COUNT);

        public LaserRouterController(ElementType data)
        {
            readCustomProperties(data);
        }

        private void readCustomProperties(ElementType data)
        {
            // Flags r0..r7 pick the allowed directions; for example, r0 and r4 set to true give
            // [0, 4]. direction must be 0 to 7, because refreshArrows indexes _arrows with it.
            for (int i = 0; i < ARROW_COUNT; i++)
            {
                var direction = data.readCustomBool("r" + i, false);
                if (direction)
                {
                    _availableDirections.Add(i);
                }
            }
            _direction = data.readCustomInt("direction");
        }

        protected override void onInitialize()
        {
            _clip = (actor.renderer as MovieClipRenderer).clip;

            initMarks();
            initArrowButtons();

            // The clip is validated before its global bounds are read. Those bounds are then
            // converted into the content parent's space so they can be compared with the
            // listener's touch position.
            _clip.validateDisplayObject();

            _touchBounds = loc.content.parent.globalToLocal(_clip.getGlobalBounds());

            refreshTurnedState();
            refreshArrows();
            refreshMarks();

            _input = loc.input.getListener(Joints.LocTouchPriority.LASER_ROUTER);
            _input.touchBeginEvent += onRouterPress;
        }

        protected override void onDispose()
        {
            _input.touchBeginEvent -= onRouterPress;
        }

        private void initArrowButtons()
        {
            for (int i = 0; i < ARROW_COUNT; i++)
            {
                // The copy is needed because the lambda would otherwise capture the single loop
                // variable i, and every button would report 8.
                var arrowNum = i;
                var clip = _clip["mcArrow" + i] as MovieClip;

                // Each button is built from the template arrow clip's resource and takes over its
                // position, rotation and scale, and the template is then detached so only the
                // button stays.
                var button = new ArrowButton(clip.resource, _clip);
                button.container.position = clip.position;
                button.container.rotation = clip.rotation;
                button.container.scale = clip.scale;
                button.pressEvent += it => onArrowPress(arrowNum);
                
                addComponent(button);
                clip.detachFromContainer();

                _arrows.Add(button);
            }
        }

        private void initMarks()
        {
            for (int i = 0; i < ARROW_COUNT; i++)
            {
                var mark = _clip["mcSelectedMark" + i] as MovieClip;
                var renderer = new MovieClipRenderer(mark);
                _selectedMarks.Add(renderer);
                addComponent(renderer);
                mark.visible = false;

                var availableMark = _clip["mcAvailableMark" + i] as DisplayObject;
                _availableMarks.Add(availableMark);
                availableMark.visible = false;
            }
        }

        private void onArrowPress(int arrowNum)
        {
            _direction = arrowNum;
            refreshMarks();

            SoundHelper.playShort(SoundRes.laser_router_click);
            if (_turnedOn)
            {
                SoundHelper.playShort(SoundRes.laser_start);
            }

            routerPressEvent.dispatch(this);
        }

        private void onRouterPress(TouchLocation touchLocation)
        {
            // The press is tested against the bounds captured in onInitialize.
            if (_touchBounds.Contains(_input.touchPosition))
            {
                routerPressEvent.dispatch(this);
                _input.swallow = true;

                SoundHelper.playShort(SoundRes.laser_router_click);
            }
        }

        private void refreshTurnedState()
        {
            refreshMarks();
        }

        public bool turnedOn
        {
            get { return _turnedOn;}
            set
            {
                if (_turnedOn != value)
                {
                    _turnedOn = value;
                    refreshTurnedState();
                }
            }
        }

        public bool arrowsVisible
        {
            get {return _arrowsVisible;}
            set {
                if (_arrowsVisible != value)
                {
                    _arrowsVisible = value;
                    refreshArrows();
                    refreshMarks();
                }
            }
        }

        private void refreshArrows()
        {
            // Each allowed arrow is reset to its deactivated frame and shown or hidden with
            // arrowsVisible, and then the current direction's arrow gets the activated frame, even
            // if that direction is not in the allowed list.
            foreach (var i in _availableDirections)
            {
                _arrows[i].setDeactivatedState();
                _arrows[i].active = _arrowsVisible;
            }

            _arrows[_direction].setActivatedState();
        }

        private void refreshMarks()
        {
            for (int i = 0; i < ARROW_COUNT; i++)
            {
                var mark = _selectedMarks[i];
                // A selected mark shows and plays only for the current direction, while the arrows
                // are hidden and the router is off. Available marks show the other allowed
                // directions while the arrows are hidden.
                mark.visible = (i == _direction) && !_arrowsVisible && !turnedOn;
                if (mark.visible) 
                    AnimationUtil.play(mark);
                else
                    AnimationUtil.stop(mark);
            }

            foreach (var i in _availableDirections)
            {
                _availableMarks[i].visible = (i != _direction) && !_arrowsVisible;
            }
        }

        public Vector2 getStartPoint()
        {
            var angle = getAngle();
            var offset = new Vector2((float)(POINT_DISTANCE * Math.Cos(angle)),
                                     (float)(POINT_DISTANCE * Math.Sin(angle)));

            return _clip.localToLocal(offset, loc.content);
        }

        public double getAngle()
        {
            // Each direction step is 45 degrees, starting from straight up, plus the clip's
            // rotation. With rotation 0, direction 0 gives -π/2 and a start offset of (0, -34),
            // and direction 2 gives 0 and (34, 0).
            return (Math.PI * 2 / ARROW_COUNT) * _direction - Math.PI / 2 + _clip.rotation;
        }

        public MovieClip clip
        {
            get { return _clip; }
        }
    }
}
