// Stands in for Farseer Physics' factories (FarseerPhysics.Factories) and its Vertices list (FarseerPhysics.Common).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Common {
	public class Vertices : List<Vector2> {
		public Vertices() { }
		public Vertices(IEnumerable<Vector2> points) : base(points) { }
	}
}

namespace FarseerPhysics.Factories {
	public static class BodyFactory {
		// A static body at the origin.
		public static Body CreateBody(World world) {
			var body = new Body(world);
			world.addBody(body);
			body.ResetMassData();
			return body;
		}
	}

	public static class FixtureFactory {
		public static Fixture AttachCircle(float radius, float density, Body body, Vector2 offset, object userData = null) =>
			new Fixture(body, new CircleShape(radius, density, offset), userData);

		public static Fixture AttachPolygon(Vertices vertices, float density, Body body, object userData = null) =>
			new Fixture(body, new PolygonShape(vertices, density), userData);
	}

	// Each joint made here is added to the world.
	public static class JointFactory {
		public static RevoluteJoint CreateRevoluteJoint(World world, Body bodyA, Body bodyB, Vector2 worldAnchor) =>
			add(world, new RevoluteJoint(bodyA, bodyB, worldAnchor, worldAnchor, true));

		public static DistanceJoint CreateDistanceJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false) =>
			add(world, new DistanceJoint(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates));

		public static WeldJoint CreateWeldJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false) =>
			add(world, new WeldJoint(bodyA, bodyB, useWorldCoordinates ? bodyA.GetLocalPoint(anchorA) : anchorA, useWorldCoordinates ? bodyB.GetLocalPoint(anchorB) : anchorB));

		static T add<T>(World world, T joint) where T : Joint {
			world.AddJoint(joint);
			return joint;
		}
	}
}

namespace FarseerPhysics {
	[System.Flags]
	public enum DebugViewFlags { Shape = 1, Joint = 2 }
}
