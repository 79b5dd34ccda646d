/*
 * Reports character pushes of a tin. The state subscribes to its body's collisions on initialize
 * and unsubscribes on dispose. During game play it reports each collision with a character to the
 * achievements.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char;
using Lightomania.Physics.Collision;

namespace Lightomania.Location.Elements.Tin
{
	internal class TinState : PhysicsEntityState
	{
		public TinState()
		{
		}

		protected override void onInitialize()
		{
			physicsEntity.body.collideDetection = true;
			physicsEntity.body.onCollision += onCollision;
		}

		protected override void onDispose()
		{
			physicsEntity.body.onCollision -= onCollision;
		}

		private void onCollision(PhysicsContact contact)
		{
			if(loc.behaviour!= LocationBehaviour.GAME_PLAY)
				return;

			var entity = findContactEntity(contact);
			if (entity is CharEntity)
			{
				appData.achievements.pushTin();
			}
		}

		private PhysicsEntity findContactEntity(PhysicsContact contact)
		{
			// Returns the parent of whichever contact body is not the tin's own body.
			return (PhysicsEntity)(contact.body1 != physicsEntity.body ? contact.body1.parent : contact.body2.parent);
		}
	}
}
