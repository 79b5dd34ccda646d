using System;

using Microsoft.Xna.Framework.Graphics;

using RallaTo.Engine.Resources;

namespace RallaTo.Display
{
    /// <summary>
    /// Flags can be combined, so HORIZONTAL | VERTICAL flips both ways.
    /// </summary>
    [Flags]
    public enum TextureFlip
    {
        NONE = 0x0, 
        HORIZONTAL = 0x1, 
        VERTICAL = 0x2        
    }

    public enum HAlign
    {
        LEFT,
        CENTER,
        RIGHT        
    }

    public enum VAlign
    {
        TOP,
        MIDDLE,
        BOTTOM
    }
}
