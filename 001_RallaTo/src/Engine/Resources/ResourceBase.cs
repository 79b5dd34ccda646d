using System;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A resource with a content path. It loads with its bundle, or on first use through
    /// ensureLoaded.
    /// </summary>
    public abstract class ResourceBase : IResource
    {
        protected ResourceBase(string path)
        {
            this.path = path;
        }

        public ResourceBundle bundle { get; set; }

        public string path { get; set; }

        public bool isLoaded { get; set; }

        public abstract void load();

        public abstract void unload();

        /// <summary>
        /// Loads the resource now if its bundle has not loaded it yet.
        /// </summary>
        public void ensureLoaded()
        {
            if (isLoaded)
                return;
            if (bundle == null)
                throw new InvalidOperationException("resource is in no bundle: " + path);
            ResourceBundle.loadResource(this);
        }
    }
}
