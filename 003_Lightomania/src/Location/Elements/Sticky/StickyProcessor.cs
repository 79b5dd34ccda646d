/*
 * Builds a sticker from level data and tries to glue it onto whatever connectable body lies under
 * its socket point. The socket offset comes from the back sprite's "p_socket" point, turned by the
 * sticker's angle and added to its position. If a connectable body is found there, the sticker's
 * collision shapes are added to that body, and a StickyPosController keeps the sticker's position
 * and angle in step with it. Otherwise the sticker gets its own dynamic wood body named STICKY.
 * The entity is added to the engine last, after one of those paths has run.
 */
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
    internal class StickyProcessor : ProcessorBase
    {
        private readonly bool _combined;
        private readonly SpriteResource _backResource;
        private readonly SpriteResource _frontResource;
        private readonly SpriteResource _additionalFrontResource;
        /// <summary>
        /// Entity built by the current process call; createJoint reads it.
        /// </summary>
        private StickyEntity _entity;

        public StickyProcessor(bool combined, SpriteResource backResource, SpriteResource frontResource, SpriteResource additionalFrontResource = null)
        {
            _combined = combined;
            _backResource = backResource;
            _frontResource = frontResource;
            _additionalFrontResource = additionalFrontResource;
        }

        override public void process(ElementType data)
        {
            StickyRenderer renderer = new StickyRenderer(_backResource, _frontResource, _additionalFrontResource);
            _entity = createEntity(data);
            _entity.uid = data.uid;
            _entity.layer = loc.middleLayer;
            _entity.stickyRenderer = renderer;
            _entity.addComponent(_entity.stickyRenderer);
            _entity.addComponent(new SoundsCollisionController(PhysicsTag.STICKY));
            createJoint(data);
            loc.engine.addComponent(_entity);
        }

        private void createJoint(ElementType data)
        {
            // A back sprite without points has no socket, so neither branch below runs and the
            // entity gets no body and no stickyBody.
            if (_backResource.points.Count == 0)
            {
                return;
            }

            Vector2 socket = _backResource.points["p_socket"];
            // Standard 2D rotation of the socket offset by the sticker's angle; for example,
            // socket (10, 0) at angle π/2 gives (0, 10).
            Vector2 localPoint = new Vector2(socket.X * (float)System.Math.Cos(_entity.rotation.angle) - socket.Y * (float)System.Math.Sin(_entity.rotation.angle),
                                             socket.Y * (float)System.Math.Cos(_entity.rotation.angle) + socket.X * (float)System.Math.Sin(_entity.rotation.angle));

            Vector2 worldAnchor = localPoint + _entity.position.toVector();

            var overlaps = loc.world.getBodiesUnderPoint(worldAnchor);
            PhysicsBody connectableBody = null;
            foreach (var body in overlaps)
            {
                // Every overlapping connectable body overwrites the previous one, so the last one
                // in the returned order is used.
                if (body.isConnectable)
                {
                    connectableBody = body;
                }
            }

            if (connectableBody != null)
            {
                var config = getPhysicsConfigById(data.id);
                var shapesConfig = config.Element("shapes").Elements();
                // The sticker's shapes from its physics config are added to the found body at the
                // element's x, y and r, so they collide as part of that body and the sticker gets
                // no body of its own.
                addShapeCustom(connectableBody, shapesConfig,
                    AppContext.appData.config.materials["wood"],
                    data.x, data.y, data.r, _entity);

                // Stores the element position in the body's local frame so StickyPosController can
                // map it back to world coordinates as the body moves.
                Vector2 connectPoint = connectableBody.toLocalPoint(new Vector2(data.x, data.y));
                // data.r minus the body's current angle makes the sticker's first angle equal
                // data.r.
                loc.engine.addComponent(new StickyPosController(connectableBody, _entity, connectPoint, data.r - (float)connectableBody.rotation.angle));
                _entity.stickyBody = connectableBody;
            }
            else
            {
                _entity.isDynamic = true;
                _entity.body = createBody(data, AppContext.appData.config.materials["wood"], _entity);
                _entity.body.name = PhysicsTag.STICKY;
                _entity.stickyBody = _entity.body;
            }
        }

        private StickyEntity createEntity(ElementType data)
        {
            StickyEntity entity = new StickyEntity();
            entity.elementData = data;
            entity.position = createPosition(data);
            entity.rotation = createRotation(data);
            return entity;
        }
    }
}
