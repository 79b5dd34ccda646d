using System;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Engine.Resources;

namespace RallaTo.Display
{
    /// <summary>
    /// A font resource drawn at a scale. A font named by family and size maps to the first of the
    /// fonts loaded (FontResource.defaultFont), scaled so that its em is size px.
    /// </summary>
    public class DisplayFont
    {
        /// <summary>
        /// Line height of the glyph atlases in em (content/make_fonts.py: DejaVu as drawn by
        /// ImageMagick).
        /// </summary>
        private const float LINE_SPACING_PER_EM = 1.2f;

        private FontResource _resource;
        private float _scale = 1f;
        private readonly float _size;

        public DisplayFont()
        {
        }

        public DisplayFont(string family, float size)
        {
            this.family = family;
            _size = size;
        }

        public string family { get; private set; }

        public FontResource resource
        {
            get
            {
                var resource = _resource ?? (family != null ? FontResource.defaultFont : null);
                if (resource == null)
                    throw new InvalidOperationException("no font loaded for " + family);
                return resource;
            }
            set { _resource = value; }
        }

        public float scale
        {
            get { return family == null ? _scale : _size * LINE_SPACING_PER_EM / spriteFont.LineSpacing; }
            set { _scale = value; }
        }

        public SpriteFont spriteFont
        {
            get { return resource.spriteFont; }
        }
    }
}
