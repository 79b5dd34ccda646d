/*
 * Lets the player rotate a revolute-jointed body by touch. While idle the body is held: the joint
 * limits are locked at the current angle and the body is static. A touch inside the body releases
 * the hold and pulls the body with a mouse joint aimed along the pivot-to-finger direction.
 * Releasing the touch locks the body again at its new angle. It also keeps the location's
 * pressed-revolute count and plays a turn sound when the body's center passes the target's height
 * while spinning fast.
 */
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Joints;
using Lightomania.Location.Input;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Lightomania.Bundles;
using RallaTo.Engine.Core;
using System;

namespace Lightomania.Location.Elements.Joints.Revolute
{
    class TouchRotateController : LocController
    {
        private readonly SpriteRenderer _renderer;
        private readonly PhysicsBody _body;
        private readonly PhysicsRevoluteJoint _holdJoint;
        private readonly Vector2 _anchor;
        private PhysicsMouseJoint _joint;
        private LocInputListener _input;
        private bool _isDragged;
        private bool _soundPhase;


        public TouchRotateController(PhysicsBody body, PhysicsRevoluteJoint holdJoint, Vector2 anchor, SpriteRenderer renderer)
        {
            _body = body;
            _holdJoint = holdJoint;
            _anchor = anchor;
            _renderer = renderer;
            //положение куда жать, высчитываем в апдейте
        }


        protected override void onInitialize()
        {
            isUpdatable = true;
            // Each controller increments the location's revolute counter and uses the new value as
            // its listener index, so the first controller takes listener 1.
            loc.revoluteCount++;
            _input = loc.input.getListener(loc.revoluteCount);
            _input.touchBeginEvent += onTouchBegin;
            _input.touchEndEvent += onTouchEnd;

            // Starts held, so the body stays put until it is touched.
            hold();
        }


        protected override void onDispose()
        {
            _input.touchBeginEvent -= onTouchBegin;
            _input.touchEndEvent -= onTouchEnd;
        }


        protected override void onUpdate()
        {
            if (_isDragged)
                updateDrag();
        }


        private void onTouchBegin(TouchLocation obj)
        {
            if (isTouchInArea)
            {
                // Releases the hold first so the body is dynamic, with limits off, when the mouse
                // joint starts pulling.
                unHold();
                startDrag();
                _isDragged = true;
            }
        }


        private void onTouchEnd(TouchLocation obj)
        {
            if (_isDragged)
            {
                // Locks the limits at the angle reached during the drag before the mouse joint is
                // removed.
                hold();
                stopDrag();
                _isDragged = false;
            }
        }


        private bool isTouchInArea
        {
            get { return _body.containsPoint(_input.touchPosition); }
        }


        private Vector2 forcePoint
        {
            get
            {
                Vector2 touchVector = _input.touchPosition - _anchor;
                // Target is the body's center plus the pivot-to-touch vector rescaled to length
                // 300; pivot (0, 0) and touch (30, 40) give length 50, scaled by 6 to (180, 240).
                return _body.worldCenter + touchVector * (300 / touchVector.Length());
            }
        }


        private void startDrag()
        {
            _input.swallow = true;
            loc.totalRevolutePressed++;
            _joint = new PhysicsMouseJoint(loc.world, _body, forcePoint);
            // Force scales with mass, e.g. 20000 for mass 2; zero damping with frequency 2 gives
            // an undamped springy pull.
            _joint.maxForce = 10000.0f * _body.mass;
            _joint.boxJoint.DampingRatio = 0;
            _joint.boxJoint.Frequency = 2;
            addComponent(_joint);
        }


        private void stopDrag()
        {
            loc.totalRevolutePressed--;
            removeComponent(_joint);
        }


        private void updateDrag()
        {
            _joint.worldAnchorB = forcePoint;
            // When the target is more than 150 units from the grab point, the grab point moves to
            // the target, converted into the body's local physics coordinates through toBoxVector.
            if(Vector2.Distance(_joint.worldAnchorA,_joint.worldAnchorB) > 150)
                _joint.boxJoint.LocalAnchorA = _body.boxBody.GetLocalPoint(loc.world.toBoxVector(_joint.worldAnchorB));

            updateSounds();
        }

        private void updateSounds()
        {
            Vector2 center = _body.worldCenter;
            // _soundPhase is armed when the center's Y is below the target's Y, and fires once
            // when it goes above, if the body spins faster than 2 and the game is active.
            if (center.Y > forcePoint.Y && _soundPhase)
            {
                _soundPhase = false;
                if (Math.Abs(_body.angularVelocity) > 2 && loc.gameState == GameState.ACTIVE)
                        SoundHelper.playShort(SoundRes.revolute_turn);
            }
            if (center.Y < forcePoint.Y && !_soundPhase)
                _soundPhase = true;
        }


        private void hold()
        {
            // Equal upper and lower limits at the current angle freeze the joint; frame 0 is the
            // held sprite and frame 1 the released one.
            _holdJoint.boxJoint.UpperLimit = _holdJoint.boxJoint.JointAngle;
            _holdJoint.boxJoint.LowerLimit = _holdJoint.boxJoint.JointAngle;
            _holdJoint.boxJoint.LimitEnabled = true;
            _renderer.currentFrame = 0;
            _body.type = FarseerPhysics.Dynamics.BodyType.Static;
        }


        private void unHold()
        {
            _holdJoint.boxJoint.LimitEnabled = false;
            _renderer.currentFrame = 1;
            _body.type = FarseerPhysics.Dynamics.BodyType.Dynamic;
        }
    }
}
