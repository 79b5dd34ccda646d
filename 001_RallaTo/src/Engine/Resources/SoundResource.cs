/*
 * Loads one sound effect from its bundle and keeps a pool of playable instances created from it.
 * load picks the asset file by trying the supported extensions. If the owning bundle is a
 * SoundBundle, load fills duration from it. It also precaches one instance. unload drops the
 * effect.
 */
using System;
using RallaTo.Common.Utils;
using Microsoft.Xna.Framework.Audio;

namespace RallaTo.Engine.Resources
{
    public class SoundResource : ResourceBase
    {
        /// <summary>
        /// Shared by all sound resources and passed by reference to the asset lookup, so any change
        /// the lookup makes carries over to later loads.
        /// </summary>
        private static string currentExt = ".xnb";
        private static string[] supportedExt = { ".xnb", ".caf", ".mp3", ".aiff", ".ac3", ".wav" };

        private SoundEffect _soundEffect;
        public float defaultVolume = 1;

        internal readonly ObjectPool<SoundEffectInstance> instancesPool;
        internal readonly int maxInstances;
        public int duration;

        public SoundResource(string path, int maxInstances = 8):base(path)
        {
            // The factory reads _soundEffect at the moment an instance is created, so it works
            // only after load.
            this.instancesPool = new ObjectPool<SoundEffectInstance>(() => _soundEffect.CreateInstance());
            this.maxInstances = maxInstances;
        }

        public override void load() {
            // With sounds disabled, load leaves the effect null.
            if (!ResourceManager.soundsEnabled)
                return;
            
            string assetName = ResourceHelper.getAssetFileName(this.path, ref currentExt, supportedExt);
            if (assetName == null)
                throw new Exception("resource not found: " + this.path);
	        _soundEffect = bundle.loadContent<SoundEffect>(assetName);
            if (bundle is SoundBundle)
                duration = ((SoundBundle)bundle).getSoundDuration(path + currentExt);

            if (instancesPool.objectsCount == 0)
                instancesPool.precacheObjects(1);
        }

	    public override void unload()
	    {
	        _soundEffect = null;
	    }
		
	    internal SoundEffect soundEffect
	    {
	        get { ensureLoaded(); return _soundEffect; }
	    }
	}
}
