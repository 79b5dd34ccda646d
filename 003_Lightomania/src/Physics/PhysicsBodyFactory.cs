/*
 * Builds a new PhysicsBody with one fixture centred on its own origin, then sets position and
 * pushes it to the box body at once, so the body is in place before its first update. Sizes and
 * positions are in display units, and the add methods convert them.
 */
using Microsoft.Xna.Framework;
using RallaTo.Engine.Data;

namespace Lightomania.Physics
{
    /// <summary>
    /// Static bodies of one fixture, placed at a point given in display units.
    /// </summary>
    public static class PhysicsBodyFactory
    {
        public static PhysicsBody CreateCircle(PhysicsWorld world, float radius, Vector2 position, Material material)
        {
            var body = new PhysicsBody(world);
            body.addCircle(Vector2.Zero, radius, material);
            return place(body, position);
        }

        public static PhysicsBody CreateRectangle(PhysicsWorld world, float width, float height, Vector2 position, Material material)
        {
            var body = new PhysicsBody(world);
            // Half sizes put the corners around the origin; width 60 and height 30 give corners at
            // (±30, ±15).
            float w = width / 2, h = height / 2;
            body.addPolygon(new System.Collections.Generic.List<Vector2> { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) }, material);
            return place(body, position);
        }

        private static PhysicsBody place(PhysicsBody body, Vector2 position)
        {
            body.position = Position.fromVector(position);
            body.applyPosition();
            return body;
        }
    }
}
