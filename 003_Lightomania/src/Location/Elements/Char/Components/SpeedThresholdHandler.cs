/*
 * Watches the char's body speed. startMovingEvent fires once when the speed rises above 500, and
 * stopMovingEvent fires once when it falls below 500; hasSpeed records which side was crossed
 * last.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Common.Utils;
    using Microsoft.Xna.Framework;
    using System;

    public class SpeedThresholdHandler : CharController
    {
        private const float THRESHOLD_SPEED = 500f;

        public event Action startMovingEvent;

        public event Action stopMovingEvent;

        public bool hasSpeed { get; private set; }

        protected override void onInitialize()
        {
            this.hasSpeed = false;
            base.isUpdatable = true;
        }

        protected override void onUpdate()
        {
            Vector2 linearVelocity = base.charEntity.body.linearVelocity;
            if ((linearVelocity.Length() > 500f) && !this.hasSpeed)
            {
                this.hasSpeed = true;
                EventUtil.dispatch(this.startMovingEvent);
            }
            // A speed of exactly 500 passes neither test, so the state stays as it was and no
            // event fires.
            if ((base.charEntity.body.linearVelocity.Length() < 500f) && this.hasSpeed)
            {
                this.hasSpeed = false;
                EventUtil.dispatch(this.stopMovingEvent);
            }
        }

        public float speed =>
            base.charEntity.body.linearVelocity.Length();
    }
}
