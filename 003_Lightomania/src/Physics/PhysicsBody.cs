/*
 * Wraps a Farseer body so the rest of the game works in display units. Positions, velocities and
 * sizes are divided by the world's scale on the way in and multiplied by it on the way out, while
 * angles pass through unchanged. Every add method ends in setup, so each fixture it makes carries
 * FixtureData that tags and entity lookups cast to. On each update a dynamic body's simulated pose
 * flows out into position and rotation, and any other body is moved to match them. Box-level
 * collisions reach onCollision only while collideDetection is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Lightomania.Physics.Collision;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Motion.Properties;

namespace Lightomania.Physics
{
    /// <summary>
    /// A box body in display units. It simulates from construction on; as a component it copies a
    /// dynamic body's pose into position/rotation and pushes a static body to them every update,
    /// and leaves the world when disposed.
    /// </summary>
    public class PhysicsBody : Component
    {
        /// <summary>
        /// The setter writes the angle and pushes it to the box body at once, so an animated
        /// rotation takes effect before the next update. The getter narrows the angle to float.
        /// </summary>
        public static readonly FloatProperty<PhysicsBody> ROTATION = new FloatProperty<PhysicsBody>(
            it => (float)it.rotation.angle, (it, value) => { it.rotation.angle = value; it.applyRotation(); });

        private Action<PhysicsContact> _onCollision;
        private bool _collideDetection;

        /// <summary>
        /// Without a given body, a new one is made in the world's box world with the library's
        /// default body type. The box body's UserData points back to this wrapper, and
        /// getBodiesUnderPoint and getPhysicsEntity read that link.
        /// </summary>
        public PhysicsBody(PhysicsWorld world, Body boxBody = null)
        {
            this.world = world;
            this.boxBody = boxBody ?? BodyFactory.CreateBody(world.boxWorld);
            this.boxBody.UserData = this;
            position = new Position(0, 0);
            rotation = new Rotation();
            isConnectable = true;
        }

        public Body boxBody { get; private set; }
        public PhysicsWorld world { get; private set; }
        public string name { get; set; }
        public Position position { get; set; }
        public Rotation rotation { get; set; }
        public bool isConnectable { get; set; }

        public event Action<PhysicsContact> onCollision { add { _onCollision += value; } remove { _onCollision -= value; } }

        public BodyType type { get { return boxBody.BodyType; } set { boxBody.BodyType = value; } }
        public Vector2 linearVelocity { get { return world.fromBoxVector(boxBody.LinearVelocity); } set { boxBody.LinearVelocity = world.toBoxVector(value); } }
        public float angularVelocity { get { return boxBody.AngularVelocity; } }
        public Vector2 worldCenter { get { return world.fromBoxVector(boxBody.WorldCenter); } }
        public float boxRotation { get { return boxBody.Rotation; } }
        public float mass { get { return boxBody.Mass; } }
        public bool isSensor { set { boxBody.IsSensor = value; } }
        public bool isBullet { set { boxBody.IsBullet = value; } }
        public float linearDamping { set { boxBody.LinearDamping = value; } }
        public float angularDamping { set { boxBody.AngularDamping = value; } }
        public bool awake { set { boxBody.Awake = value; } }

        /// <summary>
        /// While true, every new contact of this body is raised through onCollision.
        /// </summary>
        public bool collideDetection
        {
            set
            {
                // Skipping an unchanged value keeps the handler attached at most once. Setting
                // true twice then does not raise each contact twice, and a single false fully
                // detaches it.
                if (value == _collideDetection) return;
                _collideDetection = value;
                if (value) boxBody.OnCollision += onBoxCollision;
                else boxBody.OnCollision -= onBoxCollision;
            }
        }

        private bool onBoxCollision(Fixture own, Fixture other, Contact contact)
        {
            // A new PhysicsContact wraps the box contact for each event.
            EventUtil.dispatch(_onCollision, new PhysicsContact(contact));
            // Returning true lets the contact go ahead, so listeners can observe collisions but
            // not cancel them.
            return true;
        }

        /// <summary>
        /// With scale 30, a position of (60, 90) becomes (2, 3) in box units. Only the pose
        /// changes; velocities are left as they are.
        /// </summary>
        public void applyPosition()
        {
            boxBody.Position = world.toBoxVector(position.vector);
        }

        public void applyRotation()
        {
            boxBody.Rotation = (float)rotation.angle;
        }

        /// <summary>
        /// Both methods convert the point in and out of box units, so the body-local point is also
        /// in display units.
        /// </summary>
        public Vector2 toLocalPoint(Vector2 point) { return world.fromBoxVector(boxBody.GetLocalPoint(world.toBoxVector(point))); }
        public Vector2 toWorldPoint(Vector2 point) { return world.fromBoxVector(boxBody.GetWorldPoint(world.toBoxVector(point))); }

        public bool containsPoint(Vector2 point)
        {
            Vector2 boxPoint = world.toBoxVector(point);
            // Gives false for a body with no fixtures.
            return boxBody.FixtureList.Any(fixture => fixture.TestPoint(boxPoint));
        }

        /// <summary>
        /// The contacts this body takes part in; with onlyTouching false every contact is listed.
        /// </summary>
        public List<PhysicsContact> getContactList(bool onlyTouching)
        {
            // Walks the whole world's contact list and keeps those where either fixture belongs to
            // this body, so the cost grows with all contacts in the world.
            return world.boxWorld.ContactList
                .Where(c => (c.FixtureA.Body == boxBody || c.FixtureB.Body == boxBody) && (!onlyTouching || c.IsTouching))
                .Select(c => new PhysicsContact(c)).ToList();
        }

        /// <summary>
        /// Gives every fixture the tag; a null surfaceType keeps each fixture's own.
        /// </summary>
        public void setFixtureData(string tag, string surfaceType = null)
        {
            foreach (Fixture fixture in boxBody.FixtureList)
            {
                // A fixture without FixtureData starts from a blank one. The tag is always
                // replaced, and userData is carried over.
                FixtureData old = fixture.UserData is FixtureData data ? data : new FixtureData();
                fixture.UserData = new FixtureData { tag = tag, surfaceType = surfaceType ?? old.surfaceType, userData = old.userData };
            }
        }

        public PhysicsFixture addCircle(Vector2 center, float radius, Material material, FixtureData? data = null, string type = null)
        {
            // Radius and center are converted to box units; density comes from the material, and
            // friction and restitution are set in setup.
            return setup(FixtureFactory.AttachCircle(world.toBoxUnit(radius), material.density, boxBody, world.toBoxVector(center)), material, data, type);
        }

        public PhysicsFixture addPolygon(List<Vector2> points, Material material, FixtureData? data = null, string type = null)
        {
            // Each point is converted to box units, in the order given. addArc calls this with two
            // points per piece.
            return setup(FixtureFactory.AttachPolygon(new Vertices(points.Select(world.toBoxVector)), material.density, boxBody), material, data, type);
        }

        /// <summary>
        /// A capsule: a straight piece of the given length with round ends of the given radius
        /// (edges pieces per end), turned by rotation about its centre.
        /// </summary>
        public PhysicsFixture addSegment(Vector2 center, float rotation, float radius, float length, int edges, Material material, FixtureData? data = null, string type = null)
        {
            var points = new List<Vector2>();
            for (int end = 0; end < 2; end++)
            {
                for (int i = 0; i <= edges; i++)
                {
                    // The first end's cap runs from -π/2 to π/2 around +length/2, and the second's
                    // from π/2 to 3π/2 around -length/2, giving 2 × (edges + 1) points. With edges
                    // 2, the first cap gets angles -π/2, 0 and π/2.
                    double a = Math.PI * (end - 0.5 + (double)i / edges);
                    Vector2 p = new Vector2((float)Math.Cos(a) * radius + (end == 0 ? length / 2 : -length / 2), (float)Math.Sin(a) * radius);
                    // The shape is built around the origin, turned, and then moved to center.
                    points.Add(center + rotate(p, rotation));
                }
            }
            return addPolygon(points, material, data, type);
        }

        /// <summary>
        /// An arc of the given angle and radius around center, made of edges two-point pieces,
        /// starting at rotation.
        /// </summary>
        public List<PhysicsFixture> addArc(float arcAngle, int edges, float radius, Vector2 center, float rotation, Material material, FixtureData? data = null, string type = null)
        {
            var fixtures = new List<PhysicsFixture>();
            for (int i = 0; i < edges; i++)
            {
                // Piece i spans rotation + arcAngle·i/edges to rotation + arcAngle·(i+1)/edges, so
                // neighbouring pieces share end points. For example, arcAngle π with edges 4
                // places a point every π/4.
                Vector2 from = center + rotate(new Vector2(radius, 0), rotation + arcAngle * i / edges);
                Vector2 to = center + rotate(new Vector2(radius, 0), rotation + arcAngle * (i + 1) / edges);
                fixtures.Add(addPolygon(new List<Vector2> { from, to }, material, data, type));
            }
            return fixtures;
        }

        private static Vector2 rotate(Vector2 v, float angle)
        {
            return Vector2.Transform(v, Matrix.CreateRotationZ(angle));
        }

        /// <summary>
        /// Every fixture carries a FixtureData. Type "sensor" makes a sensor, "fake" a fixture that
        /// characters pass through; anything else is solid.
        /// </summary>
        private PhysicsFixture setup(Fixture fixture, Material material, FixtureData? data, string type)
        {
            // A caller's FixtureData is stored as given; otherwise an empty one is stored, so the
            // casts in getTag and getPhysicsEntity find one.
            fixture.UserData = data ?? new FixtureData();
            fixture.Friction = material.friction;
            fixture.Restitution = material.restitution;
            if (type == "sensor")
            {
                fixture.IsSensor = true;
            }
            else if (type == "fake")
            {
                // LocConstants.FAKE_FIXTURE_COLLISION_CATEGORY and _COLLIDE_WITH_CATEGORY
                fixture.CollisionCategories = Category.Cat3;
                fixture.CollidesWith = Category.All;
            }
            return new PhysicsFixture(fixture);
        }

        protected override void onInitialize()
        {
            // Syncing starts only after initialization, but the box body already simulates before
            // then.
            isUpdatable = true;
        }

        protected override void onUpdate()
        {
            // A dynamic body is driven by the simulation, so the wrapper reads its pose. Static
            // and kinematic bodies follow position and rotation set from outside, so a game-side
            // change reaches the box body on the next update.
            if (boxBody.BodyType == BodyType.Dynamic)
            {
                position.vector = world.fromBoxVector(boxBody.Position);
                rotation.angle = boxBody.Rotation;
            }
            else
            {
                applyPosition();
                applyRotation();
            }
        }

        protected override void onDispose()
        {
            // The box body leaves the box world, so later steps no longer move it.
            world.boxWorld.RemoveBody(boxBody);
        }
    }
}
