/*
 * Groups the app's sound players so that mute, volume and fades are applied across all of them in
 * one call. Three players are owned here, and the shared `SoundPlayer.instance` is added for
 * app-wide operations. Pause, resume and stop touch only the three owned players, so sounds on the
 * shared instance keep playing through them. Mute and volume are stored here and pushed to every
 * player when they change.
 */
using System;
using Lightomania.Bundles;
using RallaTo.Common.Utils;
using RallaTo.Engine.Media;
using RallaTo.Engine.Resources;

namespace Lightomania.UserInterface
{
    public class AppSounds
    {
        public const int FADE_OUT_DURATION = 400;

        public event Action<AppSounds> muteChangeEvent;

        public readonly SoundPlayer shortEffects = new SoundPlayer("short", 6);
        public readonly SoundPlayer longEffects = new SoundPlayer("long", 5);
        public readonly SoundPlayer persistentEffects = new SoundPlayer("persistent", 5);

        /// <summary>
        /// Only the three players created by this class; the shared instance is left out.
        /// </summary>
        private readonly SoundPlayer[] _locPlayers;
        /// <summary>
        /// The owned players plus `SoundPlayer.instance`; fades, mute and volume go through this
        /// list.
        /// </summary>
        private readonly SoundPlayer[] _allPlayers;

        private bool _muted;
        private double _volume;



        public AppSounds()
        {
            _locPlayers = new[]{ shortEffects, longEffects, persistentEffects };
            _allPlayers = new[]{ shortEffects, longEffects, persistentEffects, SoundPlayer.instance };
        }

        public void fadeOutAndStopAll()
        {
            // Each player gets the same fixed 400 duration.
            foreach (SoundPlayer player in _allPlayers)
            {
                player.fadeOutAndStopAll(FADE_OUT_DURATION);
            }
        }

        public void fadeOutAndStop(SoundResource resource, int duration = FADE_OUT_DURATION)
        {
            // The resource is passed to every player, since this class does not track which one is
            // playing it.
            foreach (SoundPlayer player in _allPlayers)
            {
                player.fadeOutAndStop(resource, duration);
            }
        }

        public void pauseLocSounds()
        {
            foreach (SoundPlayer player in _locPlayers)
            {
                player.pauseAll();
            }
        }

        public void resumeLocSounds()
        {
            foreach (SoundPlayer player in _locPlayers)
            {
                player.resumeAll();
            }
        }

        public void stopLocSounds()
        {
            foreach (SoundPlayer player in _locPlayers)
            {
                player.stopAll();
            }
        }

        private void updateMutedState()
        {
            foreach (SoundPlayer player in _allPlayers)
            {
                player.muted = _muted;
            }
        }

        private void updateVolume()
        {
            // The double volume is narrowed to float for the players.
            foreach (SoundPlayer player in _allPlayers)
            {
                player.volume = (float)_volume;
            }
        }



        #region Properties
        public bool muted
        {
            get
            {
                return _muted;
            }
            set
            {
                // Players are updated and `muteChangeEvent` fires only on an actual change;
                // assigning the current value does nothing.
                if (_muted != value)
                {
                    _muted = value;
                    updateMutedState();
                    EventUtil.dispatch(muteChangeEvent, this);
                }
            }
        }

        public double volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // `_volume` starts at 0, so assigning 0 before any other value skips
                // `updateVolume` and leaves the players' volumes as they were.
                if (_volume != value)
                {
                    _volume = value;
                    updateVolume();
                }
            }
        }
        #endregion
    }
}
