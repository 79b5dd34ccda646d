/*
 * Shows and acts on a camera's on/off and alarm status through frames of its movie clip: frame 0
 * when on, frame 1 when off, and frames 1 and 2 alternating while the alarm blinks.
 * SecurityCameraController flips turnedOn and reports characters entering or leaving the view. A
 * character that enters while the camera is off is remembered, and turning the camera on later
 * raises the alarm for it. Once the alarm starts, the on/off frame is no longer changed and the
 * blink loop runs until onDispose removes the clip's tweens.
 */
using Lightomania.Location.Abstracts;
using RallaTo.Display;
using Lightomania.Location.Elements.Char;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Core;
using Lightomania.Bundles;
using Lightomania.Location.Actions;

namespace Lightomania.Location.Elements.SecurityCamera
{
    class SecurityCameraState : ActorState
    {
        /// <summary>
        /// Milliseconds between blink frames, by the same tween duration units as the 400 ms start
        /// delay.
        /// </summary>
        private const int ALARM_BLINK_DURATION = 200;

        /// <summary>
        /// Starts false, so onInitialize's assignment only fires the setter when the camera starts
        /// on.
        /// </summary>
        private bool _turnedOn;
        /// <summary>
        /// Once set it is never cleared, so refresh stops changing the on/off frame for good.
        /// </summary>
        private bool _alarmTurnedOn;
        /// <summary>
        /// Character that entered the view while the camera was off; an empty view or a character
        /// seen while on leaves it null.
        /// </summary>
        private CharEntity _charOnDangerZone;
        private bool _turnedOnStart;
        private bool _disabled;
        MovieClip _clip;

        public SecurityCameraState(bool turned)
        {
            _turnedOnStart = turned;
        }

        override protected void onInitialize()
        {
            _clip = ((MovieClipRenderer)actor.renderer).clip;
            turnedOn = _turnedOnStart;
            // Called explicitly because a camera that starts off does not trigger the setter, and
            // its frame still has to be set to 1.
            refresh();
        }

        override protected void onDispose()
        {
            engine.tweenManager.removeTweensOf(_clip);
        }

        private void refresh()
        {
            if (!_alarmTurnedOn)
            {
                _clip.currentFrame = _turnedOn ? 0 : 1;
            }
            // Covers a camera switching on while a character is already in view: the stored
            // character triggers the alarm now.
            if ((_charOnDangerZone != null) && (_turnedOn))
            {
                alarm(_charOnDangerZone);
            }
        }

        public void onCharEnterDangerZone(CharEntity charEntity)
        {
            if (_turnedOn)
            {
                alarm(charEntity);
            }
            else
            {
                // While off, the character is only remembered; refresh raises the alarm if the
                // camera turns on before the character leaves.
                _charOnDangerZone = charEntity;
            }
        }

        public void onCharExitDangerZone()
        {
            _charOnDangerZone = null;
        }

        /// <summary>
        /// Blinking starts after 400 ms. The level fails only once, and only while the game is in
        /// ACTIVE.
        /// </summary>
        private void alarm(CharEntity detectedChar)
        {
            _alarmTurnedOn = true;
            // The tween only waits here; the blink loop starts in playFailAnimation and
            // reschedules itself.
            engine.tweenManager.tween(_clip).duration(400).onComplete(playFailAnimation);
            if ((loc.gameState == GameState.ACTIVE) && (!loc.actorsPool.levelFailAction.isInitialized))
            {
                LevelFailAction.execute();
                detectedChar.dispatchDetectedByCameraEvent();
            }
        }

        private void playFailAnimation()
        {
            // Alternates frames 1 and 2: starting from frame 0 the sequence is 1, 2, 1, 2, and so
            // on every 200.
            _clip.currentFrame = (_clip.currentFrame != 1) ? 1 : 2;
            engine.tweenManager.tween(_clip).duration(ALARM_BLINK_DURATION).onComplete(playFailAnimation);
        }

        public bool turnedOn
        {
            get { return _turnedOn; }
            set
            {
                // Only a real change plays the switch sound and refreshes; setting the current
                // value again does nothing.
                if (_turnedOn != value)
                {
                    _turnedOn = value;
                    SoundHelper.playShort(SoundRes.camera_on_off);
                    refresh();
                }
            }
        }
    }
}
