/*
 * Physics entity for a lamp that also carries its rope joint, rope renderer, ceiling entity and
 * ceiling sprite renderer; KitchenLampProcessor fills in the ceiling fields.
 */
using Lightomania.Physics;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Lamp
{
    public class LampEntity : PhysicsEntity
    {
        public PhysicsRopeJoint rope;

        public LampRopeRenderer ropeRenderer;

        public PhysicsEntity ceiling;

        public RallaTo.Engine.Renderers.SpriteRenderer ceilingRenderer;
    }
}
