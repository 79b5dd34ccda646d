/*
 * The two particle emitter kinds, GRAVITY and RADIAL.
 */
namespace RallaTo.Engine.Particles
{
    public enum EmitterType
    {
        GRAVITY,
        RADIAL       
    }
}
