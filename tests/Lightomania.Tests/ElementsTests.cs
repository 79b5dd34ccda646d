/*
 * Drives the running program through shipped levels to check how level elements react. Each test
 * starts a level with play, which waits for a new ACTIVE location whose red char is standing. It
 * then moves the char with throwAt or dropAt and polls the outcome with StartTests.waitFor or
 * counts ticks with TestHost.waitTicks. Most reads and writes of game objects are wrapped in
 * TestHost.run so they happen on the game thread. Positions are in display units, and onStage
 * turns content points into stage pixels for clicks and drags. The "Program" collection makes
 * xUnit run these tests one after another on the one shared program.
 */
using System;
using System.Linq;
using Lightomania.Bundles;
using Lightomania.Location;
using Lightomania.Location.Elements;
using Lightomania.Location.Elements.Car;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Laser;
using Lightomania.Location.Elements.Sticky;
using Lightomania.Location.Elements.Thorn;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// Level elements played from the started program on the shipped levels: a level is built
	/// through Navigation, a character is thrown as a jump throws it, and the world steps in
	/// real ticks.
	/// </summary>
	[Collection("Program")]
	public class ElementsTests : IDisposable {
		/// <summary>
		/// xUnit builds a new instance for each test, so startProgram runs before every test.
		/// </summary>
		public ElementsTests() {
			StartTests.startProgram();
		}

		/// <summary>
		/// Runs after every test and pairs with the constructor's startProgram.
		/// </summary>
		public void Dispose() {
			StartTests.showProgram(false);
		}

		/// <summary>
		/// Plays the level and waits until a new location of it is active.
		/// </summary>
		static GameLocation play(int pack, int level) {
			// Keeps the location that was active before the call, because the wait below accepts
			// only a different instance. An earlier location, even of the same pack and level,
			// can't pass for the new one.
			var old = TestHost.run(() => GameLocation.instance);
			TestHost.run(() => Navigation.playLevel(pack, level, Navigation.Transitions.NONE));
			// The new location must exist, differ from the old one and be ACTIVE before waitFor's
			// limit runs out, or the test fails here.
			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance != old && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			var loc = GameLocation.instance;
			// The char must be at rest in stayState, so throwAt and dropAt always start from the
			// same known state.
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stayState, 5));
			return loc;
		}

		/// <summary>
		/// Throws the char so that it reaches target after seconds of flight, as
		/// CharActions.deactivateSight sets a jump's velocity.
		/// </summary>
		static void throwAt(GameLocation loc, CharEntity charEntity, Vector2 target, float seconds = 1) {
			// Solves target = from + v·t + g·t²/2 for v, giving v = (target − from)/t − g·t/2.
			// Example: from (100, 500) to (400, 500) in 1 s under a gravity of (0, 600) gives v =
			// (300, 0) − (0, 300) = (300, −300). That is an upward arc that comes back down to y
			// 500.
			TestHost.run(() => {
				Vector2 from = charEntity.body.worldCenter;
				// The world keeps gravity in physics units, so fromBoxVector scales it to display
				// units to match worldCenter and target.
				Vector2 gravity = loc.world.fromBoxVector(loc.world.boxWorld.Gravity);
				charEntity.state = charEntity.flyState;
				// ResetDynamics clears velocity and forces left from earlier motion, so only the
				// computed launch velocity acts.
				charEntity.body.boxBody.ResetDynamics();
				charEntity.body.linearVelocity = (target - from) / seconds - gravity * seconds / 2;
			});
		}

		/// <summary>
		/// Puts the char at rest at point in flight, to fall from there.
		/// </summary>
		static void dropAt(GameLocation loc, CharEntity charEntity, Vector2 point) {
			TestHost.run(() => {
				charEntity.state = charEntity.flyState;
				charEntity.body.boxBody.ResetDynamics();
				// The new position is written on the entity and then pushed into the physics body
				// by applyPosition. With dynamics reset, the char starts from rest at point.
				charEntity.position.vector = point;
				charEntity.body.applyPosition();
			});
		}

		/// <summary>
		/// A point of the location's content in stage pixels, where the pointer touches it.
		/// </summary>
		static Vector2 onStage(GameLocation loc, Vector2 point) {
			// TestHost.click and TestHost.drag take stage pixels, which is what localToGlobal
			// returns here.
			return TestHost.run(() => loc.content.localToGlobal(point));
		}

		static Vector2 elementAt(GameLocation loc, string id) {
			// Returns the element's x and y as written in the level config, not where its body is
			// now. First throws if no element has this id, and with duplicate ids it takes the
			// first one listed.
			var e = loc.levelConfig.elements.First(it => it.id == id);
			return new Vector2(e.x, e.y);
		}

		[Fact]
		public void aThornFailsTheLevelAndItReplays() {
			var loc = play(0, 5);
			var thorn = TestHost.run(() => loc.engine.getComponentByType<ThornEntity>());
			// The char is thrown straight at the position of the level's ThornEntity.
			throwAt(loc, loc.charRed, thorn.position.vector);
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.LOSE, 5));
			Assert.True(TestHost.run(() => loc.charRed.state == loc.charRed.thornedState));
			// After the loss, a new location with level number 5 has to become ACTIVE, so a failed
			// level starts over on its own.
			Assert.True(StartTests.waitFor(() => GameLocation.instance != loc && GameLocation.instance != null && GameLocation.instance.levelNum == 5 && GameLocation.instance.gameState == GameState.ACTIVE, 10));
		}

		[Fact]
		public void leavingTheScreenFailsTheLevel() {
			var loc = play(0, 1);
			// The target has a negative x and lies off the level, so the flight takes the char off
			// screen.
			throwAt(loc, loc.charRed, new Vector2(-300, 700));
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.LOSE, 5));
		}

		[Fact]
		public void aFlashFlownThroughCounts() {
			var loc = play(0, 1);
			// A half-second flight aimed at the flash's configured position has to raise
			// flashCount to exactly 1.
			throwAt(loc, loc.charRed, elementAt(loc, "flash"), 0.5f);
			Assert.True(StartTests.waitFor(() => loc.flashCount == 1, 3));
		}

		[Fact]
		public void theKitchenLampReachedWinsTheLevel() {
			var loc = play(2, 1);
			// Aims at the centre of the lamp's body, and reaching it must set GOAL.
			throwAt(loc, loc.charRed, loc.lamp.body.worldCenter);
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.GOAL, 5));
		}

		[Fact]
		public void aStickyPadHoldsTheChar() {
			var loc = play(0, 4);
			var sticky = TestHost.run(() => loc.engine.getComponentByType<StickyEntity>());
			// from above, onto the pad's top
			throwAt(loc, loc.charRed, sticky.position.vector + new Vector2(30, -30), 1.5f);
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stickedState, 5));
			// After 60 more ticks the char must still be stuck and the level still ACTIVE, so
			// sticking is neither brief nor a loss.
			TestHost.waitTicks(60);
			Assert.True(TestHost.run(() => loc.charRed.state == loc.charRed.stickedState));
			Assert.Equal(GameState.ACTIVE, loc.gameState);
		}

		[Fact]
		public void aCharStuckToAMovingCombinedPadStaysWithIt() {
			var loc = play(1, 3);
			Func<string, StickyEntity> pad = id => TestHost.run(() => {
				var pads = loc.engine.getIterator<StickyEntity>();
				// Moves forward to the first pad whose elementData.id matches and returns it.
				while (pads.MoveNext() && pads.Current.elementData.id != id) { }
				return pads.Current;
			});
			var round = pad("sticky_round");
			var combined = pad("combined_1");
			// at rest where the level puts it
			Assert.True(TestHost.run(() => Vector2.Distance(elementAt(loc, "combined_1"), combined.position.vector)) < 1);
			// stuck to the round pad first, then to the combined one: only that one holds the char
			foreach (var target in new[] { round.body.worldCenter, combined.position.vector }) {
				// Each round sets the char at rest 110 left of the target, then throws it there in
				// 0.3 s.
				dropAt(loc, loc.charRed, target - new Vector2(110, 0));
				throwAt(loc, loc.charRed, target, 0.3f);
				Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stickedState, 3));
			}
			// After both rounds only the combined pad may hold the char, so sticking to a new pad
			// has replaced the earlier hold.
			Assert.Same(combined, loc.charRed.stickedState.sticky);
			// Gives the char's position in the pad body's local frame, in physics units. This
			// point stays fixed only while the char moves and turns with the pad.
			Func<Vector2> onPad = () => combined.body.boxBody.GetLocalPoint(loc.charRed.body.boxBody.Position);
			var stuckAt = TestHost.run(onPad);
			// a jolt lifts the pad off its box and it falls back with the char
			TestHost.run(() => combined.body.linearVelocity = new Vector2(0, -400));
			// Makes 18 checks, 10 ticks apart, so 180 ticks in all. Every check needs the char
			// still stuck and within 0.05 of its first local spot.
			for (int i = 0; i < 18; i++) {
				TestHost.waitTicks(10);
				Assert.True(TestHost.run(() => loc.charRed.state == loc.charRed.stickedState && Vector2.Distance(onPad(), stuckAt) < 0.05f));
			}
		}

		[Fact]
		public void aSaucepanMovesTheCharToTheOther() {
			var loc = play(1, 5);
			var pans = loc.saucepanController.saucepans;
			// dropped steeply into the pot's opening
			throwAt(loc, loc.charRed, pans[0].body.worldCenter - new Vector2(0, 70), 1.5f);
			// Being carried into the pot has to bring the char within 100 of the second pan's
			// centre.
			Assert.True(StartTests.waitFor(() => Vector2.Distance(loc.charRed.body.worldCenter, pans[1].body.worldCenter) < 100, 3));
			TestHost.waitTicks(30);
			// Y grows downward, so 30 ticks later the char must be more than 100 above that
			// centre. The second pan throws it out upward.
			Assert.True(TestHost.run(() => loc.charRed.body.worldCenter.Y < pans[1].body.worldCenter.Y - 100));
		}

		[Fact]
		public void aLaserBentByItsRouterLightsTheSensorAndACharInTheBeamFails() {
			var loc = play(3, 3);
			var laser = TestHost.run(() => loc.engine.getComponentByType<SLaserController>());
			Assert.True(StartTests.waitFor(() => laser.state == LaserState.ACTIVE, 5));
			// The first sensor being on shows that the beam, bent by the router, reaches it while
			// the level stays ACTIVE.
			Assert.True(TestHost.run(() => ((LaserSensorController)laser.sensors[0].state).turnedOn));
			Assert.Equal(GameState.ACTIVE, loc.gameState);
			var router = laser.routers[0].position.vector;
			// stays in the beam shorter than the detection time do not add up
			var start = TestHost.run(() => loc.charRed.position.vector);
			int detections = 0;
			// Counts onDetectByLaserEvent raises. The handler is attached on the game thread and
			// the count is read after the loop.
			TestHost.run(() => loc.charRed.onDetectByLaserEvent += it => detections++);
			// Four times over, the char spends one tick 200 below the router, where the later
			// throw gets it detected, then two ticks back at its start. No detection may come, so
			// short stays don't add up to the detection time.
			for (int i = 0; i < 4; i++) {
				dropAt(loc, loc.charRed, new Vector2(router.X, router.Y + 200));
				TestHost.waitTicks(1);
				dropAt(loc, loc.charRed, start);
				TestHost.waitTicks(2);
			}
			Assert.Equal(0, detections);
			// A real flight to the same point keeps the char in the beam long enough, so it
			// reaches detectedByLaserState and the level is lost.
			throwAt(loc, loc.charRed, new Vector2(router.X, router.Y + 200));
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.detectedByLaserState, 5));
			Assert.Equal(GameState.LOSE, loc.gameState);
		}

		[Fact]
		public void turningTheRouterOffItsSensorFails() {
			var loc = play(3, 3);
			var laser = TestHost.run(() => loc.engine.getComponentByType<SLaserController>());
			Assert.True(StartTests.waitFor(() => laser.state == LaserState.ACTIVE, 5));
			var router = (LaserRouterController)laser.routers[0].state;
			// Clicking the router's position on stage must show its arrow buttons.
			TestHost.click(onStage(loc, laser.routers[0].position.vector));
			Assert.True(TestHost.run(() => router.arrowsVisible));
			// the router's arrow buttons, 0 to 7; 3 is allowed and turns the beam off the sensor below
			var arrows = TestHost.run(() => router.clip.children.Where(it => it.GetType() == typeof(DisplayContainer)).ToList());
			// Clicks the centre of arrow 3's global bounds. The beam leaves the sensor, so the
			// sensor goes off and the level ends in LOSE.
			TestHost.click(TestHost.run(() => arrows[3].getGlobalBounds().Center.ToVector2()));
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.LOSE, 3));
			Assert.False(TestHost.run(() => ((LaserSensorController)laser.sensors[0].state).turnedOn));
		}

		[Fact]
		public void aCharSeenByAnActiveCameraFails() {
			var loc = play(3, 4);
			var camera = elementAt(loc, "security_camera_l");
			// 400 below the left camera's configured position lies in its view. The loss must come
			// with detectedByCameraState, not another failure state.
			throwAt(loc, loc.charRed, new Vector2(camera.X, camera.Y + 400));
			Assert.True(StartTests.waitFor(() => loc.gameState == GameState.LOSE, 5));
			Assert.True(TestHost.run(() => loc.charRed.state == loc.charRed.detectedByCameraState));
		}

		[Fact]
		public void aPlatformLandedOnDropsASegmentEveryTwoSecondsThenFalls() {
			var loc = play(2, 3);
			var top = elementAt(loc, "destroyable_platform_2");
			// The body at a point 100 right of the platform's configured top and 1 below it.
			// Single throws unless exactly one body is there.
			var platform = TestHost.run(() => loc.world.getBodiesUnderPoint(top + new Vector2(100, 1)).Single());
			// Starts the char at rest 160 right of the top and 150 above it, so it falls onto the
			// platform.
			dropAt(loc, loc.charRed, top + new Vector2(160, -150));
			Assert.True(StartTests.waitFor(() => loc.charRed.state == loc.charRed.stayState && loc.charRed.body.worldCenter.Y < top.Y, 5));
			// Standing on the platform makes it shed fixtures until one is left, and the char must
			// still be above the top at that point.
			Assert.True(StartTests.waitFor(() => platform.boxBody.FixtureList.Count == 1, 3));
			Assert.True(TestHost.run(() => loc.charRed.body.worldCenter.Y < top.Y));
			// Then the last part falls too and carries the char below y 860.
			Assert.True(StartTests.waitFor(() => loc.charRed.body.worldCenter.Y > 860, 4));
		}

		[Fact]
		public void theFireCarsCabRollsAndItsUprightLadderLeansWhenDragged() {
			var loc = play(2, 5);
			var car = TestHost.run(() => loc.engine.getComponentByType<CarEntity>());
			var cab = TestHost.run(() => car.cabEntity.body.worldCenter);
			// Drags the cab 150 to the right. Ten ticks later its centre must have moved between
			// 50 and 200, so the cab rolls with the drag but doesn't jump to the pointer.
			TestHost.drag(onStage(loc, cab), onStage(loc, cab + new Vector2(150, 0)));
			TestHost.waitTicks(10);
			Assert.InRange(TestHost.run(() => car.cabEntity.body.worldCenter.X), cab.X + 50, cab.X + 200);
			var tip = TestHost.run(() => car.arrowParts[2].body.worldCenter);
			// The tip's rotation before the drag is the upright reference.
			float upright = TestHost.run(() => car.arrowParts[2].body.boxRotation);
			// Dragging the tip 150 left must lower its boxRotation by more than 0.1, so the ladder
			// leans.
			TestHost.drag(onStage(loc, tip), onStage(loc, tip + new Vector2(-150, 0)));
			TestHost.waitTicks(10);
			Assert.True(TestHost.run(() => upright - car.arrowParts[2].body.boxRotation) > 0.1f);
			// the parts slide along the ladder, so it stays long and upright
			Assert.True(TestHost.run(() => car.arrowParts[0].body.worldCenter.Y - car.arrowParts[2].body.worldCenter.Y) > 250);
			Assert.Equal(GameState.ACTIVE, loc.gameState);
		}

		[Fact]
		public void aMotorTurnsItsBodyAndADraggedTouchJointTurnsItAndHoldsItThere() {
			var loc = play(1, 6);
			// Among the level's revolute joints, exactly one must have its motor on and one off,
			// or Single throws.
			var joints = TestHost.run(() => loc.world.boxWorld.JointList.OfType<RevoluteJoint>().ToList());
			Body motorBody = joints.Single(it => it.MotorEnabled).BodyB, touchBody = joints.Single(it => !it.MotorEnabled).BodyB;
			float motorAngle = TestHost.run(() => motorBody.Rotation), touchAngle = TestHost.run(() => touchBody.Rotation);
			// Takes (190, 15) in the touch body's frame, scales it to physics units, turns it into
			// a world point and scales it back. The result is a grab point near the body's end, in
			// display units.
			var end = TestHost.run(() => loc.world.fromBoxVector(touchBody.GetWorldPoint(loc.world.toBoxVector(new Vector2(190, 15)))));
			TestHost.drag(onStage(loc, end), onStage(loc, end + new Vector2(0, 150)));
			// While the drag took place the motor body turned by more than 0.3 on its own.
			Assert.True(TestHost.run(() => Math.Abs(motorBody.Rotation - motorAngle)) > 0.3f);
			float turned = TestHost.run(() => touchBody.Rotation);
			Assert.True(Math.Abs(turned - touchAngle) > 0.1f);
			TestHost.waitTicks(30);
			// Thirty ticks after the drag the angle must be exactly the same, so the touch joint
			// holds the body where it was let go.
			Assert.Equal(turned, TestHost.run(() => touchBody.Rotation));
		}

		[Fact]
		public void aMotorSliderRunsToTheEndOfItsRailAndBackWhileATouchSliderStaysOnItsRail() {
			// the join prompt of a level 7 was already shown here: it would pause the level
			var data = Application.instance.data;
			// Saves the two fields and sets them to (7, 1). The finally block restores them so
			// later tests see the saved values.
			var shown = TestHost.run(() => (data.lastLevelJoinFaceebookDialog, data.lastPackJoinFaceebookDialog));
			TestHost.run(() => (data.lastLevelJoinFaceebookDialog, data.lastPackJoinFaceebookDialog) = (7, 1));
			try {
				var loc = play(1, 7);
				var joints = TestHost.run(() => loc.world.boxWorld.JointList.OfType<PrismaticJoint>().ToList());
				// BodyA of the prismatic joint with its motor on and BodyA of the one without.
				Body motor = joints.Single(it => it.MotorEnabled).BodyA, touch = joints.Single(it => !it.MotorEnabled).BodyA;
				var touchAt = TestHost.run(() => touch.Position);
				var railStart = elementAt(loc, "joint_prismatic_motor").X;
				// The motor body must reach the rail start, the motor element's configured x,
				// within 6. Within 1 more it must be over 5 past it, so it turns back at the
				// rail's end.
				Assert.True(StartTests.waitFor(() => loc.world.fromBoxVector(motor.WorldCenter).X < railStart + 1, 6));
				Assert.True(StartTests.waitFor(() => loc.world.fromBoxVector(motor.WorldCenter).X > railStart + 5, 1));
				// All that time the touch slider may not have moved more than 0.01 physics units.
				Assert.True(TestHost.run(() => Vector2.Distance(touchAt, touch.Position)) < 0.01f);
			} finally {
				TestHost.run(() => (data.lastLevelJoinFaceebookDialog, data.lastPackJoinFaceebookDialog) = shown);
			}
		}

		[Fact]
		public void propsStandOrFallAndBackgroundsAndDecorationsShowOnTheirLayers() {
			var loc = play(1, 1);
			// The back layer must hold at least four children.
			Assert.True(TestHost.run(() => loc.backLayer.numChildren) >= 4);
			Assert.Contains(TestHost.run(() => loc.frontElementsLayer.children.OfType<Sprite>().Select(it => it.resource).ToList()), it => it == LocBundle.picture1);
			Assert.Contains(TestHost.run(() => loc.floorLayer.children.OfType<Sprite>().Select(it => it.resource).ToList()), it => it == LocBundle.blob4);
			// Finds each prop's body 10 right of and 10 below its configured point. Single throws
			// unless exactly one body is there.
			var tin = TestHost.run(() => loc.world.getBodiesUnderPoint(elementAt(loc, "tin_1") + new Vector2(10, 10)).Single());
			var box = TestHost.run(() => loc.world.getBodiesUnderPoint(elementAt(loc, "box_wood") + new Vector2(10, 10)).Single());
			Vector2 tinAt = TestHost.run(() => tin.worldCenter), boxAt = TestHost.run(() => box.worldCenter);
			throwAt(loc, loc.charRed, tinAt, 0.3f);
			TestHost.waitTicks(40);
			// A hit moves the tin more than 5, while the wooden box may not move at all, since
			// exact equality is asserted.
			Assert.True(TestHost.run(() => Vector2.Distance(tin.worldCenter, tinAt)) > 5);
			Assert.Equal(boxAt, TestHost.run(() => box.worldCenter));
		}
	}
}
