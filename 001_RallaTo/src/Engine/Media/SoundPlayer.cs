/*
 * Tracks the sound-effect instances it has started, oldest first. Each SoundEffectInstance is
 * borrowed from its resource's instancesPool and given back in stop. play first releases instances
 * that ended by themselves. It then evicts the oldest sound when the player's limit or the
 * resource's maxInstances is reached, and only then starts the new one. Eviction, stopAll and a
 * completed fade each end a sound through stop. The volume of each instance is the player volume
 * times the resource's defaultVolume, clamped, or 0 when muted, and is reapplied whenever either
 * value changes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Properties;

namespace RallaTo.Engine.Media
{
    /// <summary>
    /// Plays sound effects, at most maxSounds at once: a new sound stops the oldest one. A sound
    /// resource plays at most its maxInstances at once the same way.
    /// </summary>
    public class SoundPlayer
    {
        /// <summary>
        /// Lets fades tween the Volume of one instance directly, without going through volumeOf.
        /// </summary>
        private static readonly FloatProperty<SoundEffectInstance> INSTANCE_VOLUME =
            new FloatProperty<SoundEffectInstance>(it => it.Volume, (it, value) => it.Volume = value);

        /// <summary>
        /// Shared player, limited to 4 simultaneous sounds.
        /// </summary>
        public static readonly SoundPlayer instance = new SoundPlayer("default", 4);

        public readonly string name;
        private readonly int _maxSounds;
        /// <summary>
        /// Ordered by start time, so index 0 is the oldest sound and the first to be evicted.
        /// </summary>
        private readonly List<PlayingSound> _sounds = new List<PlayingSound>();
        private bool _muted;
        private float _volume = 1f;

        private class PlayingSound
        {
            public SoundResource resource;
            public SoundEffectInstance instance;
        }

        public SoundPlayer(string name, int maxSounds)
        {
            this.name = name;
            _maxSounds = maxSounds;
        }

        public void play(SoundResource resource, bool loop = false, float pitch = 0)
        {
            if (resource == null || !ResourceManager.soundsEnabled || resource.soundEffect == null)
                return;

            // Sounds that have ended are released first, so they do not count against the limits
            // below.
            releaseStopped();
            if (_sounds.Count >= _maxSounds)
                stop(_sounds[0]);
            // same is collected after the eviction above, so a sound already stopped there is not
            // counted again.
            var same = _sounds.FindAll(it => it.resource == resource);
            if (same.Count >= resource.maxInstances)
                stop(same[0]);

            // The instance comes from the resource's pool and goes back to it only through stop.
            var sound = new PlayingSound { resource = resource, instance = resource.instancesPool.getObject() };
            sound.instance.IsLooped = loop;
            // In XNA, pitch runs from -1 to 1, and 0 leaves the sound unchanged.
            sound.instance.Pitch = pitch;
            sound.instance.Volume = volumeOf(resource);
            sound.instance.Play();
            _sounds.Add(sound);
        }

        public void fadeOutAndStop(SoundResource resource, int duration)
        {
            // FindAll returns a copy, so stop can remove these sounds from _sounds during the
            // loop.
            foreach (var sound in _sounds.FindAll(it => it.resource == resource))
                fadeOutAndStop(sound, duration);
        }

        public void fadeOutAndStopAll(int duration)
        {
            // The list is copied because stop removes items from _sounds.
            foreach (var sound in _sounds.ToArray())
                fadeOutAndStop(sound, duration);
        }

        public void pauseAll()
        {
            foreach (var sound in _sounds)
            {
                // Only playing instances are paused, and resumeAll resumes only paused ones, so
                // sounds that had already stopped are left for releaseStopped.
                if (sound.instance.State == SoundState.Playing)
                    sound.instance.Pause();
            }
        }

        public void resumeAll()
        {
            foreach (var sound in _sounds)
            {
                if (sound.instance.State == SoundState.Paused)
                    sound.instance.Resume();
            }
        }

        public void stopAll()
        {
            foreach (var sound in _sounds.ToArray())
                stop(sound);
        }

        public bool muted
        {
            get { return _muted; }
            // Setting muted or volume reapplies volumeOf to every tracked instance.
            set { _muted = value; updateVolumes(); }
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = value; updateVolumes(); }
        }

        private void fadeOutAndStop(PlayingSound sound, int duration)
        {
            // Any earlier fade on the instance is cancelled first. A zero duration, or an instance
            // that is paused or stopped, is stopped at once instead of faded.
            TweenManager.instance.removeTweensOf(sound.instance);
            if (duration <= 0 || sound.instance.State != SoundState.Playing)
                stop(sound);
            else
                TweenUtil.tweenSelf(sound.instance, duration, INSTANCE_VOLUME, 0f).onComplete(() => stop(sound));
        }

        private void stop(PlayingSound sound)
        {
            // A false result means the sound was already stopped, for example evicted before its
            // fade ended, so its instance is not pooled twice.
            if (!_sounds.Remove(sound))
                return;
            // Tweens are removed before the instance goes back to the pool, so a pending fade
            // cannot reach it once it is reused.
            TweenManager.instance.removeTweensOf(sound.instance);
            sound.instance.Stop();
            sound.resource.instancesPool.putObject(sound.instance);
        }

        /// <summary>
        /// Gives the instances of sounds that have ended back to their pools.
        /// </summary>
        private void releaseStopped()
        {
            // FindAll returns a copy, so stop can remove the matches while the loop runs.
            foreach (var sound in _sounds.FindAll(it => it.instance.State == SoundState.Stopped))
                stop(sound);
        }

        private void updateVolumes()
        {
            foreach (var sound in _sounds)
                sound.instance.Volume = volumeOf(sound.resource);
        }

        private float volumeOf(SoundResource resource)
        {
            // Example: a player volume of 0.8 and a defaultVolume of 0.5 give 0.4; a player volume
            // of 2 and a defaultVolume of 0.8 give 1.6, which is clamped to 1.
            return _muted ? 0f : MathHelper.Clamp(_volume * resource.defaultVolume, 0f, 1f);
        }
    }
}
