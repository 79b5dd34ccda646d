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

        public abstract DisplayObject createDisplayObject();

        public virtual DisplayObject getFromPool()
        {
            return createDisplayObject();
        }
    }
}
