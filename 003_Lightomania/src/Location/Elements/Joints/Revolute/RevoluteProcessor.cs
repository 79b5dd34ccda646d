/*
 * Places a joint sprite at an element's socket point and pins the first body found there to the
 * ground body with a revolute joint, making that body dynamic. entity, joint, cachedBody and
 * jointPosition stay in protected fields for subclasses to use after base.process.
 */
using System;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Joints.Revolute
{
    class RevoluteProcessor : ProcessorBase
    {
        private SpriteResource _resource;

        protected ActorEntity entity;
        protected PhysicsRevoluteJoint joint;
        protected PhysicsBody cachedBody;
        protected Vector2 jointPosition;


        public RevoluteProcessor(SpriteResource resource)
        {
            _resource = resource;
        }

        public override void process(ElementType data)
        {
            Vector2 anchor = _resource.points["p_socket"];
            // Socket point plus element position, moved left by the sprite width when flipped;
            // socket (12, 8) at (100, 50) with width 40 gives (112, 58), or (72, 58) when flipped.
            jointPosition = anchor + new Vector2(data.x + (data.f ? -_resource.width : 0), data.y);

            var renderer = new SpriteRenderer(_resource);
            renderer.sprite.anchor = anchor;
            renderer.layer = loc.jointsLayer;

            entity = new ActorEntity();
            entity.uid = data.uid;
            entity.position = Position.fromVector(jointPosition);
            entity.renderer = renderer;

            joint = createJoint(jointPosition);
            entity.addComponent(joint);
            loc.engine.addComponent(entity);
        }

        private PhysicsRevoluteJoint createJoint(Vector2 position)
        {
            var bodies = loc.world.getBodiesUnderPoint(position);
            if (bodies.Count == 0)
                throw new Exception("Couldn't find any bodies under the joint");

            cachedBody = bodies[0];
            //убираем статичность у тела пришитого к суставу 
            cachedBody.type = FarseerPhysics.Dynamics.BodyType.Dynamic;
            // The ground is anchored at the world point, and the body at that same point in its
            // own local coordinates.
            return new PhysicsRevoluteJoint(loc.world, loc.world.groundBody, cachedBody, position, cachedBody.toLocalPoint(position));
        }
    }
}
