/*
 * Predicts the char's flight from the current touch and exposes it as a list of points. Each
 * update first smooths the touch angle and distance over a short history. It then samples the
 * flight curve from the smoothed impulse until the curve meets the other char or a colliding
 * fixture. Last, it advances the unwrapped rotation, passing whether that path rebounds. Because
 * the rotation is advanced last, the smoothing reads the rotation from the previous update.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using Lightomania.Abstracts;
    using Lightomania.Location.Abstracts;
    using Lightomania.Location.Data;
    using Lightomania.Location.Elements.Char.States;
    using Lightomania.Location.Input;
    using Lightomania.Physics;
    using Lightomania.Utils;
    using Microsoft.Xna.Framework;
    using System;
    using System.Collections.Generic;

    internal class TrajectoryController : LocController
    {
        public CharEntity character;
        private const int TOUCH_HISTORY_SIZE = 8;
        /// <summary>
        /// otherCharacter may be null; otherExist also ignores it while it is thorned or at the
        /// goal.
        /// </summary>
        public CharEntity otherCharacter;
        private LocInputListener _input;
        private float _smoothedTouchRotation;
        private float _smoothedTouchDistance;
        private bool _isRebound;
        private int _startHistoryTimer;
        /// <summary>
        /// Rolling histories: each is appended, averaged, then trimmed, so each average covers at
        /// most 8 samples and 7 remain between updates.
        /// </summary>
        private LinkedList<float> _touchRotations = new LinkedList<float>();
        private LinkedList<float> _touchDistances = new LinkedList<float>();
        private List<Vector2> _trajectoryPath = new List<Vector2>(200);
        private List<Vector2> _reboundTrajectoryPath = new List<Vector2>(3);
        private GlobalRotationComputer _rotationComputer = new GlobalRotationComputer();

        protected override void onInitialize()
        {
            base.isUpdatable = true;
            this._input = LocController.loc.input.getListener(20);
            this._smoothedTouchDistance = 0f;
            this._smoothedTouchRotation = 0f;
            this._startHistoryTimer = 0;
            this._touchRotations.Clear();
            this._touchDistances.Clear();
            this._trajectoryPath.Clear();
            this._reboundTrajectoryPath.Clear();
            // The rotation computer must be started before the first onUpdate. onUpdate runs right
            // away, so the path and rotation have values as soon as initialization ends.
            this._rotationComputer.start(this.absoluteRotation);
            this.onUpdate();
        }

        protected override void onUpdate()
        {
            this.computeTouchList();
            this.computePath();
            this._rotationComputer.update(this.absoluteRotation, this.isRebound);
        }

        private void computeTouchList()
        {
            if (this._input.isTouched)
            {
                this._startHistoryTimer++;
                // For the first nine touched updates the raw values are used without smoothing;
                // the history starts filling on the tenth.
                if (this._startHistoryTimer < 10)
                {
                    this._smoothedTouchRotation = this._rotationComputer.rotation;
                    this._smoothedTouchDistance = this.distance;
                }
                else
                {
                    // The unwrapped rotation is averaged rather than the raw angle, so samples on
                    // either side of a full turn do not average to the opposite direction.
                    this._touchRotations.AddLast(this._rotationComputer.rotation);
                    this._smoothedTouchRotation = this.getMiddle(this._touchRotations);
                    this.tryRemoveFirst(this._touchRotations);
                    this._touchDistances.AddLast(this.distance);
                    this._smoothedTouchDistance = this.getMiddle(this._touchDistances);
                    this.tryRemoveFirst(this._touchDistances);
                }
            }
        }

        private void tryRemoveFirst(LinkedList<float> list)
        {
            if (list.Count == 8)
            {
                list.RemoveFirst();
            }
        }

        /// <summary>
        /// Returns the plain mean. It is only called right after AddLast, so Count is at least 1.
        /// </summary>
        private float getMiddle(LinkedList<float> list)
        {
            float sum = 0f;
            foreach (float value in list)
            {
                sum += value;
            }
            return (sum / ((float) list.Count));
        }

        private bool checkForThreshold(float threshold, LinkedList<float> list)
        {
            return (Math.Abs(list.First.Value - list.Last.Value) < threshold);
        }

        public void computePath()
        {
            this._trajectoryPath.Clear();
            this._isRebound = false;
            // Only a touch farther than 70 units from the char produces a path; otherwise the path
            // stays empty and isRebound stays false.
            if (Math.Abs(this.getLimitedDistance(this.distance)) >= LocConstants.ZERO_EPSILON)
            {
                // Time advances in coarse steps of 1 up to 200. A hit at a coarse step backs up
                // one step and retries with a finer step, and a hit at a fine step ends the
                // search.
                float step = 1f;
                bool otherExists = this.otherExist();
                float time = 0f;
                while (time < 200f)
                {
                    // Points are sampled from the smoothed impulse, so the path follows the
                    // averaged aim rather than the raw touch.
                    Vector2 trajectoryPoint = Geom.getTrajectoryPoint(GameLocation.instance.world, this.charPosition, this.smoothedImpulse, time);
                    if (otherExists && (Vector2.Distance(trajectoryPoint, this.otherPosition) < 90f))
                    {
                        if (Math.Abs(step - 1f) < LocConstants.ZERO_EPSILON)
                        {
                            // Example: the other char first comes within 90 at time 37. Time drops
                            // to 36, and the increment at the end of the loop makes the next
                            // sample 36.02.
                            time -= step;
                            step = 0.02f;
                        }
                        else
                        {
                            this.computeReboundPath(trajectoryPoint);
                            this._isRebound = true;
                        }
                    }
                    if (this.testPointToCollision(trajectoryPoint))
                    {
                        if (Math.Abs(step - 1f) < LocConstants.ZERO_EPSILON)
                        {
                            // The same refinement uses a step of 0.1: a hit at time 30 resumes
                            // sampling at 29.1.
                            time -= step;
                            step = 0.1f;
                        }
                        else
                        {
                            // The recorded end point lies half a time unit past the first
                            // colliding fine sample.
                            Vector2 collisionPoint = Geom.getTrajectoryPoint(GameLocation.instance.world, this.charPosition, this.smoothedImpulse, time + 0.5f);
                            this._trajectoryPath.Add(collisionPoint);
                            break;
                        }
                    }
                    // Coarse steps keep the time whole, so every tenth coarse sample (0, 10, 20
                    // and so on) is kept.
                    if ((Math.Abs(time % 10f) < LocConstants.ZERO_EPSILON) && !this._isRebound)
                    {
                        this._trajectoryPath.Add(trajectoryPoint);
                    }
                    // A rebound ends this path at the contact sample; the deflected continuation
                    // is held in _reboundTrajectoryPath.
                    if (this._isRebound)
                    {
                        this._trajectoryPath.Add(trajectoryPoint);
                        break;
                    }
                    time += step;
                }
            }
        }

        private bool otherExist()
        {
            return (!ReferenceEquals(this.otherCharacter, null) && !(this.otherCharacter.state is CharThornedState) && !(this.otherCharacter.state is CharGoalState));
        }

        private void computeReboundPath(Vector2 point)
        {
            this._reboundTrajectoryPath.Clear();
            // Takes π minus the angle from the other char to the contact point and adds π/2. The
            // rebound end is then placed 150 units from the point in that direction.
            double angle = (Math.PI - Geom.getAngle(this.otherPosition, point)) + 1.5707963267948966;
            Vector2 reboundEnd = new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle));
            reboundEnd = (reboundEnd * 150f) + point;
            // i runs from 0 to 3, which gives four evenly spaced points: the contact point, one
            // third of the way, two thirds of the way, and the end.
            for (int i = 0; i <= 3; i++)
            {
                this._reboundTrajectoryPath.Add(point + (((float) i) * ((reboundEnd - point) / 3f)));
            }
        }

        private bool testPointToCollision(Vector2 point)
        {
            PhysicsFixture fixture = GameLocation.instance.world.testPoint(point);
            return !this.testToIgnore(fixture);
        }

        private bool testToIgnore(PhysicsFixture fixture)
        {
            // A point with no fixture is treated as open space and never stops the path.
            if (fixture.boxFixture == null)
            {
                return true;
            }
            FixtureData userData = (FixtureData) fixture.boxFixture.UserData;
            // Sampling passes through fixtures with these tags; any other tag counts as a
            // collision.
            return (userData.tag == PhysicsTag.ROPE)
                || (userData.tag == PhysicsTag.CHAR_RED)
                || (userData.tag == PhysicsTag.CHAR_PURPLE)
                || (userData.tag == PhysicsTag.TOUCH_AREA)
                || (userData.tag == PhysicsTag.THORN)
                || (userData.tag == PhysicsTag.FAKE_CHAR)
                || (userData.tag == PhysicsTag.FLASH)
                || (userData.tag == PhysicsTag.CAMERA_VIEW);
        }

        private Vector2 charPosition =>
            this.character.position.toVector();

        private Vector2 otherPosition =>
            this.otherCharacter.position.toVector();

        private float absoluteRotation =>
            ((float) (Math.PI - Geom.getAngle(this.charPosition, this.touchPosition)));

        /// <summary>
        /// Applies a dead zone up to 70 and a cap at 120, then divides by 1.5. Examples: 50 or
        /// exactly 70 gives 0, 100 gives about 66.7, and 150 gives 80.
        /// </summary>
        private float getLimitedDistance(float value)
        {
            float thresholded = (value > 70f) ? value : 0f;
            float capped = (thresholded < 120f) ? thresholded : 120f;
            return (capped / 1.5f);
        }

        private Vector2 getImpulseNormal(float rotation)
        {
            // Adding 3π/2 makes the direction (sin r, −cos r) for rotation r.
            return new Vector2((float) Math.Cos(rotation + 4.7123889803846897), (float) Math.Sin(rotation + 4.7123889803846897));
        }

        public float rotation =>
            this._rotationComputer.rotation;

        public float distance =>
            Vector2.Distance(this.charPosition, this.touchPosition);

        public Vector2 touchPosition =>
            this._input.touchPosition;

        public Vector2 smoothedImpulse
        {
            get
            {
                // Uses the smoothed distance and rotation. impulse below uses the raw distance and
                // the current unwrapped rotation instead.
                return (LocController.appData.config.jumpPower * this.getLimitedDistance(this._smoothedTouchDistance) * this.getImpulseNormal(this._smoothedTouchRotation));
            }
        }

        public Vector2 impulse
        {
            get
            {
                return (LocController.appData.config.jumpPower * this.getLimitedDistance(this.distance) * this.getImpulseNormal(this._rotationComputer.rotation));
            }
        }

        public bool isRebound =>
            this._isRebound;

        public float smoothedTouchDistance =>
            this._smoothedTouchDistance;

        public float smoothedTouchRotation =>
            this._smoothedTouchRotation;

        public List<Vector2> trajectoryPath =>
            this._trajectoryPath;

        public List<Vector2> reboundTrajectoryPath =>
            this._reboundTrajectoryPath;
    }
}
