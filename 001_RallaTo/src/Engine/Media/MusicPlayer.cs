/*
 * Keeps one playlist going through the shared MediaPlayer. play resets the state, hooks
 * checkTrackEnd to Stage.enterFrameEvent and starts the first track; each frame, checkTrackEnd
 * moves the index on once MediaPlayer reports Stopped. stop unhooks the handler and drops the
 * list, so play can be called again at any time. Volume and mute are kept in fields and pushed to
 * MediaPlayer.Volume only while a song of this player has started, and playTrack pushes them again
 * after each start. Fades are tweens on the VOLUME property.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Properties;

namespace RallaTo.Engine.Media
{
    /// <summary>
    /// Plays a list of music tracks one after another through MediaPlayer, looping the list if
    /// asked. The end of a track is seen on the next frame.
    /// </summary>
    public class MusicPlayer : IMuteable
    {
        /// <summary>
        /// Tween target for the volume property; the fades in play, fadeVolume and restoreVolume
        /// animate through it.
        /// </summary>
        public static readonly FloatProperty<MusicPlayer> VOLUME =
            new FloatProperty<MusicPlayer>(it => it.volume, (it, value) => it.volume = value);

        public event Action<IMuteable> muteChangeEvent;

        public float defaultVolume = 1f;

        private MusicResource[] _list;
        private int _index;
        private bool _loop;
        private bool _playing;
        /// <summary>
        /// True only after MediaPlayer.Play succeeded for the current track; checkTrackEnd and
        /// updateVolume leave MediaPlayer alone while it is false.
        /// </summary>
        private bool _songStarted;
        private bool _muted;
        private float _volume = 1f;

        public MusicResource[] currentMusicList
        {
            get { return _list; }
        }

        public bool isPlaying
        {
            get { return _playing; }
        }

        public void play(MusicResource[] list, bool loop, int fadeInDuration)
        {
            // Stopping first unhooks any earlier checkTrackEnd handler, so repeated play calls do
            // not subscribe it twice.
            stop();
            _list = list;
            _loop = loop;
            _index = 0;
            _playing = true;
            Stage.enterFrameEvent += checkTrackEnd;
            playTrack();

            // The volume is set to 0 right after the track has started, then tweened up to
            // defaultVolume over fadeInDuration.
            if (fadeInDuration > 0)
            {
                volume = 0;
                TweenUtil.tweenSelf(this, fadeInDuration, VOLUME, defaultVolume);
            }
            else
            {
                volume = defaultVolume;
            }
        }

        public void playOnce(MusicResource resource)
        {
            play(new[] { resource }, false, 0);
        }

        public void stop()
        {
            // Has no effect when nothing is playing, so a second call, or a call before any play,
            // changes nothing.
            if (!_playing)
                return;
            _playing = false;
            _list = null;
            Stage.enterFrameEvent -= checkTrackEnd;
            // MediaPlayer is stopped only when this player started a song on it.
            if (_songStarted)
                MediaPlayer.Stop();
            _songStarted = false;
        }

        /// <summary>
        /// Fades the volume out; the music goes on playing.
        /// </summary>
        public void fadeVolume(int duration)
        {
            // Earlier volume tweens are removed first, so two fades do not both drive the value.
            TweenManager.instance.removeTweensOf(this);
            TweenUtil.tweenSelf(this, duration, VOLUME, 0f);
        }

        /// <summary>
        /// Fades the volume back to defaultVolume.
        /// </summary>
        public void restoreVolume(int duration)
        {
            TweenManager.instance.removeTweensOf(this);
            TweenUtil.tweenSelf(this, duration, VOLUME, defaultVolume);
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = value; updateVolume(); }
        }

        public bool muted
        {
            get { return _muted; }
            set
            {
                if (_muted == value)
                    return;
                _muted = value;
                updateVolume();
                if (muteChangeEvent != null)
                    muteChangeEvent(this);
            }
        }

        private void playTrack()
        {
            _songStarted = false;
            // With music disabled or no song loaded, the track is not started and _songStarted
            // stays false.
            if (!ResourceManager.musicEnabled)
                return;
            var song = _list[_index].song;
            if (song == null)
                return;
            try
            {
                // Repeat is turned off so that the track reaches the Stopped state that
                // checkTrackEnd waits for.
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(song);
                _songStarted = true;
                updateVolume();
            }
            catch (NoAudioHardwareException)
            {
                // Without audio hardware, sounds and music are both switched off globally, so
                // later playTrack and SoundPlayer.play calls return early.
                ResourceManager.soundsEnabled = false;
                ResourceManager.musicEnabled = false;
            }
        }

        private void checkTrackEnd()
        {
            // Acts only once a started song has reached Stopped. Example: a list of 2 with loop on
            // plays index 0, then 1, then wraps to 0; with loop off, the player stops after index
            // 1.
            if (!_songStarted || MediaPlayer.State != MediaState.Stopped)
                return;

            _index++;
            if (_index >= _list.Length)
            {
                if (!_loop)
                {
                    stop();
                    return;
                }
                _index = 0;
            }
            playTrack();
        }

        private void updateVolume()
        {
            // Mute takes precedence over volume, and the volume is clamped to 0..1, so 1.3 plays
            // as 1. Before a song starts, only the fields change.
            if (_songStarted)
                MediaPlayer.Volume = _muted ? 0f : MathHelper.Clamp(_volume, 0f, 1f);
        }
    }
}
