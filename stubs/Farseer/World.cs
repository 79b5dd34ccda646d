// Stands in for Farseer Physics' World and ContactManager (FarseerPhysics.Dynamics): stepping, contact events, ray casts and point tests.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics {
	public delegate bool BeginContactDelegate(Contact contact);
	public delegate void EndContactDelegate(Contact contact);

	public class ContactManager {
		public BeginContactDelegate BeginContact;
		public EndContactDelegate EndContact;
	}

	public class World {
		const int Iterations = 8;
		const float Slop = 0.005f;

		public Vector2 Gravity;
		public readonly List<Body> BodyList = new List<Body>();
		public readonly List<Joint> JointList = new List<Joint>();
		public readonly List<Contact> ContactList = new List<Contact>();
		public readonly ContactManager ContactManager = new ContactManager();
		Dictionary<(Fixture, Fixture), Contact> _contacts = new Dictionary<(Fixture, Fixture), Contact>();

		public World(Vector2 gravity) { Gravity = gravity; }

		internal void addBody(Body body) { BodyList.Add(body); }

		// Joints go with the body; its contacts end on the next step.
		public void RemoveBody(Body body) {
			if (!BodyList.Remove(body)) return;
			while (body.JointList != null) RemoveJoint(body.JointList.Joint);
			body.world = null;
		}

		public void AddJoint(Joint joint) {
			if (JointList.Contains(joint)) return;
			JointList.Add(joint);
			joint.edgeA = link(joint.BodyA, joint, joint.BodyB);
			if (joint.BodyB != null) joint.edgeB = link(joint.BodyB, joint, joint.BodyA);
		}

		public void RemoveJoint(Joint joint) {
			if (!JointList.Remove(joint)) return;
			unlink(joint.BodyA, joint.edgeA);
			if (joint.BodyB != null) unlink(joint.BodyB, joint.edgeB);
		}

		static JointEdge link(Body body, Joint joint, Body other) {
			var e = new JointEdge { Joint = joint, Other = other, Next = body.JointList };
			if (body.JointList != null) body.JointList.Prev = e;
			return body.JointList = e;
		}

		static void unlink(Body body, JointEdge e) {
			if (e.Prev != null) e.Prev.Next = e.Next; else body.JointList = e.Next;
			if (e.Next != null) e.Next.Prev = e.Prev;
		}

		public Fixture TestPoint(Vector2 point) => TestPointAll(point).FirstOrDefault();

		public List<Fixture> TestPointAll(Vector2 point) =>
			BodyList.SelectMany(b => b.FixtureList).Where(f => f.TestPoint(point)).ToList();

		// Reports, nearest first, where the segment enters each fixture that does not hold p1. The callback returns
		// -1 to ignore the hit, 0 to stop, or a fraction that clips the ray (1 goes on).
		public void RayCast(Func<Fixture, Vector2, Vector2, float, float> callback, Vector2 point1, Vector2 point2) {
			var hits = new List<(float fraction, Fixture fixture, Vector2 normal)>();
			foreach (var f in BodyList.SelectMany(b => b.FixtureList).ToList())
				if (!f.TestPoint(point1) && f.rayEntry(point1, point2, out float t, out Vector2 n)) hits.Add((t, f, n));
			float max = 1;
			// Hits are taken in order of distance here, so a callback that clips to its own
			// fraction stops at the nearest; Farseer reports them in no set order.
			foreach (var h in hits.OrderBy(h => h.fraction)) {
				if (h.fraction > max) break;
				float r = callback(h.fixture, point1 + (point2 - point1) * h.fraction, h.normal, h.fraction);
				if (r == 0) return;
				if (r > 0) max = Math.Min(max, r);
			}
		}

		public void Step(float dt) {
			// A zero or negative step returns here before anything runs, so no contact begins or
			// ends; Farseer still updates contacts and raises their events on a zero step and
			// skips only the solving.
			if (dt <= 0) return;
			updateContacts();
			var bodies = BodyList.ToArray();
			var joints = JointList.ToArray();
			foreach (var b in bodies) {
				if (!b.isDynamic) continue;
				b.LinearVelocity = (b.LinearVelocity + dt * Gravity) / (1 + dt * b.LinearDamping);
				b.AngularVelocity /= 1 + dt * b.AngularDamping;
			}
			foreach (var j in joints) { j.impulse = Vector2.Zero; j.solveVelocity(dt); }

			// the callbacks may have joined, removed or made sensors of the bodies
			var solid = ContactList.Where(c => c.solid && c.FixtureA.alive && c.FixtureB.alive && shouldCollide(c.FixtureA, c.FixtureB)).ToList();
			foreach (var c in solid) {
				Body a = c.FixtureA.Body, b = c.FixtureB.Body;
				float e = Math.Max(c.FixtureA.Restitution, c.FixtureB.Restitution);
				for (int k = 0; k < c.pointCount; k++) {
					c.normalImpulse[k] = c.tangentImpulse[k] = 0;
					float vn = Vector2.Dot(relativeVelocity(a, b, c.points[k] - a.WorldCenter, c.points[k] - b.WorldCenter), c.normal);
					c.bounce[k] = c.gaps[k] > 0 ? -c.gaps[k] / dt : vn < -1 ? -e * vn : 0;
				}
			}
			for (int i = 0; i < Iterations; i++) foreach (var c in solid) solveVelocity(c);

			foreach (var b in bodies) if (b.isDynamic) b.move(b.LinearVelocity * dt, b.AngularVelocity * dt, dt, false);

			for (int i = 0; i < Iterations; i++) {
				foreach (var j in joints) if (JointList.Contains(j)) j.solvePosition(dt);
				foreach (var c in solid) solvePosition(c, dt);
			}
			foreach (var j in joints) {
				float force = j.impulse.Length() / dt;
				if (force > j.Breakpoint && JointList.Contains(j)) { RemoveJoint(j); j.raiseBroke(force); }
			}

			var resting = new HashSet<Body>(solid.SelectMany(c => new[] { c.FixtureA.Body, c.FixtureB.Body }));
			foreach (var b in bodies) {
				// Slow bodies in a contact stop at once here; Farseer zeroes velocities only after
				// a whole island has stayed below its sleep tolerances for a set time, and then
				// puts that island to sleep.
				if (resting.Contains(b) && b.LinearVelocity.Length() < 0.02f && Math.Abs(b.AngularVelocity) < 0.05f) {
					b.LinearVelocity = Vector2.Zero; b.AngularVelocity = 0;
				}
			}
		}

		// Normal and friction impulses at the contact point, accumulated over the iterations.
		static void solveVelocity(Contact c) {
			Body a = c.FixtureA.Body, b = c.FixtureB.Body;
			Vector2 n = c.normal, t = new Vector2(-n.Y, n.X);
			for (int k = 0; k < c.pointCount; k++) {
				Vector2 ra = c.points[k] - a.WorldCenter, rb = c.points[k] - b.WorldCenter;
				float jn = -(Vector2.Dot(relativeVelocity(a, b, ra, rb), n) - c.bounce[k]) / massAlong(a, b, ra, rb, n);
				float old = c.normalImpulse[k];
				c.normalImpulse[k] = Math.Max(old + jn, 0);
				apply(a, b, ra, rb, n * (c.normalImpulse[k] - old));
				float maxF = MathF.Sqrt(c.FixtureA.Friction * c.FixtureB.Friction) * c.normalImpulse[k];
				float jt = -Vector2.Dot(relativeVelocity(a, b, ra, rb), t) / massAlong(a, b, ra, rb, t);
				old = c.tangentImpulse[k];
				c.tangentImpulse[k] = MathHelper.Clamp(old + jt, -maxF, maxF);
				apply(a, b, ra, rb, t * (c.tangentImpulse[k] - old));
			}
		}

		static float cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;

		static Vector2 relativeVelocity(Body a, Body b, Vector2 ra, Vector2 rb) =>
			b.LinearVelocity + b.AngularVelocity * new Vector2(-rb.Y, rb.X) - a.LinearVelocity - a.AngularVelocity * new Vector2(-ra.Y, ra.X);

		static float massAlong(Body a, Body b, Vector2 ra, Vector2 rb, Vector2 d) {
			float rna = cross(ra, d), rnb = cross(rb, d);
			return a.invMass + b.invMass + a.invI * rna * rna + b.invI * rnb * rnb;
		}

		static void apply(Body a, Body b, Vector2 ra, Vector2 rb, Vector2 p) {
			a.LinearVelocity -= p * a.invMass;
			a.AngularVelocity -= a.invI * cross(ra, p);
			b.LinearVelocity += p * b.invMass;
			b.AngularVelocity += b.invI * cross(rb, p);
		}

		static void solvePosition(Contact c, float dt) {
			c.update();
			float depth = -c.separation - Slop;
			Body a = c.FixtureA.Body, b = c.FixtureB.Body;
			float w = a.invMass + b.invMass;
			if (depth <= 0 || w <= 0) return;
			// Overlap beyond the slop is removed in full, by translation alone; Farseer corrects a
			// capped share of it on each iteration and turns the bodies as well.
			a.move(-c.normal * (depth * a.invMass / w), 0, dt, false);
			b.move(c.normal * (depth * b.invMass / w), 0, dt, false);
		}

		static bool shouldCollide(Fixture a, Fixture b) {
			if ((a.CollisionCategories & b.CollidesWith) == 0 || (b.CollisionCategories & a.CollidesWith) == 0) return false;
			for (var e = a.Body.JointList; e != null; e = e.Next)
				if (e.Other == b.Body && !e.Joint.CollideConnected) return false;
			return true;
		}

		// Finds the touching pairs, then ends the contacts that stopped touching and begins the new ones.
		void updateContacts() {
			var fixtures = BodyList.SelectMany(b => b.FixtureList).ToList();
			foreach (var f in fixtures) f.sync();
			var now = new Dictionary<(Fixture, Fixture), Contact>();
			for (int i = 0; i < fixtures.Count; i++) {
				for (int k = i + 1; k < fixtures.Count; k++) {
					Fixture fa = fixtures[i], fb = fixtures[k];
					if (fa.Body == fb.Body || (!fa.Body.isDynamic && !fb.Body.isDynamic) || !shouldCollide(fa, fb)) continue;
					if (fa.min.X > fb.max.X + Contact.Skin || fb.min.X > fa.max.X + Contact.Skin || fa.min.Y > fb.max.Y + Contact.Skin || fb.min.Y > fa.max.Y + Contact.Skin) continue;
					if (fa.circle != null && fb.circle == null) (fa, fb) = (fb, fa);
					if (!_contacts.TryGetValue((fa, fb), out Contact c)) c = new Contact(fa, fb);
					if (c.update()) now[(fa, fb)] = c;
				}
			}
			var ended = _contacts.Where(p => !now.ContainsKey(p.Key)).Select(p => p.Value).ToList();
			var begun = now.Where(p => !_contacts.ContainsKey(p.Key)).Select(p => p.Value).ToList();
			_contacts = now;
			ContactList.Clear();
			ContactList.AddRange(now.Values);
			foreach (var c in ended) {
				c.IsTouching = false;
				c.FixtureA.Body.raiseSeparation(c.FixtureA, c.FixtureB);
				c.FixtureB.Body.raiseSeparation(c.FixtureB, c.FixtureA);
				ContactManager.EndContact?.Invoke(c);
			}
			foreach (var c in begun) {
				c.IsTouching = true;
				c.FixtureA.Body.raiseCollision(c.FixtureA, c.FixtureB, c);
				c.FixtureB.Body.raiseCollision(c.FixtureB, c.FixtureA, c);
				// The handler's answer is dropped here; in Farseer a false answer marks the
				// contact as not touching, so it is not solved.
				ContactManager.BeginContact?.Invoke(c);
			}
		}
	}
}
