/*
 * Checks the physics behaviour the game depends on at three levels. First comes a bare Farseer
 * World in physics units, then the game's PhysicsWorld and PhysicsBody wrappers in display units,
 * and last a level played in the running program. PhysicsTests gets a fresh World and PhysicsWorld
 * for each test, both with gravity (0, 20). It steps the bare World at 1/60 s with run and the
 * wrapper with doForceStep through steps. Contacts are counted through the wrapper's tag-pair
 * listeners, which match the tags set by setFixtureData.
 */
using System;
using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Lightomania.Location;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using Microsoft.Xna.Framework;
using Xunit;

namespace Lightomania.Tests {
	public class PhysicsTests {
		readonly World world = new World(new Vector2(0, 20));

		/// <summary>
		/// Attaches a w×h rectangle of density 1 centred on the body origin, then sets position and
		/// body type.
		/// </summary>
		Body box(Vector2 center, float w, float h, BodyType type = BodyType.Static) {
			Body b = BodyFactory.CreateBody(world);
			FixtureFactory.AttachPolygon(new Vertices(new[] { new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) }), 1, b);
			b.Position = center;
			b.BodyType = type;
			return b;
		}

		Body ball(Vector2 center) {
			Body b = BodyFactory.CreateBody(world);
			// A dynamic circle of radius 0.5 and friction 0.5.
			FixtureFactory.AttachCircle(0.5f, 1, b, Vector2.Zero).Friction = 0.5f;
			b.Position = center;
			b.BodyType = BodyType.Dynamic;
			return b;
		}

		void run(int steps) { for (int i = 0; i < steps; i++) world.Step(1 / 60f); }

		[Fact]
		public void categoriesFilterContacts() {
			// The floor is in Cat3 and the ball collides with everything but Cat3. It falls
			// through: no contact ever begins, and after 2 s it is past y 10, about 40 with no
			// damping.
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
		public void revoluteJointKeepsItsAnchorWhileSwinging() {
			Body ground = BodyFactory.CreateBody(world);
			// The bar's centre is 2 right of the pivot, and the ground has no fixtures, so gravity
			// swings the bar down.
			Body bar = box(new Vector2(2, 0), 4, 0.5f, BodyType.Dynamic);
			var joint = JointFactory.CreateRevoluteJoint(world, ground, bar, Vector2.Zero);
			run(30);
			// After 0.5 s the angle is past 0.3 while both anchors still meet within 0.01.
			Assert.True(joint.JointAngle > 0.3f);
			Assert.True(Vector2.Distance(joint.WorldAnchorA, joint.WorldAnchorB) < 0.01f);
		}

		[Fact]
		public void prismaticMotorStopsOnItsLimit() {
			Body ground = BodyFactory.CreateBody(world);
			Body slider = box(Vector2.Zero, 1, 1, BodyType.Dynamic);
			// The motor at speed 3 for 2 s would carry the slider far past 1. So the upper limit
			// must stop it between 1 and 1.001, with no drift off the x axis.
			var joint = new PrismaticJoint(slider, ground, Vector2.Zero, Vector2.Zero, new Vector2(1, 0)) {
				LimitEnabled = true, LowerLimit = -1, UpperLimit = 1, MotorEnabled = true, MotorSpeed = 3, MaxMotorForce = 1000
			};
			world.AddJoint(joint);
			run(120);
			Assert.Equal(1, (int)joint.JointTranslation);
			Assert.InRange(joint.JointTranslation, 1, 1.001f);
			Assert.InRange(slider.Position.Y, -0.01f, 0.01f);
		}
	
		// Through the game's wrappers, in display units (worldScale 30).
		static readonly Material wood = new Material(1, 0.6f, 0);
		readonly PhysicsWorld physics = new PhysicsWorld { gravity = new Vector2(0, 20) };

		/// <summary>
		/// A radius above 0 gives a circle. Otherwise the body is a 300×30 rectangle with type
		/// passed to addPolygon. The tag is what getContactListener matches.
		/// </summary>
		PhysicsBody body(string tag, Vector2 position, float radius = 0, string type = null) {
			var b = new PhysicsBody(physics);
			if (radius > 0) b.addCircle(Vector2.Zero, radius, wood);
			else b.addPolygon(new List<Vector2> { new Vector2(-150, -15), new Vector2(150, -15), new Vector2(150, 15), new Vector2(-150, 15) }, wood, null, type);
			b.setFixtureData(tag);
			b.position = Position.fromVector(position);
			b.applyPosition();
			return b;
		}

		void steps(int n) { for (int i = 0; i < n; i++) physics.doForceStep(); }

		[Fact]
		public void wrappedCharLandsAndItsTagPairHearsOneContact() {
			// The ground's top is at y 285 (centre 300, half height 15). A radius-15 ball resting
			// on it has its centre at 270, hence the 269.5 to 270.5 range.
			body("common", new Vector2(0, 300));
			PhysicsBody ball = body("char_red", Vector2.Zero, 15);
			ball.type = BodyType.Dynamic;
			int contacts = 0;
			physics.getContactListener("char_red", "common").onContact += c => contacts++;
			steps(120);
			// One contact for the pair and zero velocity mean the ball landed once and came to
			// rest.
			Assert.Equal(1, contacts);
			Assert.Equal(Vector2.Zero, ball.linearVelocity);
			Assert.InRange(ball.worldCenter.Y, 269.5f, 270.5f);
		}

		[Fact]
		public void wrappedSensorHearsTheCharPassThrough() {
			// With type "sensor" the char passes through: one contact, then it ends below y 400.
			body("cameraView", new Vector2(0, 300), 0, "sensor");
			PhysicsBody ball = body("char_red", Vector2.Zero, 15);
			ball.type = BodyType.Dynamic;
			int contacts = 0;
			physics.getContactListener("cameraView", "char_red").onContact += c => contacts++;
			steps(120);
			Assert.Equal(1, contacts);
			Assert.True(ball.worldCenter.Y > 400);
		}

		[Fact]
		public void wrappedRayCastFindsTheNearestFixtureFirst() {
			body("laser", Vector2.Zero, 20);
			body("far", new Vector2(300, 0), 20);
			body("near", new Vector2(150, 0), 20);
			var tags = new List<string>();
			// Bodies sit at x 0, 150 and 300 with radius 20. Returning −1 tells Farseer to ignore
			// the fixture and go on, so every hit is reported. The expected list leaves out laser,
			// whose circle holds the ray's start, and puts near before far.
			physics.rayCast((fixture, point, normal, fraction) => { tags.Add(fixture.getTag()); return -1; }, Vector2.Zero, new Vector2(600, 0));
			Assert.Equal(new List<string> { "near", "far" }, tags);
			// (75, 0) falls in the gap between laser, which reaches x 20, and near, which starts
			// at x 130, so testPoint finds no fixture.
			Assert.Null(physics.testPoint(new Vector2(75, 0)).boxFixture);
		}

		[Fact]
		public void weldedBodyFollowsItsStaticAnchorMovedThroughItsPosition() {
			var engine = new Engine(null);
			PhysicsBody ceiling = body("common", new Vector2(0, 0));
			PhysicsBody lamp = body("lamp", new Vector2(0, 60), 15);
			lamp.type = BodyType.Dynamic;
			engine.addComponent(physics);
			engine.addComponent(ceiling);
			engine.addComponent(new PhysicsWeldJoint(physics, ceiling, lamp, Vector2.Zero));
			engine.start();
			// Only position.vector is set here, with no applyPosition. The lamp ending near x 90
			// and y 60 shows the engine's steps moved the ceiling and the weld pulled the lamp
			// along.
			ceiling.position.vector = new Vector2(90, 0);
			engine.doStepsForce(60);
			Assert.InRange(lamp.worldCenter.X, 89, 91);
			Assert.InRange(lamp.worldCenter.Y, 59, 61);
			engine.stop();
		}

		[Fact]
		public void weldBreaksAboveItsBreakpointAndLeavesTheWorld() {
			PhysicsBody pad = body("sticky", Vector2.Zero);
			PhysicsBody ball = body("char_red", new Vector2(0, -60), 45);
			ball.type = BodyType.Dynamic;
			// The weld goes straight into the box world without an engine.
			var joint = new PhysicsWeldJoint(physics, ball, pad, ball.worldCenter, ball.worldCenter);
			physics.boxWorld.AddJoint(joint.baseBoxJoint);
			joint.boxJoint.Breakpoint = 4000;
			int broke = 0;
			joint.boxJoint.Broke += (j, force) => broke++;
			// Resting under gravity for 60 steps stays below the 4000 breakpoint. A sudden −900
			// velocity goes past it in one step, so Broke fires once and the joint leaves
			// JointList.
			steps(60);
			Assert.Equal(0, broke);
			ball.linearVelocity = new Vector2(0, -900);
			steps(1);
			Assert.Equal(1, broke);
			Assert.DoesNotContain(joint.baseBoxJoint, physics.boxWorld.JointList);
		}

		[Fact]
		public void charStuckInItsContactCallbackHoldsUnderTheBreakpoint() {
			body("sticky", new Vector2(0, 300));
			PhysicsBody ball = body("char_red", Vector2.Zero, 45);
			ball.type = BodyType.Dynamic;
			PhysicsWeldJoint weld = null;
			physics.getContactListener("char_red", "sticky").onContact += c => {
				// as CharActions.contactSticky does
				weld = new PhysicsWeldJoint(physics, ball, c.body1 == ball ? c.body2 : c.body1, ball.worldCenter, ball.worldCenter) { collideConnected = false };
				physics.boxWorld.AddJoint(weld.baseBoxJoint);
				weld.boxJoint.Breakpoint = 4000;
				// ResetDynamics stops the ball so its impact doesn't load the new weld past the
				// breakpoint.
				ball.boxBody.ResetDynamics();
			};
			steps(120);
			Assert.Contains(weld.baseBoxJoint, physics.boxWorld.JointList);
			// The pad's top is at 285, so a radius-45 ball resting on it has its centre near 240,
			// inside the 235 to 250 range.
			Assert.InRange(ball.worldCenter.Y, 235, 250);
		}
	}

	[Collection("Program")]
	public class PhysicsPlayTests : IDisposable {
		public PhysicsPlayTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			StartTests.showProgram(false);
		}

		[Fact]
		public void aCharThrownAtTheLampWinsTheLevel() {
			TestHost.run(() => Navigation.playLevel(0, 1, Navigation.Transitions.NONE));
			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			var loc = GameLocation.instance;
			// Falls back to the purple char when the level has no red one.
			var charEntity = loc.charRed ?? loc.charPurple;
			Assert.True(StartTests.waitFor(() => charEntity.state == charEntity.stayState, 5));
			TestHost.run(() => {
				// a one-second flight onto the lamp, as CharActions.deactivateSight throws it
				Vector2 from = charEntity.body.worldCenter, to = loc.lamp.body.worldCenter;
				// With a one-second flight the launch velocity is (to − from) with half of
				// gravity's y taken off. Only the vertical part of gravity is used.
				float gravity = loc.world.fromBoxVector(loc.world.boxWorld.Gravity).Y;
				charEntity.state = charEntity.flyState;
				charEntity.body.boxBody.ResetDynamics();
				charEntity.body.linearVelocity = new Vector2(to.X - from.X, to.Y - from.Y - gravity / 2);
			});
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.GOAL, 5));
		}
	}
}
