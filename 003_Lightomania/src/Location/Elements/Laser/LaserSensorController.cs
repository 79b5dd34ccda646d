/*
 * Tracks a laser sensor's on state and swaps its animated renderer from the safe clip to the
 * unsafe one when the sensor fails.
 */
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;

using Lightomania.Location.Abstracts;
using Lightomania.Bundles;


namespace Lightomania.Location.Elements.Laser
{
    public class LaserSensorController: ActorState
    {
        private bool _turnedOn;
        private bool _failed;

        private MovieClipRenderer _renderer;

        public LaserSensorController()
        {
        }

        protected override void onInitialize()
        {
            applyRenderer(LocBundle.mcLaserSensorSafe);
        }

        private void applyRenderer(MovieClipResource res)
        {
            _renderer = new MovieClipRenderer(res);
            actor.renderer = _renderer;
            RallaTo.Display.Utils.AnimationUtil.play(_renderer);
        }

        private void onStateChanged()
        {
            if (!_failed) checkFail();
        }

        private void checkFail()
        {
            // Failure latches: once turnedOn changes to false, _failed stays true, and
            // onStateChanged stops checking. The initial false value does not count, because
            // checkFail runs only from the setter when the value actually changes.
            _failed = !turnedOn || _failed;
            if (_failed) applyRenderer(LocBundle.mcLaserSensorUnsafe);
        }

        public bool turnedOn
        {
            get { return _turnedOn;}
            set
            {
                if (_turnedOn != value)
                {
                    _turnedOn = value;
                    onStateChanged();
                }
            }
        }
    }
}
