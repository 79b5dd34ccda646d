/*
 * Draws a sprite centered on a prismatic joint's first world anchor and moves it there on every
 * update.
 */
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Joints.Prismatic
{
    class PrismaticAnchorRenderer : SpriteRenderer
    {
        private PhysicsPrismaticJoint _joint;

        public PrismaticAnchorRenderer(SpriteResource resource, PhysicsPrismaticJoint joint)
            : base(resource)
        {
            _joint = joint;
        }


        protected override void onInitialize()
        {
            isUpdatable = true;
            // Half the sprite size as anchor centers the sprite; a 20 by 20 sprite gets anchor
            // (10, 10).
            sprite.anchor = sprite.size / 2;
        }


        protected override void onUpdate()
        {
            position = _joint.worldAnchorA;
        }
    }
}
