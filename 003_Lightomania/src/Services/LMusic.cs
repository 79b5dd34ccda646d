/*
 * Wraps a MusicPlayer to switch and stop tracks with volume fades. playWithFade ignores a request
 * for the list already loaded; otherwise, if something is playing, it tweens the volume down to
 * MIN_VOLUME, then stops and starts the new list with a fade-in, and if nothing is playing it
 * starts at once. stopWithFade clears the player's tweens and fades out before stopping.
 */
using System;

using RallaTo.Engine.Media;
using RallaTo.Engine.Resources;
using RallaTo.Motion;

namespace Lightomania.Services
{
    public class LMusic
    {
        private readonly MusicPlayer _player;

        private const Single MIN_VOLUME = 0.02f;

        private const Int32 FADE_OUT_DURATION = 400;

        //--------------------------------------------------------------------------
        //  CONSTRUCTOR
        //--------------------------------------------------------------------------

        public LMusic(MusicPlayer player)
        {
            _player = player;
        }

        //--------------------------------------------------------------------------
        //  play / stop methods
        //--------------------------------------------------------------------------

        public void playWithFade(MusicResource[] resources, Boolean loop = true, Int32 fadeInDuration = 1000, Int32 fadeOutDuration = 500)
        {
            TweenUtil.removeSelfTweens(this);

            // A reference check: only the same array instance counts as already loaded, and a new
            // array holding the same resources goes on to switch playback.
            if(_player.currentMusicList == resources)
            {
                return;
            }

            if (_player.isPlaying)
            {
                TweenUtil.tweenSelf(_player, fadeOutDuration, MusicPlayer.VOLUME, MIN_VOLUME)
                    .onComplete(() =>
                    {
                        _player.stop();

                        _player.play(resources, loop, fadeInDuration);
                    });
            }
            else
            {
                _player.play(resources, loop, fadeInDuration);
            }
        }

        public void stopWithFade(Int32 duration = FADE_OUT_DURATION)
        {
            if (_player.isPlaying)
            {
                TweenUtil.removeSelfTweens(_player);

                TweenUtil.tweenSelf(_player, duration, MusicPlayer.VOLUME, MIN_VOLUME)
                    .onComplete(_player.stop);
            }
        }
    }
}
