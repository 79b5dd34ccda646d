/*
 * Lets the player drag a physics body with a finger. A touch that begins inside the body creates a
 * mouse joint, each update moves the joint's target to the current touch position, and the touch
 * end removes the joint. Handlers are subscribed in onInitialize and removed in onDispose.
 */
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Joints;
using Lightomania.Location.Input;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Elements.Joints
{
    class DragBodyController : LocController
    {
        private PhysicsBody _body;
        private PhysicsMouseJoint _joint;
        private LocInputListener _input;

        public DragBodyController(PhysicsBody body)
        {
            _body = body;
            // Set in the constructor so onUpdate runs and keeps the joint target following the
            // touch.
            isUpdatable = true;
        }

        protected override void onInitialize()
        {
            _input = loc.input.getListener(0);
            _input.touchBeginEvent += onTouchBegin;
            _input.touchEndEvent += onTouchEnd;
        }

        protected override void onDispose()
        {
            _input.touchBeginEvent -= onTouchBegin;
            _input.touchEndEvent -= onTouchEnd;
        }

        protected override void onUpdate()
        {
            if (_joint == null) return;
            _joint.worldAnchorB = _input.touchPosition;
        }

        private void onTouchBegin(TouchLocation touchLocation)
        {
            var touchPosition = _input.touchPosition;
            if (_body.containsPoint(touchPosition))
            {
                _input.swallow = true;
                _joint = new PhysicsMouseJoint(loc.world, _body, touchPosition);
                // Force limit scales with the body's mass; a body of mass 2 gets 60000.
                _joint.maxForce = 30000.0f * _body.mass;
                addComponent(_joint);
            }
        }

        private void onTouchEnd(TouchLocation touchLocation)
        {
            // Touches that began outside the body created no joint, so their end is ignored.
            if (_joint == null) return;
            removeComponent(_joint);
            _joint = null;
        }
    }
}
