/*
 * Given one entity in a two-body contact, these helpers find the other body and pick out either
 * the other body's fixture or the entity's own fixture.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Lightomania.Location.Elements;
using Lightomania.Physics;
using Lightomania.Physics.Collision;


namespace Lightomania.Utils
{
  class ContactUtil
  {
    public static PhysicsBody findContactBody(PhysicsEntity ownerEntity, PhysicsContact contact)
    {
      // Returns whichever of the two bodies is not the owner's: if the owner is body1, body2 is
      // returned.
      return  ownerEntity.body != contact.body1 ? contact.body1 : contact.body2;
    }

    public static Fixture findContactFixture(PhysicsEntity ownerEntity, PhysicsContact contact)
    {
      PhysicsBody contactBody = findContactBody(ownerEntity, contact);
      return contactBody.boxBody != contact.boxContact.FixtureA.Body ? contact.boxContact.FixtureB : contact.boxContact.FixtureA;
    }

    public static Fixture findOwnerContactFixture(PhysicsEntity ownerEntity, PhysicsContact contact)
    {
      PhysicsBody contactBody = findContactBody(ownerEntity, contact);
      return contactBody.boxBody != contact.boxContact.FixtureA.Body ? contact.boxContact.FixtureA : contact.boxContact.FixtureB;
    }
  }
}
