using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Display
{
    /// <summary>
    /// One region of a texture: its bounds, the anchor inside it (texture px) and the scale that
    /// turns texture px into screen px (0.5 for HD textures).
    /// </summary>
    public class SheetFrame
    {
        public Texture2D texture;
        public readonly Rectangle textureBounds;
        public readonly Point textureAnchor;
        public readonly float textureScale;

        public SheetFrame(Texture2D texture, Rectangle textureBounds, Point textureAnchor, float textureScale)
        {
            this.texture = texture;
            this.textureBounds = textureBounds;
            this.textureAnchor = textureAnchor;
            this.textureScale = textureScale;
        }

        /// <summary>
        /// Size on screen: the bounds times the texture scale.
        /// </summary>
        public Point size
        {
            get { return new Point(width, height); }
        }

        public int width
        {
            get { return (int)(textureBounds.Width * textureScale); }
        }

        public int height
        {
            get { return (int)(textureBounds.Height * textureScale); }
        }
    }
}
