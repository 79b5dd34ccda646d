/*
 * Lets a developer drag physics bodies with the cursor. A press over a fixture joins the hit body
 * to the cursor point, each update moves the joint's target to follow the cursor, and the next
 * press or release removes the joint. Cursor positions go from stage space to the location's local
 * space and then to physics-world units before any hit test or anchor change.
 */
using RallaTo.Display;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Debug.FarseerPhysics {
	class PhysicsDebugController : LocController {
		private FixedMouseJoint _fixedMouseJoint;

		public PhysicsDebugController() {
		}

		override protected void onInitialize() {
			isUpdatable = true;

			Stage.input.pressEvent += onStagePressEvent;
			Stage.input.releaseEvent += onStagePressEvent;
		}

		override protected void onDispose() {
			Stage.input.pressEvent -= onStagePressEvent;
			Stage.input.releaseEvent -= onStagePressEvent;
			base.onDispose();
		}

		override protected void onUpdate() {
			if (_fixedMouseJoint != null) {
				Vector2 boxVector = loc.world.toBoxVector(loc.globalToLocal(Stage.input.cursorPosition));
				_fixedMouseJoint.WorldAnchorB = boxVector;
			}
		}

		private void onStagePressEvent() {
			Vector2 boxVector = loc.world.toBoxVector(loc.globalToLocal(Stage.input.cursorPosition));
			if (_fixedMouseJoint == null) {
				Fixture selectedFixture = loc.world.boxWorld.TestPoint(boxVector);
				if (selectedFixture != null) {
					Body body = selectedFixture.Body;

					_fixedMouseJoint = new FixedMouseJoint(body, boxVector);
					// The force limit grows with the body's mass, so heavy and light bodies follow
					// at a similar rate; a mass of 2 allows 2000.
					_fixedMouseJoint.MaxForce = 1000f * body.Mass;
					loc.world.boxWorld.AddJoint(_fixedMouseJoint);
					body.Awake = true;
					return;
				}
			}
			if (_fixedMouseJoint != null) {
				loc.world.boxWorld.RemoveJoint(_fixedMouseJoint);
				_fixedMouseJoint = null;
			}
			if (_fixedMouseJoint != null) {
				_fixedMouseJoint.WorldAnchorB = boxVector;
			}
		}
	}
}
