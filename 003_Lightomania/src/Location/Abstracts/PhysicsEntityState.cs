/*
 * Actor state whose parent is exposed as a PhysicsEntity; the cast throws for any other parent
 * type.
 */
using Lightomania.Location.Elements;

namespace Lightomania.Location.Abstracts
{
	public abstract class PhysicsEntityState : ActorState
	{
		protected PhysicsEntityState()
		{
		}

		public PhysicsEntity physicsEntity
		{
			get { return (PhysicsEntity)parent; }
		}
	}
}
