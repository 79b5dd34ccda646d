/*
 * Turns an image, optionally described by an XML sheet, into an array of sprite frames plus named
 * points, and creates Sprite display objects from them. load reads the description from the owning
 * ContentBundle or from a sibling ".xml" or "$hd.xml" file, builds frames through getFrames, then
 * calls the postLoad hook. getTexture supplies each frame's texture and fixes its scale. unload
 * detaches textures and, unless ResourceManager.cacheDescriptions is set, drops the frames so the
 * next load parses the description again; with caching on, the next load only reattaches textures.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Common.Utils;
using RallaTo.Common.Interfaces;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Linq;
using System.Linq;

namespace RallaTo.Engine.Resources
{
    public class SpriteResource : DisplayObjectResource, IResetable
    {
        private SheetFrame[] _frames;
        private Dictionary<string, Vector2> _points;
	    private bool _isHd;

	    public SpriteResource(string path)
			:base(path)
	    {
	    }

        /// <summary>
        /// Each point element becomes a name mapped to (x, y); a repeated name makes ToDictionary
        /// throw, and a missing x or y fails the float conversion.
        /// </summary>
        static Dictionary<string, Vector2> readPoints(XContainer description)
        {
            var points = description
                .Elements("point")
                .ToDictionary(
                el => (string)el.Attribute("name"),
                el => new Vector2((float)el.Attribute("x"), (float)el.Attribute("y"))
           );

            return points;
        }

        /// <summary>
        /// Clearing both fields forces the next load to rebuild frames and points from the
        /// description.
        /// </summary>
        public void reset()
        {
            _frames = null;
            _points = null;
        }

        #region IResource implementation

        public SheetFrame[] frames
        {
            get { ensureLoaded(); return _frames; }
        }

        public override void load()
        {
            // Frames survive unload only when descriptions are cached, so this branch runs on
            // first load and after an uncached unload.
            if (_frames == null)
            {
                var desc = getDescription();
                
                // Without a description the sprite gets an empty point set rather than null.
                points = desc == null
                    ? new Dictionary<string, Vector2>()
                    : readPoints(desc);

                // Only the exact value "true" marks the sheet as high-definition.
                _isHd = desc != null && desc.Attribute("hd") != null && desc.Attribute("hd").Value == "true";

                _frames = getFrames(desc);
                postLoad(desc);
            }
            else
            {
                foreach (var frame in _frames)
                    frame.texture = getTexture(path).texture;
            }
        }

        protected virtual void postLoad(XElement description)
        {
        }

        /// <summary>
        /// A ContentBundle supplies its own description. Otherwise the "$hd.xml" file is used when
        /// high-def textures are on and that file exists, then the plain ".xml" file; null means
        /// there is no description.
        /// </summary>
        XElement getDescription() {
            var contentBundle = bundle as ContentBundle;
            if (contentBundle != null)
                return contentBundle.getDescription(path);

			// default
			string defFile = ResourceManager.getFullPath(path + ".xml");
			string defFileHd = ResourceManager.getFullPath(path + "$hd.xml");
			if (ResourceManager.useHighDefTextures && ResourceHelper.assetExists(defFileHd)) {
				return ResourceHelper.readXml(defFileHd).Root;
			} else if (ResourceHelper.assetExists(defFile)) {
				return ResourceHelper.readXml(defFile).Root;
            } else {
                return null;
            }
        }

        TextureInfo getTexture(string texturePath)
        {
            // ContentBundles may have different sizes of textures, check the settings of the atlas
            ContentBundle contentBundle = bundle as ContentBundle;
            // Inside a ContentBundle every sprite shares the bundle's texture, with a per-path
            // scale taken from the bundle.
            if (contentBundle != null)
                return new TextureInfo(contentBundle.texture, contentBundle.getTextureScale(texturePath));

            var info = new TextureInfo();
            // default
            string hdPath = texturePath + "$hd";
            string hdFullPath = ResourceManager.getFullPath(hdPath + ResourceManager.textureFileExt);

            // The "$hd" texture is used only when high-def is on and its file exists with
            // textureFileExt; it gets scale 0.5, while the plain texture gets scale 1.
            if (ResourceManager.useHighDefTextures && ResourceHelper.assetExists(hdFullPath))
            {
                info.texture = bundle.loadContent<Texture2D>(hdPath);
                info.scale = 0.5f;
            } else {
                info.texture = bundle.loadContent<Texture2D>(texturePath);
                info.scale = 1f;
            }
            return info;
        }

        public SheetFrame[] getFrames(XElement description)
        {
            // Without a description, one frame covers the whole texture, with its anchor at zero.
            if (description == null)
            {
                // create default frame
                var info = getTexture(path);
                return ArrayUtil.asArray(new SheetFrame(info.texture, info.texture.Bounds, Point.Zero, info.scale));
            }

            // Time spent here is summed across all sprites under a single profiler key.
            ResourceManager.profiler.start("SpriteResource.getFrames");

            var framesElements = description.Elements("frame").ToArray();
            var frames = new SheetFrame[framesElements.Length];
            // setup subtextures        
            int frameCount = 0;
            // Each frame element needs integer attributes x, y, w and h for the source rectangle
            // and ax and ay for the anchor; a missing attribute throws.
            foreach (XElement frameData in framesElements)
            {
                var info = getTexture(path);
                var frame = new SheetFrame(info.texture,
                                            new Rectangle(Convert.ToInt32(frameData.Attribute("x").Value),
                                                        Convert.ToInt32(frameData.Attribute("y").Value),
                                                        Convert.ToInt32(frameData.Attribute("w").Value),
                                                        Convert.ToInt32(frameData.Attribute("h").Value)),
                                            new Point(Convert.ToInt32(frameData.Attribute("ax").Value),
                                                        Convert.ToInt32(frameData.Attribute("ay").Value)),
                                            info.scale);
                frames[frameCount++] = frame;
            }

            ResourceManager.profiler.stop("SpriteResource.getFrames");
            return frames;
        }

        public override DisplayObject createDisplayObject()
        {
            return new Sprite(this);
        }

        public Sprite createInstance()
        {
            return (Sprite)createDisplayObject();
        }

        public Dictionary<string, Vector2> points
        {
            get { ensureLoaded(); return _points; }
            private set { _points = value; }
        }

        #endregion

        /// <summary>
        /// Texture references are cleared on every unload; points are kept either way.
        /// </summary>
        public override void unload()
        {            
            foreach (var frame in _frames)
                frame.texture = null;
            
            if (!ResourceManager.cacheDescriptions)
                _frames = null;
        }

	    /// <summary>
	    /// size, width and height read the first frame directly without ensureLoaded, so they need
	    /// a loaded resource with at least one frame.
	    /// </summary>
	    public Point size
	    {
		    get { return _frames[0].size; }
	    }

        public int width
        {
            get { return _frames[0].width; }
        }

        public int height
        {
            get { return _frames[0].height; }
        }

		public bool isHd {
			get {
				return _isHd;
			}
		}

        public override DisplayObject getFromPool()
        {
            return Sprite.getFromPool(this);
        }
    }

    /// <summary>
    /// Pairs a texture with the scale its frames are drawn at.
    /// </summary>
    struct TextureInfo
    {
        public Texture2D texture;
        public float scale;

        public TextureInfo(Texture2D texture, float scale)
        {
            this.texture = texture;
            this.scale = scale;
        }
    }
}
