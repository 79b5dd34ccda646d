using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A named set of resources that ResourceManager loads and unloads together. Content loaded
    /// through loadContent is cached by asset name and dropped on unload.
    /// </summary>
    public class ResourceBundle
    {
        private readonly List<IResource> _resources = new List<IResource>();
        private readonly Dictionary<string, IResource> _resourcesByPath = new Dictionary<string, IResource>();
        private readonly Dictionary<string, object> _content = new Dictionary<string, object>();

        public ResourceBundle(string name)
        {
            this.name = name;
        }

        public string name { get; protected set; }

        public bool persistent { get; private set; }

        public bool isLoaded { get; set; }

        public ResourceBundle asPersistent()
        {
            persistent = true;
            return this;
        }

        /// <summary>
        /// Puts the resource into this bundle and returns it.
        /// </summary>
        public T add<T>(T resource) where T : IResource
        {
            resource.bundle = this;
            if (!_resourcesByPath.ContainsKey(resource.path))
                _resources.Add(resource);
            _resourcesByPath[resource.path] = resource;
            return resource;
        }

        public IResource getResource(string path)
        {
            IResource resource;
            _resourcesByPath.TryGetValue(path, out resource);
            return resource;
        }

        protected IEnumerable<IResource> resources
        {
            get { return _resources; }
        }

        public void load()
        {
            loadResources();
        }

        protected virtual void loadResources()
        {
            foreach (var resource in _resources)
            {
                if (!resource.isLoaded)
                    loadResource(resource);
            }
        }

        /// <summary>
        /// Where there is no audio device the first sound or music load throws: sounds and music
        /// are then turned off and loading goes on.
        /// </summary>
        internal static void loadResource(IResource resource)
        {
            try
            {
                resource.load();
            }
            catch (NoAudioHardwareException)
            {
                ResourceManager.soundsEnabled = false;
                ResourceManager.musicEnabled = false;
            }
            resource.isLoaded = true;
        }

        public virtual void unload()
        {
            foreach (var resource in _resources)
            {
                if (resource.isLoaded)
                {
                    resource.unload();
                    resource.isLoaded = false;
                }
            }
            // A sound's pooled instances outlive a reload (SoundResource), so its SoundEffect
            // stays alive for them and is left to the collector.
            foreach (var content in _content.Values)
            {
                if (!(content is SoundEffect))
                    (content as IDisposable)?.Dispose();
            }
            _content.Clear();
        }

        /// <summary>
        /// Loads a file under the content root. Textures are named without extension
        /// (ResourceManager.textureFileExt is added); sounds with theirs.
        /// </summary>
        public virtual T loadContent<T>(string assetName)
        {
            object content;
            if (_content.TryGetValue(assetName, out content))
                return (T)content;

            if (typeof(T) == typeof(Texture2D))
            {
                using (var stream = File.OpenRead(ResourceManager.getFullPath(assetName + ResourceManager.textureFileExt)))
                    content = Texture2D.FromStream(Stage.graphicsDevice, stream);
            }
            else if (typeof(T) == typeof(SoundEffect))
            {
                using (var stream = File.OpenRead(ResourceManager.getFullPath(assetName)))
                    content = SoundEffect.FromStream(stream);
            }
            else
            {
                throw new NotSupportedException("cannot load " + typeof(T).Name + ": " + assetName);
            }

            _content[assetName] = content;
            return (T)content;
        }
    }
}
