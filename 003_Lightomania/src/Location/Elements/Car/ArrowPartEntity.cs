/*
 * Physics entity for one car arrow part; its arrowListener must be set before CarActiveState
 * subscribes to it.
 */
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Car
{
	internal class ArrowPartEntity:PhysicsEntity
	{

		public CarCollisionListener arrowListener;

		public ArrowPartEntity()
		{
		}
	}
}
