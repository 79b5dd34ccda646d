using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Dynamics;
using Lightomania.Physics.Collision;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Core;

namespace Lightomania.Physics
{
    /// <summary>
    /// The location's box world, stepped once per engine update by timeStep. Callers work in
    /// display units; worldScale display units make one box unit.
    /// </summary>
    public class PhysicsWorld : Component
    {
        private readonly PhysicsContactManager _contactManager;

        public PhysicsWorld()
        {
            worldScale = 30;
            timeStep = 1 / 60f;
            boxWorld = new World(Vector2.Zero);
            _contactManager = new PhysicsContactManager(boxWorld.ContactManager);
            groundBody = new PhysicsBody(this);
        }

        public World boxWorld { get; private set; }
        public PhysicsBody groundBody { get; private set; }
        public float timeStep { get; set; }
        public float worldScale { get; set; }

        /// <summary>
        /// In box units.
        /// </summary>
        public Vector2 gravity { get { return boxWorld.Gravity; } set { boxWorld.Gravity = value; } }

        protected override void onInitialize()
        {
            isUpdatable = true;
        }

        protected override void onUpdate()
        {
            boxWorld.Step(timeStep);
        }

        public void doForceStep()
        {
            boxWorld.Step(timeStep);
        }

        public PhysicsContactListener getContactListener(object tagA, object tagB)
        {
            return _contactManager.getListener(tagA, tagB);
        }

        public Vector2 toBoxVector(Vector2 vector) { return vector / worldScale; }
        public Vector2 fromBoxVector(Vector2 vector) { return vector * worldScale; }
        public float toBoxUnit(float value) { return value / worldScale; }
        public float fromBoxUnit(float value) { return value * worldScale; }

        /// <summary>
        /// Every body with a fixture holding the point, in the order the bodies were made.
        /// </summary>
        public List<PhysicsBody> getBodiesUnderPoint(Vector2 point)
        {
            return boxWorld.TestPointAll(toBoxVector(point)).Select(f => f.Body.UserData as PhysicsBody).Where(b => b != null).Distinct().ToList();
        }

        /// <summary>
        /// Never null: a solid fixture at the point is preferred to a sensor, and boxFixture is
        /// null when nothing is there.
        /// </summary>
        public PhysicsFixture testPoint(Vector2 point)
        {
            List<Fixture> hits = boxWorld.TestPointAll(toBoxVector(point));
            return new PhysicsFixture(hits.FirstOrDefault(f => !f.IsSensor) ?? hits.FirstOrDefault());
        }

        public void rayCast(RayCastDelegate callback, Vector2 from, Vector2 to)
        {
            boxWorld.RayCast((fixture, point, normal, fraction) => callback(new PhysicsFixture(fixture), fromBoxVector(point), normal, fraction), toBoxVector(from), toBoxVector(to));
        }
    }
}
