// Stands in for Farseer Physics' contacts (FarseerPhysics.Dynamics.Contacts): one touching fixture pair, its normal and point.
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;

namespace FarseerPhysics.Dynamics.Contacts {
	public class Manifold {
		public Vector2 LocalNormal; // A to B, in A's frame
		public Vector2 LocalPoint;  // contact point, in A's frame
	}

	public class Contact {
		internal const float Skin = 0.01f;

		public Fixture FixtureA { get; private set; }
		public Fixture FixtureB { get; private set; }
		public readonly Manifold Manifold = new Manifold();
		public bool IsTouching { get; internal set; }

		internal Vector2 normal;                        // world, A to B
		internal Vector2[] points = new Vector2[2];     // world; a face resting on a face gives two
		internal int pointCount;
		internal float separation;
		internal float[] gaps = new float[2];           // how far each point still is from touching
		internal float[] normalImpulse = new float[2], tangentImpulse = new float[2], bounce = new float[2];

		internal Contact(Fixture a, Fixture b) { FixtureA = a; FixtureB = b; }

		internal bool solid => !FixtureA.IsSensor && !FixtureB.IsSensor;

		// Recomputes the geometry; true while the pair overlaps within the skin.
		internal bool update() {
			FixtureA.sync(); FixtureB.sync();
			pointCount = 1;
			gaps[1] = 0;
			collide(FixtureA, FixtureB, out normal, out separation);
			gaps[0] = separation; gaps[1] += separation;
			Body a = FixtureA.Body;
			Manifold.LocalNormal = Body.rotate(normal, -a.Rotation);
			Manifold.LocalPoint = a.GetLocalPoint(pointCount == 1 ? points[0] : (points[0] + points[1]) / 2);
			return separation < Skin;
		}

		void collide(Fixture a, Fixture b, out Vector2 n, out float sep) {
			CircleShape ca = a.circle, cb = b.circle;
			if (ca != null && cb != null) {
				Vector2 d = b.center - a.center;
				float dist = d.Length();
				n = dist > 1e-6f ? d / dist : Vector2.UnitY;
				sep = dist - ca.Radius - cb.Radius;
				points[0] = a.center + n * (ca.Radius + sep / 2);
			} else if (cb != null) {
				polygonCircle(a.verts, b.center, cb.Radius, out n, out points[0], out sep);
			} else {
				polygons(a.hull, b.hull, out n, out sep);
			}
		}

		static void polygonCircle(Vector2[] v, Vector2 c, float r, out Vector2 n, out Vector2 p, out float sep) {
			float best = float.MaxValue;
			p = c; Vector2 edgeNormal = Vector2.UnitY;
			bool inside = false;
			for (int i = 0, j = v.Length - 1; i < v.Length; j = i++) {
				Vector2 a = v[j], e = v[i] - v[j];
				float t = e.LengthSquared() > 0 ? MathHelper.Clamp(Vector2.Dot(c - a, e) / e.LengthSquared(), 0, 1) : 0;
				Vector2 q = a + t * e;
				float d = Vector2.DistanceSquared(c, q);
				if (d < best) { best = d; p = q; edgeNormal = e.LengthSquared() > 0 ? Vector2.Normalize(new Vector2(e.Y, -e.X)) : Vector2.UnitY; }
				if ((v[i].Y > c.Y) != (v[j].Y > c.Y) && c.X < (v[j].X - v[i].X) * (c.Y - v[i].Y) / (v[j].Y - v[i].Y) + v[i].X) inside = !inside;
			}
			float dist = MathF.Sqrt(best);
			if (dist < 1e-6f) n = edgeNormal;
			else n = inside ? (p - c) / dist : (c - p) / dist;
			sep = inside ? -dist - r : dist - r;
		}

		// Separating axes over both convex hulls; the points are the other hull's deepest vertex and the next one
		// when it is nearly as deep.
		void polygons(Vector2[] a, Vector2[] b, out Vector2 n, out float sep) {
			sep = float.MinValue; n = Vector2.UnitY;
			bool flip = false;
			for (int k = 0; k < 2; k++) {
				Vector2[] r = k == 0 ? a : b, o = k == 0 ? b : a;
				for (int i = 0; i < r.Length; i++) {
					Vector2 e = r[(i + 1) % r.Length] - r[i];
					if (e.LengthSquared() == 0) continue;
					Vector2 nrm = Vector2.Normalize(new Vector2(e.Y, -e.X));
					float s = float.MaxValue;
					foreach (var v in o) s = Math.Min(s, Vector2.Dot(nrm, v - r[i]));
					if (s > sep) { sep = s; n = nrm; flip = k == 1; }
				}
			}
			Vector2[] inc = flip ? a : b;
			Vector2 dir = -n; // into the reference hull
			if (flip) n = -n;
			var depths = Array.ConvertAll(inc, v => Vector2.Dot(dir, v));
			int first = Array.IndexOf(depths, depths.Max()), second = -1;
			for (int i = 0; i < inc.Length; i++)
				if (i != first && depths[i] > depths[first] - 0.05f && (second < 0 || depths[i] > depths[second])) second = i;
			points[0] = inc[first];
			if (second >= 0) { points[1] = inc[second]; gaps[1] = depths[first] - depths[second]; pointCount = 2; }
		}
	}
}
