/*
 * Builds a saucepan from level element data. It creates a physics entity with a wood body and
 * attaches three sprites: a back sprite and an animated teleport sprite on the saucepan layer, and
 * a front sprite on the elements layer, which is how a character can look as if it sits inside. It
 * then gives the entity its default state and appends it to the location's SaucepanController. The
 * controller pairs entries 0 and 1, so the order in which saucepan elements are processed decides
 * which is which.
 */
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using RallaTo.Engine.Renderers;
using Microsoft.Xna.Framework;
using RallaTo.Display.Utils;

namespace Lightomania.Location.Elements.Saucepan
{
    internal class SaucepanProcessor : ProcessorBase
    {
        /// <summary>
        /// Entity being built by the current process call; addRenderer reads it, so it must be set
        /// before any renderer is added.
        /// </summary>
        private PhysicsEntity _entity;

        public SaucepanProcessor()
        {
        }

        override public void process(ElementType data)
        {
            _entity = createPhysicsEntity(data);
            _entity.body = createBody(data, AppContext.appData.config.materials["wood"]);

            SpriteRenderer saucepanBack = new SpriteRenderer(LocBundle.saucepan_back);
            saucepanBack.sprite.anchor = new Vector2(60, 69);
            saucepanBack.layer = loc.saucepanLayer;

            SpriteRenderer saucepanTeleport = new SpriteRenderer(LocBundle.teleport_front);
            saucepanTeleport.sprite.anchor = new Vector2(0, 35);
            saucepanTeleport.layer = loc.saucepanLayer;
            // Only the teleport sprite is animated; the back and front sprites stay static.
            AnimationUtil.play(saucepanTeleport);

            SpriteRenderer saucepanFront = new SpriteRenderer(LocBundle.saucepan_front);
            saucepanFront.sprite.anchor = new Vector2(75, 53);
            saucepanFront.layer = loc.elementsLayer;

            // Renderers are added back, teleport, front; the two on the same layer keep this
            // order.
            addRenderer(saucepanBack);
            addRenderer(saucepanTeleport);
            addRenderer(saucepanFront);

            _entity.state = new SaucepanDefaultState();
            loc.saucepanController.saucepans.Add(_entity);
        }

        /// <summary>
        /// Gives the renderer the entity's position and rotation so it is drawn with the saucepan,
        /// then attaches it to the entity.
        /// </summary>
        private void addRenderer(SpriteRenderer renderer)
        {
            renderer.renderPosition = _entity.position;
            renderer.renderRotation = _entity.rotation;
            _entity.addComponent(renderer);
        }
    }
}
