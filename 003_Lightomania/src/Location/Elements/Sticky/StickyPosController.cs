/*
 * Keeps a sticker glued to a body it does not own by copying that body's pose onto the sticker on
 * every update. The sticker goes to the body's local point converted to world coordinates, and its
 * angle is the body's angle plus a fixed offset. StickyProcessor passes the offset as the element
 * angle minus the body's angle at creation, so the sticker starts at the element angle and then
 * turns with the body: if the body later turns by 0.5, the sticker does too.
 */
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Sticky
{
    class StickyPosController : LocController
    {
        private readonly PhysicsBody _body;
        private readonly StickyEntity _sticky;
        private readonly Vector2 _localPos;
        private readonly float _startAngle;

        public StickyPosController(PhysicsBody body, StickyEntity sticky, Vector2 localPos, float startAngle)
        {
            _body = body;
            _sticky = sticky;
            _localPos = localPos;
            _startAngle = startAngle;
        }

        override protected void onInitialize()
        {
            base.onInitialize();
            isUpdatable = true;
        }

        override protected void onUpdate()
        {
            base.onUpdate();
            // Local point is fixed, so the sticker follows the body's translation and rotation
            // together.
            _sticky.position.vector = _body.toWorldPoint(_localPos);
            _sticky.rotation.angle = _body.rotation.angle + _startAngle;
        }
    }
}
