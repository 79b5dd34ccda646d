/*
 * Pulses a display object's alpha between its starting alpha and `alpha` for as long as it is
 * active and on stage. Half of `period` is spent rising and half falling, and each completed cycle
 * starts the next. Stage-added and stage-removed events, together with the `isActive` setter,
 * reconcile the two flags in `updateState`.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;
using Action = System.Action;

namespace Lightomania.UserInterface.Controls
{
    public class AlphaPulseTweener
    {
        private DisplayObject _target;
        private Action _tweenStartDelegate;
        /// <summary>
        /// Peak alpha of the pulse.
        /// </summary>
        private float _alpha = 1f;
        /// <summary>
        /// Full cycle length; each direction takes half of it.
        /// </summary>
        private int _period = 600;

        /// <summary>
        /// Captured from the target on the first tween and restored when the pulse stops.
        /// </summary>
        private float _baseAlpha;

        private bool _initialized;
        private bool _isActive;
        private bool _isMoving;



        public AlphaPulseTweener(DisplayObject target)
        {
            _target = target;
            // The delegate is stored once and reused for every `onComplete`.
            _tweenStartDelegate = startTween;

            _target.addedToStageEvent += _=>
            {
                updateState();
            };

            _target.removedFromStageEvent += _ =>
            {
                updateState();
            };

            if (_target.isOnStage)
            {
                updateState();
            }
        }

        private void updateState()
        {
            if (_target.isOnStage)
            {
                // Starts when active but idle, and fades back when inactive but still pulsing.
                if (_isActive && !_isMoving)
                {
                    startTween();
                }
                else if (!_isActive && _isMoving)
                {
                    stopTween();
                }
            }
            else if (_isMoving)
            {
                // Off stage, tweens are removed at once, with no fade back, so `_baseAlpha` may
                // not be restored.
                _isMoving = false;
                _target.removeSelfTweens();
            }
        }

        public void startTween()
        {
            ensureIsInitialized();

            // With the default period of 600, each leg is 300.
            int movePeriod = MathUtil.roundToInt(0.5f * _period);

            // Clears every self tween on the target, including ones not started here.
            _target.removeSelfTweens();
            _target.tweenSelf(movePeriod, DisplayObject.ALPHA, _alpha)
                .tween(movePeriod, DisplayObject.ALPHA, _baseAlpha)
                .onComplete(_tweenStartDelegate);

            _isMoving = true;
        }

        public void stopTween()
        {
            ensureIsInitialized();

            int movePeriod = MathUtil.roundToInt(0.5f * _period);

            _target.removeSelfTweens();
            _target.tweenSelf(movePeriod, DisplayObject.ALPHA, _baseAlpha);

            _isMoving = false;
        }

        private void ensureIsInitialized()
        {
            if (!_initialized)
            {
                _initialized = true;
                // Reading alpha before the first tween means a later pulse returns to the alpha
                // the target had at that first call.
                _baseAlpha = _target.alpha;
            }
        }



        #region Properties
        public float alpha
        {
            get { return _alpha; }
            // Changes apply from the next tween start, not to one already running.
            set { _alpha = value; }
        }

        public int period
        {
            get { return _period; }
            set { _period = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    // Only a real change re-evaluates; the pulse starts now if the target is on
                    // stage, otherwise on `addedToStage`.
                    updateState();
                }
            }
        }
        #endregion
    }
}
