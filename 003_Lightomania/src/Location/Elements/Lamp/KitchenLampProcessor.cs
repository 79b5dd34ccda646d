/*
 * Extends the lamp processor with a ceiling mount. After the base builds the lamp, it creates a
 * dynamic ceiling entity with a trapezoid body, welds it to the lamp body at the ceiling position,
 * and stores the entity and its renderer on the lamp. The ceiling sprite depends on the location's
 * pack number.
 */
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Lightomania.Location.Elements.Lamp
{
    //KjLamp и PlayroomLamp
    class KitchenLampProcessor : LampProcessor
    {
        private PhysicsEntity _ceiling;


        public KitchenLampProcessor(SpriteResource resource) : base(resource)
        {
        }


        public override void process(ElementType data)
        {
            // Runs first because createCeiling welds to lamp.body and writes to lamp.
            base.process(data);
            createCeiling(data);
        }


        private void createCeiling(ElementType data)
        {
            var resource = getCeilingResource();
            SpriteRenderer renderer = new SpriteRenderer(resource);
            renderer.sprite.anchor = renderer.size / 2;

            _ceiling = new PhysicsEntity();
            // Placed at the element's x and 20 units short of its y plus height.
            _ceiling.position = new Position(data.x, data.y + data.h - 20);
            _ceiling.layer = loc.shadowsLayer;
            _ceiling.renderer = renderer;
            _ceiling.isDynamic = true;
            _ceiling.body = createBody();
            _ceiling.body.setFixtureData(PhysicsTag.COMMON);
            _ceiling.body.isBullet = true;
            _ceiling.addComponent(new PhysicsWeldJoint(loc.world, _ceiling.body, lamp.body, _ceiling.position.vector));

            lamp.ceiling = _ceiling;
            lamp.ceilingRenderer = renderer;
            loc.engine.addComponent(_ceiling);
        }

        private SpriteResource getCeilingResource()
        {
            SpriteResource resource = null;
            switch (loc.packNum)
            {
                // Pack 2 uses the kitchen ceiling and pack 3 the playroom one; any other pack
                // leaves the resource null.
                case 2:
                    resource = LocBundle.kitchen_ceiling;
                    break;
                case 3:
                    resource = LocBundle.ceiling_playroom;
                    break;
            }

            return resource;
        }
        
        private PhysicsBody createBody()
        {
            var body = new PhysicsBody(loc.world, null);

            List<Vector2> points = new List<Vector2>();
            // Trapezoid 20 wide at y -40, widening to 160 wide at y 20, in ceiling material.
            points.Add(new Vector2(-10, -40));
            points.Add(new Vector2(10, -40));
            points.Add(new Vector2(80, 20));
            points.Add(new Vector2(-80, 20));

            body.addPolygon(points, AppContext.appData.config.materials["ceiling"], null, PhysicsTag.COMMON);

            return body;
        }
    }
}
