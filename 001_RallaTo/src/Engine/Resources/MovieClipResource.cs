using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using RallaTo.Display;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// Where a clip's child stands in one frame.
    /// </summary>
    public struct ClipPlace
    {
        public Vector2 position;
        /// <summary>
        /// Radians.
        /// </summary>
        public float rotation;
        public Vector2 scale;
    }

    /// <summary>
    /// A clip: named points, child instances and per-frame child placements, from its &lt;res&gt;
    /// description: &lt;point name x y/&gt;*, &lt;instance name res/&gt;* (res indexes depends),
    /// &lt;clipFrame&gt;&lt;place x y r sx sy/&gt;* (one per child, in child order)&lt;/clipFrame&gt;*.
    /// Without clip frames the clip has one frame with every child at the origin.
    /// </summary>
    public class MovieClipResource : DisplayObjectResource
    {
        /// <summary>
        /// The resources the children are made from; a function, so that it may name fields that
        /// are initialised later.
        /// </summary>
        public Func<object[]> depends;

        private Dictionary<string, Vector2> _points;
        private InstanceInfo[] _instances;
        private ClipPlace[][] _frames;

        public MovieClipResource(string path) : base(path)
        {
        }

        public override void load()
        {
            if (_frames != null)
                return;

            var contentBundle = bundle as ContentBundle;
            var description = contentBundle == null ? null : contentBundle.getDescription(path);
            if (description == null)
            {
                _points = new Dictionary<string, Vector2>();
                _instances = new InstanceInfo[0];
                _frames = new[] { new ClipPlace[0] };
                return;
            }

            _points = description.Elements("point").ToDictionary(
                it => (string)it.Attribute("name"),
                it => new Vector2((float)it.Attribute("x"), (float)it.Attribute("y")));
            _instances = description.Elements("instance")
                .Select(it => new InstanceInfo { name = (string)it.Attribute("name"), resourceNum = (int)it.Attribute("res") })
                .ToArray();
            _frames = description.Elements("clipFrame")
                .Select(frame => frame.Elements("place").Select(readPlace).ToArray())
                .ToArray();
            if (_frames.Length == 0)
                _frames = new[] { new ClipPlace[0] };
        }

        private static ClipPlace readPlace(XElement place)
        {
            return new ClipPlace
            {
                position = new Vector2((float?)place.Attribute("x") ?? 0, (float?)place.Attribute("y") ?? 0),
                rotation = (float?)place.Attribute("r") ?? 0,
                scale = new Vector2((float?)place.Attribute("sx") ?? 1, (float?)place.Attribute("sy") ?? 1)
            };
        }

        public override void unload()
        {
            if (!ResourceManager.cacheDescriptions)
                _frames = null;
        }

        public Dictionary<string, Vector2> points
        {
            get { ensureLoaded(); return _points; }
        }

        /// <summary>
        /// The children a plain MovieClip of this resource is made of.
        /// </summary>
        internal InstanceInfo[] instances
        {
            get { ensureLoaded(); return _instances; }
        }

        /// <summary>
        /// Per frame, the place of each child (in child order); a child past the end of a frame's
        /// list stands at the origin.
        /// </summary>
        public ClipPlace[][] frames
        {
            get { ensureLoaded(); return _frames; }
        }

        public int totalFrames
        {
            get { return frames.Length; }
        }

        /// <summary>
        /// The resource that instance resourceNum is made from.
        /// </summary>
        public DisplayObjectResource getDependency(int resourceNum)
        {
            return (DisplayObjectResource)depends()[resourceNum];
        }

        public override DisplayObject createDisplayObject()
        {
            return new MovieClip(this);
        }

        public override DisplayObject getFromPool()
        {
            return MovieClip.getFromPool(this);
        }
    }
}
