/*
 * Turns each element into a dynamic physics entity with a sprite renderer and a collision sound
 * controller. The resource and material are fixed at construction, so one processor serves every
 * element of its kind.
 */
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Physics;

namespace Lightomania.Location.Elements
{
    class DynamicObjectProcessor:ProcessorBase
    {
        private readonly SpriteResource _resource;
        private readonly Material _material;

        public DynamicObjectProcessor(SpriteResource resource, Material material)
        {
            _resource = resource;
            _material = material;
        }

        public override void process(ElementType data)
        {
            var entity = createPhysicsEntity(data);

            entity.uid = data.uid;
            entity.layer = loc.elementsLayer;
            // Marked dynamic before the body is created from the element data.
            entity.isDynamic = true;

            entity.body = createBody(data, _material);
            entity.body.name = "dynamic object";

            entity.body.setFixtureData(PhysicsTag.COMMON);
            entity.body.name = PhysicsTag.COMMON;

            entity.renderer = new SpriteRenderer(_resource);
            // Collision sounds are handled by a SoundsCollisionController that is given the same
            // COMMON tag as the fixtures.
            entity.addComponent(new SoundsCollisionController(PhysicsTag.COMMON));
        }
    }
}
