// Stands in for Farseer Physics' shapes (FarseerPhysics.Collision.Shapes): circles and polygons with their mass.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes {
	public enum ShapeType { Circle, Polygon }

	public abstract class Shape {
		public float Density;
		public abstract ShapeType ShapeType { get; }
		// mass, centre and inertia about the body origin
		internal abstract void massData(out float mass, out Vector2 center, out float inertia);
	}

	public class CircleShape : Shape {
		public float Radius;
		public Vector2 Position;
		public CircleShape(float radius, float density, Vector2 position) { Radius = radius; Density = density; Position = position; }
		public override ShapeType ShapeType => ShapeType.Circle;
		internal override void massData(out float mass, out Vector2 center, out float inertia) {
			mass = Density * MathF.PI * Radius * Radius;
			center = Position;
			inertia = mass * (0.5f * Radius * Radius + Position.LengthSquared());
		}
	}

	public class PolygonShape : Shape {
		public readonly List<Vector2> Vertices;
		internal readonly Vector2[] hull;

		/// <summary>
		/// Any number of vertices is accepted here; Farseer's polygon asserts at least three and no
		/// more than its set maximum.
		/// </summary>
		public PolygonShape(List<Vector2> vertices, float density) {
			Vertices = new List<Vector2>(vertices);
			float area = 0;
			for (int i = 0; i < Vertices.Count; i++) area += cross(Vertices[i], Vertices[(i + 1) % Vertices.Count]);
			if (area < 0) Vertices.Reverse(); // counter-clockwise (positive area) from here on
			Density = density;
			hull = convexHull(Vertices);
		}

		public override ShapeType ShapeType => ShapeType.Polygon;

		internal static float cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;

		internal override void massData(out float mass, out Vector2 center, out float inertia) {
			float area = 0, I = 0;
			Vector2 c = Vector2.Zero;
			for (int i = 0; i < Vertices.Count; i++) {
				Vector2 e1 = Vertices[i], e2 = Vertices[(i + 1) % Vertices.Count];
				float a = 0.5f * cross(e1, e2);
				area += a;
				c += a * (e1 + e2) / 3f;
				I += a / 6f * (Vector2.Dot(e1, e1) + Vector2.Dot(e1, e2) + Vector2.Dot(e2, e2));
			}
			mass = Density * area;
			// A polygon with no positive area gets its centre at the origin here; Farseer asserts
			// a positive area before it divides by it.
			center = area > 0 ? c / area : Vector2.Zero;
			inertia = Density * I;
		}

		// Monotone chain; keeps counter-clockwise order.
		static Vector2[] convexHull(List<Vector2> pts) {
			var p = new List<Vector2>(pts);
			p.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
			if (p.Count < 3) return p.ToArray();
			var h = new List<Vector2>();
			for (int pass = 0; pass < 2; pass++) {
				int start = h.Count;
				foreach (var v in p) {
					while (h.Count >= start + 2 && cross(h[h.Count - 1] - h[h.Count - 2], v - h[h.Count - 2]) <= 0) h.RemoveAt(h.Count - 1);
					h.Add(v);
				}
				h.RemoveAt(h.Count - 1);
				p.Reverse();
			}
			return h.ToArray();
		}
	}
}
