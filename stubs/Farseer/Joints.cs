// Stands in for Farseer Physics' joints (FarseerPhysics.Dynamics.Joints): position-level constraints that keep their anchors, with motors, limits and a breakpoint.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints {
	public class JointEdge {
		public Joint Joint;
		public Body Other;
		public JointEdge Prev, Next;
	}

	public abstract class Joint {
		public Body BodyA { get; protected set; }
		public Body BodyB { get; protected set; }
		public Vector2 LocalAnchorA, LocalAnchorB;
		public bool CollideConnected;
		public float Breakpoint = float.MaxValue;
		public event Action<Joint, float> Broke;

		internal JointEdge edgeA, edgeB;
		internal Vector2 impulse; // linear impulse of the last step

		protected Joint(Body a, Body b, Vector2 anchorA, Vector2 anchorB, bool useWorld) {
			BodyA = a; BodyB = b;
			LocalAnchorA = useWorld ? a.GetLocalPoint(anchorA) : anchorA;
			if (b != null) LocalAnchorB = useWorld ? b.GetLocalPoint(anchorB) : anchorB;
		}

		public Vector2 WorldAnchorA => BodyA.GetWorldPoint(LocalAnchorA);
		public virtual Vector2 WorldAnchorB {
			get { return BodyB.GetWorldPoint(LocalAnchorB); }
			set { LocalAnchorB = BodyB.GetLocalPoint(value); }
		}

		public Vector2 GetReactionForce(float invDt) => impulse * invDt;

		internal virtual void solveVelocity(float dt) { }
		internal abstract void solvePosition(float dt);
		internal void raiseBroke(float force) { Broke?.Invoke(this, force); }

		protected float angle => BodyB.Rotation - BodyA.Rotation;

		// Moves both bodies so that (pb - pa)·n shrinks by c, split by their inverse masses (and inertia, when turning).
		protected void pull(Vector2 pa, Vector2 pb, Vector2 n, float c, float dt, bool turning = true) {
			Body a = BodyA, b = BodyB;
			float ra = turning ? cross(pa - a.WorldCenter, n) : 0, rb = turning ? cross(pb - b.WorldCenter, n) : 0;
			float w = a.invMass + a.invI * ra * ra + b.invMass + b.invI * rb * rb;
			if (w <= 0) return;
			float l = c / w;
			// Unlike Farseer, whose position pass leaves velocities alone, this correction also
			// adds the move divided by dt to each body's velocity.
			a.move(n * (l * a.invMass), a.invI * ra * l, dt, true);
			b.move(-n * (l * b.invMass), -b.invI * rb * l, dt, true);
			impulse += n * (l / dt);
		}

		protected void pullPoint(float dt, bool turning = true) {
			Vector2 pa = WorldAnchorA, pb = WorldAnchorB, d = pb - pa;
			float len = d.Length();
			if (len > 1e-7f) pull(pa, pb, d / len, len, dt, turning);
		}

		// Turns both bodies so that angle B - angle A shrinks by c.
		protected void turn(float c, float dt) {
			float w = BodyA.invI + BodyB.invI;
			if (w <= 0) return;
			BodyA.move(Vector2.Zero, BodyA.invI * c / w, dt, true);
			BodyB.move(Vector2.Zero, -BodyB.invI * c / w, dt, true);
		}

		protected static float cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;
	}

	public class WeldJoint : Joint {
		public float ReferenceAngle;
		public WeldJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB) : base(bodyA, bodyB, localAnchorA, localAnchorB, false) {
			ReferenceAngle = bodyB.Rotation - bodyA.Rotation;
		}
		// The angle is locked, so the anchors are joined by moving the bodies only; this stays steady with far anchors.
		internal override void solvePosition(float dt) { turn(angle - ReferenceAngle, dt); pullPoint(dt, false); }
	}

	public class RevoluteJoint : Joint {
		public float ReferenceAngle;
		public bool MotorEnabled, LimitEnabled;
		public float MotorSpeed, MaxMotorTorque, LowerLimit, UpperLimit;

		public RevoluteJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
			: base(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates) {
			ReferenceAngle = bodyB.Rotation - bodyA.Rotation;
		}

		public float JointAngle => angle - ReferenceAngle;

		internal override void solveVelocity(float dt) {
			float w = BodyA.invI + BodyB.invI;
			if (!MotorEnabled || w <= 0) return;
			float l = MathHelper.Clamp((MotorSpeed - (BodyB.AngularVelocity - BodyA.AngularVelocity)) / w, -MaxMotorTorque * dt, MaxMotorTorque * dt);
			BodyA.AngularVelocity -= BodyA.invI * l;
			BodyB.AngularVelocity += BodyB.invI * l;
		}

		internal override void solvePosition(float dt) {
			if (LimitEnabled) {
				float a = JointAngle;
				if (a < LowerLimit) turn(a - LowerLimit, dt);
				else if (a > UpperLimit) turn(a - UpperLimit, dt);
			}
			pullPoint(dt);
		}
	}

	public class PrismaticJoint : Joint {
		const float LimitSlack = 1e-4f; // a clamped translation ends this far past the limit, never short of it
		public float ReferenceAngle;
		public Vector2 LocalXAxis;
		public bool MotorEnabled, LimitEnabled;
		public float MotorSpeed, MaxMotorForce, LowerLimit, UpperLimit;

		public PrismaticJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, Vector2 axis, bool useWorldCoordinates = false)
			: base(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates) {
			LocalXAxis = Body.rotate(Vector2.Normalize(axis), -bodyA.Rotation); // the axis is given in the world
			ReferenceAngle = bodyB.Rotation - bodyA.Rotation;
		}

		Vector2 axis => Body.rotate(LocalXAxis, BodyA.Rotation);

		public float JointTranslation => Vector2.Dot(WorldAnchorB - WorldAnchorA, axis);

		internal override void solveVelocity(float dt) {
			float w = BodyA.invMass + BodyB.invMass;
			if (!MotorEnabled || w <= 0) return;
			Vector2 ax = axis;
			float l = MathHelper.Clamp((MotorSpeed - Vector2.Dot(BodyB.LinearVelocity - BodyA.LinearVelocity, ax)) / w, -MaxMotorForce * dt, MaxMotorForce * dt);
			BodyA.LinearVelocity -= ax * (l * BodyA.invMass);
			BodyB.LinearVelocity += ax * (l * BodyB.invMass);
		}

		internal override void solvePosition(float dt) {
			turn(angle - ReferenceAngle, dt);
			Vector2 ax = axis, perp = new Vector2(-ax.Y, ax.X);
			Vector2 pa = WorldAnchorA, pb = WorldAnchorB;
			pull(pa, pb, perp, Vector2.Dot(pb - pa, perp), dt);
			if (!LimitEnabled) return;
			pa = WorldAnchorA; pb = WorldAnchorB;
			float t = Vector2.Dot(pb - pa, ax);
			if (t < LowerLimit - LimitSlack) pull(pa, pb, ax, t - LowerLimit + LimitSlack / 2, dt);
			else if (t > UpperLimit + LimitSlack) pull(pa, pb, ax, t - UpperLimit - LimitSlack / 2, dt);
		}
	}

	public class DistanceJoint : Joint {
		public float Length, Frequency;
		public DistanceJoint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
			: base(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates) {
			Length = Vector2.Distance(WorldAnchorA, WorldAnchorB);
		}
		/// <summary>
		/// Frequency is ignored and the length is held rigidly, where Farseer turns the joint into
		/// a spring when Frequency is above zero.
		/// </summary>
		internal override void solvePosition(float dt) {
			Vector2 pa = WorldAnchorA, pb = WorldAnchorB, d = pb - pa;
			float len = d.Length();
			if (len > 1e-7f) pull(pa, pb, d / len, len - Length, dt);
		}
	}

	public class RopeJoint : Joint {
		public float MaxLength;
		public RopeJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB) : base(bodyA, bodyB, localAnchorA, localAnchorB, false) {
			MaxLength = Vector2.Distance(WorldAnchorA, WorldAnchorB);
		}
		internal override void solvePosition(float dt) {
			Vector2 pa = WorldAnchorA, pb = WorldAnchorB, d = pb - pa;
			float len = d.Length();
			if (len > MaxLength && len > 1e-7f) pull(pa, pb, d / len, len - MaxLength, dt);
		}
	}

	// Pulls one body's anchor toward a target with a damped spring.
	public class FixedMouseJoint : Joint {
		Vector2 _target;
		public float MaxForce, Frequency = 5, DampingRatio = 0.7f;

		public FixedMouseJoint(Body body, Vector2 worldAnchor) : base(body, null, worldAnchor, Vector2.Zero, true) { _target = worldAnchor; }

		public override Vector2 WorldAnchorB { get { return _target; } set { _target = value; } }

		internal override void solveVelocity(float dt) {
			Body b = BodyA;
			if (!b.isDynamic) return;
			Vector2 p = WorldAnchorA, r = p - b.WorldCenter;
			Vector2 vp = b.LinearVelocity + new Vector2(-b.AngularVelocity * r.Y, b.AngularVelocity * r.X);
			float wf = MathHelper.TwoPi * Frequency;
			Vector2 f = b.Mass * (wf * wf * (_target - p) - 2 * DampingRatio * wf * vp);
			if (f.Length() > MaxForce) f *= MaxForce / f.Length();
			b.LinearVelocity += dt * b.invMass * f;
			b.AngularVelocity += dt * b.invI * cross(r, f);
			impulse = f * dt;
		}

		internal override void solvePosition(float dt) { }
	}
}
