/*
 * Lets the player drag a car body with a mouse joint, and welds that body to a hold body whenever
 * it is not being dragged. onInitialize subscribes to touch events at the subclass's priority and
 * welds at once. A touch that begins inside the area starts a drag; each update then raises the
 * force, follows the touch and removes the weld. On touch end the mouse joint is removed, and the
 * next update welds again. Subclasses choose the dragged body, hold body, touch area and priority.
 */
using Lightomania.Utils;
using Lightomania.Location.Abstracts;
using Lightomania.Physics.Joints;
using Lightomania.Location.Input;
using Lightomania.Bundles;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using Lightomania.Physics.Collision;
using Lightomania.Location.Data;
using RallaTo.Common.Utils;
using Microsoft.Xna.Framework.Input.Touch;
using RallaTo.Engine.Resources;

namespace Lightomania.Location.Elements.Car
{
	abstract class CarTouchControllerBase : LocController
	{
		private readonly float _maxMouseForce;
		private PhysicsMouseJoint _joint;
		private PhysicsWeldJoint _holdJoint;
		protected readonly CarEntity entity;
		protected LocInputListener input;
		private bool _isDragged;
		private float _mouseForce;
		protected SoundResource touchSound;

		protected abstract bool isTouchInArea ();

		protected abstract PhysicsBody GetBody ();

		protected abstract PhysicsBody GetHoldBody ();

		protected abstract int GetTouchPriority ();

		protected CarTouchControllerBase (CarEntity entity, int maxMouseForce, SoundResource touchSound = null)
		{
			_maxMouseForce = maxMouseForce;
			this.touchSound = touchSound;
			this.entity = entity;
		}

		protected override void onInitialize ()
		{
			isUpdatable = true;
			loc.revoluteCount++;
			input = loc.input.getListener (GetTouchPriority ());
			input.touchBeginEvent += onTouchBegin;
			input.touchEndEvent += onTouchEnd;
			hold ();
		}

		protected override void onDispose ()
		{
			input.touchBeginEvent -= onTouchBegin;
			input.touchEndEvent -= onTouchEnd;
		}

		protected override void onUpdate ()
		{
			// While dragging, the joint is updated first and the weld is then removed.
			if (_isDragged) {
				updateDrag ();
				unHold ();
			} else {
				hold ();
			}
		}

		private void onTouchBegin (TouchLocation obj)
		{
			if (!isTouchInArea ()) {
				return;
			}

			startDrag ();
			_isDragged = true;
			if (touchSound != null) {
                SoundHelper.playShort (touchSound, false, -1);
			}
		}

		private void onTouchEnd (TouchLocation obj)
		{
			if (!_isDragged) {
				return;
			}

			stopDrag ();
			_isDragged = false;
		}

		private void startDrag ()
		{
			input.swallow = true;
			loc.totalRevolutePressed++;
			_mouseForce = _maxMouseForce;
			// The mouse joint starts at the current touch position on the body from GetBody.
			_joint = new PhysicsMouseJoint (loc.world, GetBody (), input.touchPosition);
			setMouseForce (_mouseForce);
			addComponent (_joint);
			loc.dispatchCarTouchEvent ();
		}

		private void stopDrag ()
		{
			loc.totalRevolutePressed--;
			removeComponent (_joint);
		}

		private void updateDrag ()
		{
			_mouseForce = calculateDragForce ();
			setMouseForce (_mouseForce);
			_joint.worldAnchorB = input.touchPosition;
		}

		private void setMouseForce (float force)
		{
			// The force is multiplied by body mass, so the constructor value acts per unit of
			// mass.
			_joint.maxForce = (force * GetBody ().mass);
		}

		protected virtual float calculateDragForce ()
		{
			// When the middle luft value exceeds 0.01, the force drops to 0 and then climbs by 400
			// per update. With a max of 25000 it goes 0, 400, … 24800, then 25200, and it stays at
			// 25200.
			if (entity.luftHandler.geMiddleLuft (2) > 0.01) {
				_mouseForce = 0;
			}
			if (_mouseForce < _maxMouseForce) {
				return _mouseForce + 400;
			}

			return _mouseForce;
		}

		protected virtual void hold ()
		{
			// This guard keeps at most one weld joint.
			if (_holdJoint != null) {
				return;
			}
			addComponent (_holdJoint = new PhysicsWeldJoint (loc.world, GetHoldBody (), GetBody (), new Vector2 (), new Vector2 ()));
		}

		protected virtual void unHold ()
		{
			if (_holdJoint == null) {
				return;
			}
			removeComponent (_holdJoint);
			_holdJoint = null;
		}
	}
}
