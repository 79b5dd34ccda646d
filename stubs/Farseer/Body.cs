// Stands in for Farseer Physics' Body and Fixture (FarseerPhysics.Dynamics): rigid bodies carrying circle and polygon fixtures.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics {
	public enum BodyType { Static, Dynamic }

	[Flags]
	public enum Category { None = 0, Cat1 = 1, Cat2 = 2, Cat3 = 4, All = int.MaxValue }

	public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);
	public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

	public class Body {
		public readonly List<Fixture> FixtureList = new List<Fixture>();
		public JointEdge JointList;
		public object UserData;
		public Vector2 Position;
		public float Rotation;
		/// <summary>
		/// A plain field, so a static body keeps any velocity written to it, where Farseer ignores
		/// the write for a static body.
		/// </summary>
		public Vector2 LinearVelocity;
		public float AngularVelocity;
		public float LinearDamping, AngularDamping;
		public bool IsBullet, Awake = true;
		public event OnCollisionEventHandler OnCollision;
		public event OnSeparationEventHandler OnSeparation;

		internal World world;
		internal Vector2 localCenter;
		internal float invMass, invI;
		BodyType _type = BodyType.Static;

		internal Body(World world) { this.world = world; }

		public float Mass { get; private set; }

		public BodyType BodyType {
			get { return _type; }
			set {
				if (_type == value) return;
				_type = value;
				if (value == BodyType.Static) ResetDynamics();
				ResetMassData();
			}
		}

		internal bool isDynamic => _type == BodyType.Dynamic;

		public Vector2 WorldCenter => GetWorldPoint(localCenter);

		public bool IsSensor { set { foreach (var f in FixtureList) f.IsSensor = value; } }
		public Category CollisionCategories { set { foreach (var f in FixtureList) f.CollisionCategories = value; } }
		public Category CollidesWith { set { foreach (var f in FixtureList) f.CollidesWith = value; } }

		public Vector2 GetWorldPoint(Vector2 local) => Position + rotate(local, Rotation);
		public Vector2 GetLocalPoint(Vector2 world) => rotate(world - Position, -Rotation);

		internal static Vector2 rotate(Vector2 v, float a) {
			float c = MathF.Cos(a), s = MathF.Sin(a);
			return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
		}

		public void ResetDynamics() {
			LinearVelocity = Vector2.Zero;
			AngularVelocity = 0;
		}

		public void ResetMassData() {
			float m = 0, I = 0;
			Vector2 c = Vector2.Zero;
			foreach (var f in FixtureList) {
				f.Shape.massData(out float fm, out Vector2 fc, out float fi);
				m += fm; c += fm * fc; I += fi;
			}
			localCenter = m > 0 ? c / m : Vector2.Zero;
			I -= m * localCenter.LengthSquared();
			if (m <= 0) m = 1;
			// A static body reports its fixtures' total mass here, or 1 with none, and keeps a
			// computed centre; Farseer gives a static body zero mass and a zero local centre.
			Mass = m;
			invMass = isDynamic ? 1 / m : 0;
			invI = isDynamic && I > 0 ? 1 / I : 0;
		}

		/// <summary>
		/// Awake is not touched, where Farseer wakes a sleeping dynamic body that gets an impulse;
		/// a static body stays still either way, as its invMass is 0.
		/// </summary>
		public void ApplyLinearImpulse(Vector2 impulse) { LinearVelocity += impulse * invMass; }

		public void DestroyFixture(Fixture fixture) {
			if (FixtureList.Remove(fixture)) ResetMassData();
		}

		// Moves by dp and turns by da about the centre of mass; velocity-carrying moves also change the velocity.
		internal void move(Vector2 dp, float da, float dt, bool carryVelocity) {
			if (!isDynamic) return;
			Vector2 c = WorldCenter + dp;
			Rotation += da;
			Position = c - rotate(localCenter, Rotation);
			if (carryVelocity) { LinearVelocity += dp / dt; AngularVelocity += da / dt; }
		}

		internal void raiseCollision(Fixture own, Fixture other, Contact c) { OnCollision?.Invoke(own, other, c); }
		internal void raiseSeparation(Fixture own, Fixture other) { OnSeparation?.Invoke(own, other); }
	}

	public class Fixture {
		public Body Body { get; private set; }
		public Shape Shape { get; private set; }
		/// <summary>
		/// Friction starts at 0 here; Farseer starts a fixture at 0.2.
		/// </summary>
		public float Friction, Restitution;
		public bool IsSensor;
		public Category CollisionCategories = Category.Cat1, CollidesWith = Category.All;
		public object UserData;

		internal Vector2[] verts, hull; // world polygon and its convex hull
		internal Vector2 center;        // world circle centre
		internal Vector2 min, max;

		internal Fixture(Body body, Shape shape, object userData) {
			Body = body; Shape = shape; UserData = userData;
			body.FixtureList.Add(this);
			body.ResetMassData();
		}

		internal bool alive => Body.world != null && Body.FixtureList.Contains(this);
		internal CircleShape circle => Shape as CircleShape;

		internal void sync() {
			if (Shape is CircleShape c) {
				center = Body.GetWorldPoint(c.Position);
				min = center - new Vector2(c.Radius); max = center + new Vector2(c.Radius);
				return;
			}
			var p = (PolygonShape)Shape;
			verts = p.Vertices.ConvertAll(Body.GetWorldPoint).ToArray();
			hull = Array.ConvertAll(p.hull, Body.GetWorldPoint);
			min = new Vector2(float.MaxValue); max = new Vector2(float.MinValue);
			foreach (var v in verts) { min = Vector2.Min(min, v); max = Vector2.Max(max, v); }
		}

		public bool TestPoint(Vector2 point) {
			sync();
			if (Shape is CircleShape c) return Vector2.DistanceSquared(point, center) <= c.Radius * c.Radius;
			bool inside = false;
			for (int i = 0, j = verts.Length - 1; i < verts.Length; j = i++) {
				Vector2 a = verts[i], b = verts[j];
				if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X) inside = !inside;
			}
			return inside;
		}

		// Where the segment p1-p2 enters this fixture: fraction and outward normal.
		internal bool rayEntry(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal) {
			sync();
			Vector2 d = p2 - p1;
			fraction = float.MaxValue; normal = Vector2.Zero;
			if (Shape is CircleShape c) {
				Vector2 m = p1 - center;
				float a = d.LengthSquared(), b = Vector2.Dot(m, d), cc = m.LengthSquared() - c.Radius * c.Radius, disc = b * b - a * cc;
				if (a <= 0 || disc < 0) return false;
				float t = (-b - MathF.Sqrt(disc)) / a;
				if (t < 0 || t > 1) return false;
				fraction = t;
				normal = Vector2.Normalize(m + t * d);
				return true;
			}
			for (int i = 0; i < verts.Length; i++) {
				Vector2 a = verts[i], e = verts[(i + 1) % verts.Length] - a, n = new Vector2(e.Y, -e.X);
				float den = PolygonShape.cross(d, e);
				if (Vector2.Dot(d, n) >= 0 || den == 0) continue;
				float t = PolygonShape.cross(a - p1, e) / den, s = PolygonShape.cross(a - p1, d) / den;
				if (t >= 0 && t <= 1 && s >= 0 && s <= 1 && t < fraction) { fraction = t; normal = Vector2.Normalize(n); }
			}
			return fraction <= 1;
		}
	}
}
