/*
 * StickyRenderer variant for round stickers whose reflector sits at the sticker's position plus a
 * local center offset, turns toward the lamp, and is drawn at double scale on the sticky front
 * layer.
 */
using RallaTo.Engine.Resources;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
    internal class RoundStickyRenderer : StickyRenderer
    {
        private readonly Vector2 _localCenter;

        public RoundStickyRenderer(Vector2 localCenter, SpriteResource backResource, SpriteResource frontResource, SpriteResource additionalFrontResource = null)
            : base(backResource, frontResource, additionalFrontResource)
        {
            _localCenter = localCenter;
        }

        override protected void createReflector()
        {
            // The reflector is given the lamp's position object, so it turns toward the lamp on
            // each update.
            var reflector = new ReflectorRenderer(LocBundle.sticky_shadow, LocController.loc.lamp.position);
            // Computed once, when createReflector runs, from the sticker's position at that time
            // plus the offset set by RoundStickyProcessor.
            reflector.position = sticky.position.vector + _localCenter;
            reflector.layer = LocController.loc.stickyFrontLayer;
            reflector.scaleXY = 2;
            addComponent(reflector);
        }
    }
}
