/*
 * Each frame, collects the outlines of the world's fixtures and joints as line vertices, then
 * draws them all in one line-list call through a BasicEffect with the caller's view and
 * projection. Flags decide what gets collected. LoadContent must run first to supply the device
 * and effect; until then nothing is drawn.
 */
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Debug.FarseerPhysics {
	/// <summary>
	/// The physics debug view: draws every fixture's outline and a line for every joint, in box units
	/// through the given view and projection.
	/// </summary>
	public class DebugViewXNA {
		/// <summary>
		/// Each circle is drawn as a 16-sided polygon.
		/// </summary>
		private const int CircleSegments = 16;
		private readonly World _world;
		/// <summary>
		/// Every two consecutive vertices form one line; the list is cleared at the start of each
		/// render.
		/// </summary>
		private readonly List<VertexPositionColor> _lines = new List<VertexPositionColor>();
		private GraphicsDevice _device;
		private BasicEffect _effect;

		public DebugViewXNA(World world) {
			_world = world;
			DefaultShapeColor = Color.White;
			SleepingShapeColor = Color.LightGray;
		}

		/// <summary>
		/// Starts with no flags set, so nothing is collected until AppendFlags is called.
		/// </summary>
		public global::FarseerPhysics.DebugViewFlags Flags { get; private set; }
		public Color DefaultShapeColor { get; set; }
		public Color SleepingShapeColor { get; set; }

		public void AppendFlags(global::FarseerPhysics.DebugViewFlags flags) { Flags |= flags; }
		public void RemoveFlags(global::FarseerPhysics.DebugViewFlags flags) { Flags &= ~flags; }

		public void LoadContent(GraphicsDevice device, ContentManager content) {
			_device = device;
			_effect = new BasicEffect(device) { VertexColorEnabled = true };
		}

		public void RenderDebugData(ref Matrix projection, ref Matrix view) {
			_lines.Clear();
			if ((Flags & global::FarseerPhysics.DebugViewFlags.Shape) != 0) {
				foreach (Body body in _world.BodyList) {
					Color color = body.Awake ? DefaultShapeColor : SleepingShapeColor;
					foreach (Fixture fixture in body.FixtureList) {
						if (fixture.Shape is CircleShape circle) {
							Vector2 center = body.GetWorldPoint(circle.Position);
							for (int i = 0; i < CircleSegments; i++) {
								// At i = 15 the second point uses angleVector(16), the full turn,
								// which closes the circle at its starting point.
								line(center + circle.Radius * angleVector(i), center + circle.Radius * angleVector(i + 1), color);
							}
						} else {
							List<Vector2> points = ((PolygonShape)fixture.Shape).Vertices;
							for (int i = 0; i < points.Count; i++) {
								// The modulo joins the last vertex to the first: with four
								// vertices, i = 3 draws points[3] to points[0].
								line(body.GetWorldPoint(points[i]), body.GetWorldPoint(points[(i + 1) % points.Count]), color);
							}
						}
					}
				}
			}
			if ((Flags & global::FarseerPhysics.DebugViewFlags.Joint) != 0) {
				foreach (Joint joint in _world.JointList) {
					line(joint.WorldAnchorA, joint.WorldAnchorB, Color.CornflowerBlue);
				}
			}
			if (_lines.Count == 0 || _effect == null) {
				return;
			}
			_effect.Projection = projection;
			_effect.View = view;
			_effect.World = Matrix.Identity;
			foreach (EffectPass pass in _effect.CurrentTechnique.Passes) {
				pass.Apply();
				// LineList takes two vertices per line, so 40 vertices give 20 primitives.
				_device.DrawUserPrimitives(PrimitiveType.LineList, _lines.ToArray(), 0, _lines.Count / 2);
			}
		}

		private static Vector2 angleVector(int i) {
			float angle = MathHelper.TwoPi * i / CircleSegments;
			return new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle));
		}

		private void line(Vector2 from, Vector2 to, Color color) {
			_lines.Add(new VertexPositionColor(new Vector3(from, 0), color));
			_lines.Add(new VertexPositionColor(new Vector3(to, 0), color));
		}
	}
}
