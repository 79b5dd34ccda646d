/*
 * Touch control for the car cab, held against the world ground body. Holding makes the cab static
 * and releasing makes it dynamic again, and the drag force is fixed at 30000 whatever maximum was
 * passed in.
 */
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;

namespace Lightomania.Location.Elements.Car
{
	internal class CabTouchController : CarTouchControllerBase
	{
		public CabTouchController(CarEntity entity, int maxMouseForce = 30000, SoundResource dragSound = null) : base(entity, maxMouseForce, dragSound) { }

		protected override bool isTouchInArea()
		{
			// The area is a 200 by 100 rectangle centred on the cab's truncated world centre. For
			// example, a centre of (300, 400) covers x 200 to 399 and y 350 to 449, since Contains
			// excludes the right and bottom edges.
			Rectangle touchArea = new Rectangle((int)GetBody().worldCenter.X - 100, (int)GetBody().worldCenter.Y - 50, 200, 100);
			return touchArea.Contains((int)input.touchPosition.X, (int)input.touchPosition.Y);
		}

		protected override PhysicsBody GetBody()
		{
			return entity.cabEntity.body;
		}

		protected override PhysicsBody GetHoldBody()
		{
			return loc.world.groundBody;
		}

		protected override int GetTouchPriority()
		{
			return 12;
		}

		protected override void hold()
		{
			GetBody().type = BodyType.Static;
		}

		protected override void unHold()
		{
			GetBody().type = BodyType.Dynamic;
		}

		protected override float calculateDragForce()
		{
			return 30000;
		}

	}
}
