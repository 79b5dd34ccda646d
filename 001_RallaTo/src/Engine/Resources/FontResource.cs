using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A SpriteFont from a glyph atlas: the resource fonts/&lt;Bundle&gt;/&lt;name&gt; reads
    /// fonts/&lt;name&gt;.png and fonts/&lt;name&gt;.xml:
    /// &lt;font lineSpacing spacing default&gt;&lt;char id x y w h ox oy adv/&gt;*&lt;/font&gt;
    /// (id = character code, x y w h = glyph in the atlas, ox oy = its offset from the pen, adv = advance).
    /// </summary>
    public class FontResource : ResourceBase
    {
        private SpriteFont _spriteFont;

        public FontResource(string path) : base(path)
        {
        }

        private static readonly List<FontResource> _loadedFonts = new List<FontResource>();

        /// <summary>
        /// The first of the fonts loaded now, or null. Fonts named by family
        /// (TextField("DR Agu", 30)) use it.
        /// </summary>
        internal static FontResource defaultFont
        {
            get { return _loadedFonts.Count > 0 ? _loadedFonts[0] : null; }
        }

        public override void load()
        {
            var fileName = "fonts/" + Path.GetFileName(path);
            var texture = bundle.loadContent<Texture2D>(fileName);
            var description = ResourceHelper.readXml(ResourceManager.getFullPath(fileName + ".xml")).Root;
            var chars = description.Elements("char").OrderBy(it => (int)it.Attribute("id")).ToList();

            var defaultChar = (string)description.Attribute("default");
            _spriteFont = new SpriteFont(texture,
                chars.Select(it => new Rectangle((int)it.Attribute("x"), (int)it.Attribute("y"), (int)it.Attribute("w"), (int)it.Attribute("h"))).ToList(),
                chars.Select(it => new Rectangle((int)it.Attribute("ox"), (int)it.Attribute("oy"), (int)it.Attribute("w"), (int)it.Attribute("h"))).ToList(),
                chars.Select(it => (char)(int)it.Attribute("id")).ToList(),
                (int)description.Attribute("lineSpacing"),
                (float)description.Attribute("spacing"),
                chars.Select(it => new Vector3(0, (int)it.Attribute("adv"), 0)).ToList(),
                string.IsNullOrEmpty(defaultChar) ? (char?)null : defaultChar[0]);

            _loadedFonts.Add(this);
        }

        public override void unload()
        {
            _spriteFont = null;
            _loadedFonts.Remove(this);
        }

        public SpriteFont spriteFont
        {
            get { ensureLoaded(); return _spriteFont; }
        }
    }
}
