/*
 * Records a touch position together with integer frame and id values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input {
	public struct LocInputState {

		public Vector2 touchPosition;
		public int frame;
		public int id;

	}

}
