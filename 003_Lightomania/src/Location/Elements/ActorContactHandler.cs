/*
 * Connects an actor handler to the world's contact events for one pair of physics tags. Activating
 * it through the inherited isActive subscribes onContact and onSeparation to the listener looked
 * up by entityTag and contactTag, and deactivating unsubscribes them. Subclasses override the two
 * callbacks and use the find helpers to tell which side of a contact is the handled entity.
 */
using RallaTo.Engine.Core;
using FarseerPhysics.Dynamics;
using Lightomania.Location.Abstracts;
using Lightomania.Physics;
using Lightomania.Physics.Collision;

namespace Lightomania.Location.Elements
{
	internal class ActorContactHandler : ActorHandler
	{
		protected string contactTag;
		protected PhysicsEntity physicsEntity;
		protected string entityTag;
		
		public ActorContactHandler(PhysicsEntity entity, string entityTag, string contactTag) : base(entity)
		{
			this.contactTag = contactTag;
			this.entityTag = entityTag;
			physicsEntity = entity;
		}
		
		protected PhysicsBody findContactBody(PhysicsContact contact)
		{
			// Returns whichever contact body is not this entity's body: when body1 is the entity's
			// body, body2 is returned, otherwise body1.
			return physicsEntity.body != contact.body1 ? contact.body1 : contact.body2;
		}

		protected Fixture findContactFixture(PhysicsContact contact)
		{
			PhysicsBody body = findContactBody(contact);
			// Compares the other body with fixture A's body to return the fixture on the other
			// side. findActorContactFixture below runs the same test with the result swapped to
			// get this entity's own fixture.
			Fixture fixture = body.boxBody != contact.boxContact.FixtureA.Body ? contact.boxContact.FixtureB : contact.boxContact.FixtureA;
			return fixture;
		}

		protected Fixture findActorContactFixture(PhysicsContact contact)
		{
			PhysicsBody body = findContactBody(contact);
			Fixture fixture = body.boxBody != contact.boxContact.FixtureA.Body ? contact.boxContact.FixtureA : contact.boxContact.FixtureB;
			return fixture;
		}
		
		protected override void addListeners()
		{
			loc.world.getContactListener(entityTag, contactTag).onContact += onContact;
			loc.world.getContactListener(entityTag, contactTag).onSeparation += onSeparation;
		}
		
		protected override void removeListeners()
		{
			// Unsubscribing only takes effect if getContactListener returns the same listener
			// object that addListeners subscribed to.
			loc.world.getContactListener(entityTag, contactTag).onContact -= onContact;
			loc.world.getContactListener(entityTag, contactTag).onSeparation -= onSeparation;
		}
		
		protected virtual void onContact(PhysicsContact contact){}
		protected virtual void onSeparation(PhysicsContact contact){}
	}
}
