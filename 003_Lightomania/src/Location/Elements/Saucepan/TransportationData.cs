/*
 * Groups a physics body, an impulse vector and an integer timeToExecute.
 */
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Saucepan {
	struct TransportationData {

		public PhysicsBody body;
		public Vector2 impulse;
		public int timeToExecute;

	}

}
