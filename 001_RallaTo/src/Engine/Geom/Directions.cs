/*
 * Four float direction constants: RIGH is zero, and TOP and BOTTOM differ only in sign.
 */
namespace RallaTo.Engine.Geom
{
    public static class Directions
    {
        public const float TOP      = -1.5707964f;
        public const float BOTTOM   =  1.5707964f;
        public const float LEFT     = -3.1415927f;
        public const float RIGH     =  0f;
    }
}
