/*
 * Physics entity for a sticker, with its renderer, the body it is attached to, and layout fields.
 */
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
    public class StickyEntity : PhysicsEntity
    {
        public StickyRenderer stickyRenderer;
        public float localDx;
        public float localDy;
        /// <summary>
        /// Its own body for a free sticker, or the body it was attached to when StickyProcessor
        /// found one.
        /// </summary>
        public PhysicsBody stickyBody;
        public bool round;
        public Vector2 rotationPoint;
    }
}
