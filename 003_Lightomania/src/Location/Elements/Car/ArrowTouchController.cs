/*
 * Touch control for the car's arrow. A touch counts only inside the body of arrow part 2, so the
 * car needs at least three arrow parts. Dragging is held against the cab body with a default force
 * of 25000.
 */
using RallaTo.Engine.Resources;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Car
{
	internal class ArrowTouchController : CarTouchControllerBase
	{
		public ArrowTouchController(CarEntity entity, int mouseForce = 25000, SoundResource touchSound = null) : base(entity, mouseForce, touchSound) { }

		protected override bool isTouchInArea()
		{
			return GetBody().containsPoint(input.touchPosition);
		}

		protected override PhysicsBody GetBody()
		{
			return entity.arrowParts[2].body;
		}

		protected override PhysicsBody GetHoldBody()
		{
			return entity.cabEntity.body;
		}

		protected override int GetTouchPriority()
		{
			return 11;
		}

	}
}
