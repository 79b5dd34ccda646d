/*
 * Base state for car actors; it exposes the owning actor cast to CarEntity, and the cast throws if
 * the parent is another type.
 */
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.Car
{
	class CarState:ActorState
	{
		public CarEntity carEntity { get { return (CarEntity)parent; } }
	}
}
