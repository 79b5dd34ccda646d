/*
 * Builds a hanging lamp from one level element: a small sensor body as the fixed base, a dynamic
 * circular lamp body below it, and a rope joint between the two with its own renderer. process
 * first adjusts the element's size and x. It must then create the base and the lamp before the
 * rope, because createRope reads both bodies and positions through the _base and lamp fields. The
 * lamp is added to the engine and stored as loc.lamp, and the rope is a separate entity that
 * carries the joint and its renderer.
 */
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using RallaTo.Display;
using Lightomania.Location.Elements.Char;
using Lightomania.Physics.Joints;
using Lightomania.Physics;
using Lightomania.Bundles;
using Lightomania.Abstracts;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Location.Data;
using Lightomania.Location.Components;
using Microsoft.Xna.Framework;
using Lightomania.Location.Abstracts;
using RallaTo.Engine.Data;


namespace Lightomania.Location.Elements.Lamp
{
    class LampProcessor: ProcessorBase
    {
        private readonly SpriteResource _resource;

        private PhysicsEntity _base;
        protected LampEntity lamp;

        public LampProcessor(SpriteResource resource)
        {
            _resource = resource;
        }

        public override void process(ElementType data)
        {
            // This changes the passed element in place: h shrinks by 40 and x moves 4 to the
            // right. For example, x=100, y=50, h=140 becomes x=104, h=100, so the lamp is later
            // placed at (104, 150).
            data.h -= 40;
            data.x += 4;

            createBase(data);
            createLamp(data);
            createRope();
        }

        private void createBase(ElementType data)
        {
            SpriteRenderer baseRenderer = new SpriteRenderer(LocBundle.lamp_base);
            baseRenderer.sprite.anchor = baseRenderer.size / 2;

            _base = createPhysicsEntity(data);
            _base.layer = loc.middleLayer;
            _base.renderer = baseRenderer;
            // The base is a circle of radius 10 built with an all-zero material, and it is marked
            // as a sensor so it reports contacts without colliding.
            _base.body = PhysicsBodyFactory.CreateCircle(loc.world, 10, _base.position.toVector(), new Material(0, 0, 0, null));
            _base.body.isSensor = true;
        }

        private void createLamp(ElementType data)
        {
            SpriteRenderer renderer = new SpriteRenderer(_resource);
            renderer.sprite.anchor = renderer.size / 2;

            lamp = new LampEntity();
            lamp.uid = data.uid;
            // The lamp hangs the already adjusted h below the element's y.
            lamp.position = new Position(data.x, data.y + data.h);
            lamp.layer = loc.middleLayer;
            lamp.renderer = renderer;
            lamp.isDynamic = true;
            lamp.body = PhysicsBodyFactory.CreateCircle(loc.world, 15, lamp.position.toVector(), AppContext.appData.config.materials["lamp"]);
            lamp.body.setFixtureData(PhysicsTag.LAMP);

            // The strong angular damping holds back the lamp's rotation while it swings on the
            // rope.
            lamp.body.angularDamping = 300;
            lamp.body.linearDamping = 5;
            lamp.state = new LampState();

            // The flies particle effect is attached only at performance level 1 or higher.
            if (AppContext.app.performanceLevel.level >= 1)
            {
                ParticleRenderer lampParticles = new ParticleRenderer(LocParticles.lamp_flies, loc.stickyFrontLayer);
                lampParticles.position = lamp.position;
                lamp.addComponent(lampParticles);
            }

            // One expression both stores the lamp as loc.lamp and adds it to the engine.
            loc.engine.addComponent(loc.lamp = lamp);
        }

        private void createRope()
        {
            Entity rope = new Entity();

            // create rope joint
            Vector2 lampAnchor = new Vector2(lamp.position.toVector().X + 1, lamp.position.toVector().Y - 45);
            // The rope runs from 5 below the base's position to a point 1 right of and 45 above
            // the lamp's centre, which is (105, 105) in the example above.
            Vector2 baseAnchor = new Vector2(_base.position.toVector().X, _base.position.toVector().Y + 5);

            PhysicsRopeJoint ropeJoint = new PhysicsRopeJoint(loc.world, _base.body, lamp.body,
                                                                 baseAnchor, lampAnchor, 5,
                                                                 AppContext.appData.config.materials["rope"]);
            ropeJoint.frequency = 30;
            ropeJoint.linearDamping = 2;
            ropeJoint.setFixtureData(PhysicsTag.ROPE);

            rope.addComponent(ropeJoint);
            lamp.rope = ropeJoint;

            // create rope renderer
            Color ropeColor = (loc.behaviour != LocationBehaviour.TUTORIAL_READ) ? new Color(0.1f, 0.2f, 0.25f) : new Color(0.1f, 0.1f, 0.1f);
            // Locations in TUTORIAL_READ get a dark grey rope, and all others get a bluish one.
            LampRopeRenderer ropeRenderer = new LampRopeRenderer(ropeJoint, ropeColor);
            ropeRenderer.layer = loc.middleLayer;

            rope.addComponent(ropeRenderer);
            lamp.ropeRenderer = ropeRenderer;

            loc.engine.addComponent(rope);
        }
    }
}
