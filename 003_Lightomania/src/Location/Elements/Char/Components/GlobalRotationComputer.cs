/*
 * Turns a stream of wrapped angles into one continuous rotation that keeps counting past full
 * turns. It does this by adding the shortest signed step between consecutive inputs. While the
 * caller flags a rebound, only half of each step is added. The first update without the flag snaps
 * the rotation back to the raw angle. start must be called before update.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using System;
    using Microsoft.Xna.Framework;

    internal class GlobalRotationComputer
    {
        private float _prevRotationState;
        private State _state;

        public void start(float rotation)
        {
            // The stored previous angle is one full turn ahead of the raw input, and getStepDelta
            // folds that back to a zero step on the first update: for a raw angle r it returns 2π
            // − (r + 2π) + r = 0.
            rotation = (float) (rotation + Math.Tau);
            this._prevRotationState = rotation;
            this.rotation = rotation;
        }

        public void update(float rotation, bool isRebound)
        {
            if (isRebound)
            {
                this._state = State.REBOUND;
            }
            float stepDelta = this.getStepDelta(rotation, this._prevRotationState);
            if (isRebound)
            {
                this.rotation += stepDelta / 2f;
            }
            else
            {
                if (this._state == State.REBOUND)
                {
                    // Example of the snap: with a current rotation of 7.0 and a raw angle of 0.5,
                    // round(6.5 / 2π) = 1, so the rotation becomes 0.5 + 2π ≈ 6.78.
                    this._state = State.COMMON;
                    // When a rebound ends, the rotation snaps back to the raw angle, kept on the
                    // same turn as the current rotation.
                    this.rotation = rotation + (float) Math.Round((this.rotation - rotation) / MathHelper.TwoPi) * MathHelper.TwoPi;
                }
                else
                {
                    this.rotation += stepDelta;
                }
            }
            this._prevRotationState = rotation;
        }

        /// <summary>
        /// Returns the shortest signed difference from rotation2 to rotation1, assuming both lie
        /// within one turn of each other. Example: rotation1 = 0.1 and rotation2 = 6.2 give 2π −
        /// 6.2 + 0.1 ≈ 0.18, not −6.1.
        /// </summary>
        private float getStepDelta(float rotation1, float rotation2)
        {
            if (rotation1 > rotation2)
            {
                if (rotation1 < (MathHelper.Pi + rotation2))
                {
                    return (rotation1 - rotation2);
                }
                return -(MathHelper.TwoPi - rotation1 + rotation2);
            }
            if (rotation2 < (MathHelper.Pi + rotation1))
            {
                return -(rotation2 - rotation1);
            }
            return (MathHelper.TwoPi - rotation2 + rotation1);
        }

        public float rotation { get; private set; }

        private enum State
        {
            COMMON,
            REBOUND,
            RECOVER
        }
    }
}
