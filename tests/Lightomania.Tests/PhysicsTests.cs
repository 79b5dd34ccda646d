using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Xunit;

namespace Lightomania.Tests {
	public class PhysicsTests {
		readonly World world = new World(new Vector2(0, 20));

		Body box(Vector2 center, float w, float h, BodyType type = BodyType.Static) {
			Body b = BodyFactory.CreateBody(world);
			FixtureFactory.AttachPolygon(new Vertices(new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) }), 1, b);
			b.Position = center;
			b.BodyType = type;
			return b;
		}

		Body ball(Vector2 center) {
			Body b = BodyFactory.CreateBody(world);
			FixtureFactory.AttachCircle(0.5f, 1, b, Vector2.Zero).Friction = 0.5f;
			b.Position = center;
			b.BodyType = BodyType.Dynamic;
			return b;
		}

		void run(int steps) { for (int i = 0; i < steps; i++) world.Step(1 / 60f); }

		[Fact]
		public void circleLandsOnStaticBoxAndRests() {
			Body floor = box(new Vector2(0, 5), 10, 1);
			floor.FixtureList[0].Friction = 0.5f;
			Body b = ball(Vector2.Zero);
			int begun = 0;
			world.ContactManager.BeginContact += c => { begun++; return true; };
			run(120);
			Assert.Equal(1, begun);
			Assert.InRange(b.Position.Y, 3.98f, 4.01f);
			Assert.Equal(Vector2.Zero, b.LinearVelocity);
		}

		[Fact]
		public void sensorReportsButDoesNotStop() {
			box(new Vector2(0, 5), 10, 1).IsSensor = true;
			Body b = ball(Vector2.Zero);
			int begun = 0, ended = 0;
			world.ContactManager.BeginContact += c => { begun++; return true; };
			world.ContactManager.EndContact += c => ended++;
			run(120);
			Assert.Equal(1, begun);
			Assert.Equal(1, ended);
			Assert.True(b.Position.Y > 10);
		}

		[Fact]
		public void categoriesFilterContacts() {
			box(new Vector2(0, 5), 10, 1).CollisionCategories = Category.Cat3;
			Body b = ball(Vector2.Zero);
			b.CollidesWith = Category.All & ~Category.Cat3;
			int begun = 0;
			world.ContactManager.BeginContact += c => { begun++; return true; };
			run(120);
			Assert.Equal(0, begun);
			Assert.True(b.Position.Y > 10);
		}

		[Fact]
		public void rayCastReportsNearestFirstAndSkipsTheFixtureHoldingItsStart() {
			Body start = box(new Vector2(0, 0), 2, 2), far = box(new Vector2(10, 0), 2, 2), near = box(new Vector2(5, 0), 2, 2);
			var hits = new List<(Body, float)>();
			world.RayCast((f, p, n, fraction) => { hits.Add((f.Body, p.X)); return -1; }, Vector2.Zero, new Vector2(20, 0));
			Assert.Equal(new List<(Body, float)> { (near, 4), (far, 9) }, hits);
			hits.Clear();
			world.RayCast((f, p, n, fraction) => { hits.Add((f.Body, p.X)); return fraction; }, Vector2.Zero, new Vector2(20, 0));
			Assert.Single(hits);
		}

		[Fact]
		public void revoluteJointKeepsItsAnchorWhileSwinging() {
			Body ground = BodyFactory.CreateBody(world);
			Body bar = box(new Vector2(2, 0), 4, 0.5f, BodyType.Dynamic);
			var joint = JointFactory.CreateRevoluteJoint(world, ground, bar, Vector2.Zero);
			run(30);
			Assert.True(joint.JointAngle > 0.3f);
			Assert.True(Vector2.Distance(joint.WorldAnchorA, joint.WorldAnchorB) < 0.01f);
		}

		[Fact]
		public void prismaticMotorStopsOnItsLimit() {
			Body ground = BodyFactory.CreateBody(world);
			Body slider = box(Vector2.Zero, 1, 1, BodyType.Dynamic);
			var joint = new PrismaticJoint(slider, ground, Vector2.Zero, Vector2.Zero, new Vector2(1, 0)) {
				LimitEnabled = true, LowerLimit = -1, UpperLimit = 1, MotorEnabled = true, MotorSpeed = 3, MaxMotorForce = 1000
			};
			world.AddJoint(joint);
			run(120);
			Assert.Equal(1, (int)joint.JointTranslation);
			Assert.InRange(joint.JointTranslation, 1, 1.001f);
			Assert.InRange(slider.Position.Y, -0.01f, 0.01f);
		}
	}
}
