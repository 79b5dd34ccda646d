/*
 * Builds a round sticker from level data. Unlike StickyProcessor it never attaches to another
 * body: every round sticker gets its own dynamic wood body named STICKY, which also serves as its
 * stickyBody. The renderer's local center is zero for combined stickers and (RADIUS, RADIUS)
 * otherwise, and RoundStickyRenderer uses it to place the reflector. The entity is added to the
 * engine as soon as it is created, before its body and components are set, and it gets a collision
 * sound controller tagged STICKY.
 */
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
    internal class RoundStickyProcessor : ProcessorBase
    {
        private readonly bool _combined;
        private readonly SpriteResource _backResource;
        private readonly SpriteResource _frontResource;
        private readonly SpriteResource _additionalFrontResource;
        /// <summary>
        /// Entity built by the current process call.
        /// </summary>
        private StickyEntity _entity;

        public RoundStickyProcessor(bool combined, SpriteResource backResource, SpriteResource frontResource, SpriteResource additionalFrontResource = null)
        {
            _combined = combined;
            _backResource = backResource;
            _frontResource = frontResource;
            _additionalFrontResource = additionalFrontResource;
        }

        override public void process(ElementType data)
        {
            RoundStickyRenderer renderer = new RoundStickyRenderer(getLocalCenter(), _backResource, _frontResource, _additionalFrontResource);
            _entity = createEntity(data);
            _entity.uid = data.uid;
            _entity.layer = loc.middleLayer;
            _entity.isDynamic = true;
            // The entity is passed to createBody with the data and material, so the body is made
            // for this sticker.
            _entity.body = createBody(data, AppContext.appData.config.materials["wood"], _entity);
            _entity.stickyBody = _entity.body;
            _entity.body.name = PhysicsTag.STICKY;
            _entity.stickyRenderer = renderer;
            _entity.addComponent(_entity.stickyRenderer);
            // Marks this sticker as round on the entity.
            _entity.round = true;
            _entity.addComponent(new SoundsCollisionController(PhysicsTag.STICKY));
        }

        private Vector2 getLocalCenter()
        {
            // For example, a combined sticker gets (0, 0); any other gets (RADIUS, RADIUS), the
            // sprite's center when its origin is a corner.
            return _combined ? new Vector2() : new Vector2(StickyRenderer.RADIUS, StickyRenderer.RADIUS);
        }

        private StickyEntity createEntity(ElementType data)
        {
            StickyEntity entity = new StickyEntity();
            entity.elementData = data;
            entity.position = createPosition(data);
            entity.rotation = createRotation(data);
            // Added to the engine here, before process gives it a body; StickyProcessor adds its
            // entity only at the end.
            loc.engine.addComponent(entity);
            return entity;
        }
    }
}
