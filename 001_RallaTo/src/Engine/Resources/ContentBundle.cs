using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A bundle named after its class, whose resources are the public static IResource fields of
    /// that class. Its sprites share one atlas, graphics/&lt;Name&gt;.png, described by
    /// graphics/&lt;Name&gt;.xml: &lt;bundle&gt;&lt;res path scale&gt;...&lt;/res&gt;&lt;/bundle&gt;.
    /// Atlas and description are read on first use, so a bundle without sprites needs neither.
    /// </summary>
    public class ContentBundle : ResourceBundle
    {
        private Dictionary<string, XElement> _descriptions;
        private Texture2D _texture;

        public ContentBundle() : base(null)
        {
            name = GetType().Name;
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var resource = field.GetValue(null) as IResource;
                if (resource != null)
                    add(resource);
            }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                    _texture = loadContent<Texture2D>(ResourceManager.bundlesRoot + "/" + name);
                return _texture;
            }
        }

        /// <summary>
        /// The &lt;res&gt; element of the resource, or null when the description has none.
        /// </summary>
        public XElement getDescription(string path)
        {
            if (_descriptions == null)
                _descriptions = readDescriptions();

            XElement description;
            _descriptions.TryGetValue(path, out description);
            return description;
        }

        public float getTextureScale(string path)
        {
            var description = getDescription(path);
            var scale = description == null ? null : description.Attribute("scale");
            return scale == null ? 1f : (float)scale;
        }

        private Dictionary<string, XElement> readDescriptions()
        {
            var file = ResourceManager.getFullPath(ResourceManager.bundlesRoot + "/" + name + ".xml");
            if (!ResourceHelper.assetExists(file))
                return new Dictionary<string, XElement>();

            return ResourceHelper.readXml(file).Root.Elements("res")
                .ToDictionary(it => (string)it.Attribute("path"));
        }

        public override void unload()
        {
            base.unload();
            _texture = null;
            if (!ResourceManager.cacheDescriptions)
                _descriptions = null;
        }
    }
}
