/*
 * Declares the ray-cast callback: fixture, hit point, normal and fraction in, float out.
 */
using Microsoft.Xna.Framework;

namespace Lightomania.Physics
{
    public delegate float RayCastDelegate(PhysicsFixture fixture, Vector2 point, Vector2 normal, float fraction);
}
