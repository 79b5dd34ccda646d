using System;
using RallaTo.Display;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A resource that display objects are made from.
    /// </summary>
    public abstract class DisplayObjectResource : ResourceBase
    {
        protected DisplayObjectResource(string path) : base(path)
        {
        }

        public virtual DisplayObject createDisplayObject()
        {
            throw new NotSupportedException("no display object for " + path);
        }

        public virtual DisplayObject getFromPool()
        {
            return createDisplayObject();
        }
    }
}
