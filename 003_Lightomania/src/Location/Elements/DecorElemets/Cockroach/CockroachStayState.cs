/*
 * An idle state: the cockroach stops for a random 2 to 5 seconds, now and then twitches its
 * mustache animation, and then dispatches completion. All counters are in frames and decrease by
 * one per update.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachStayState : CockroachState
    {
        private const int MIN_STAY_TIME = 2000;
        private const int MAX_STAY_TIME = 5000;

        private int _stayTime;
        private int _playMustacheTime;

        private int _startTime;
        private int _mustachePlayDuration;

        public CockroachStayState()
        {
        }

        protected override void onInitialize()
        {
            base.onInitialize();

            // Milliseconds are converted to frames. _startTime keeps the full stay length and
            // serves as the upper bound for every random mustache delay.
            _stayTime = _startTime = Stage.timeToFrames(RandomUtil.randomInt(MIN_STAY_TIME, MAX_STAY_TIME));
            _playMustacheTime = RandomUtil.randomInt(0, _startTime);

            isUpdatable = true;

            AnimationUtil.stop(cockroach.renderer);
            AnimationUtil.stop(cockroach.mustacheRenderer);

            cockroach.speed = 0;
        }

        protected override void onUpdate()
        {
            base.onUpdate();

            _stayTime--;
            _playMustacheTime--;

            // This counter starts at 0, so it goes negative on the first update and the stop below
            // runs every frame until a twitch begins. A twitch sets it to 60 after this frame's
            // decrement, so the mustache plays for about 61 updates.
            _mustachePlayDuration--;

            if(_playMustacheTime < 0)
            {
                AnimationUtil.play(cockroach.mustacheRenderer);
                
                _playMustacheTime = RandomUtil.randomInt(0, _startTime);
                _mustachePlayDuration = 60;
            }

            if (_mustachePlayDuration < 0)
            {
                AnimationUtil.stop(cockroach.mustacheRenderer);
            }

            // Completion is dispatched on each update after the stay time runs out, until the
            // state is replaced.
            if(_stayTime < 0)
            {
                dispatchCockroachComplete();
            }
        }
    }
}
