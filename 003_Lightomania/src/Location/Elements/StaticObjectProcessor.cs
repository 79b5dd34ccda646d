/*
 * Builds a plain solid object from level data, using the sprite and material given to the
 * constructor. Its body is tagged COMMON by name and fixture data; SaucepanController's COMMON
 * handler identifies the object by that body name and removes it when it touches a saucepan.
 */
using RallaTo.Engine.Resources;
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;
using Lightomania.Physics;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements
{
    class StaticObjectProcessor : ProcessorBase
    {
        private readonly SpriteResource _resource;
        private readonly Material _material;

        public StaticObjectProcessor(SpriteResource resource, Material material)
        {
            _resource = resource;
            _material = material;
        }

        override public void process(ElementType data)
        {
            PhysicsEntity entity = createPhysicsEntity(data);
            entity.uid = data.uid;
            entity.layer = loc.elementsLayer;
            entity.body = createBody(data, _material);
            // Saucepan contact handling checks this name to tell which side of a contact is the
            // object.
            entity.body.name = PhysicsTag.COMMON;
            entity.body.setFixtureData(PhysicsTag.COMMON);
            entity.renderer = new SpriteRenderer(_resource);
        }
    }
}
