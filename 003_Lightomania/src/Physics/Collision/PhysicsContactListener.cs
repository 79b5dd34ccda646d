/*
 * Holds one ordered pair of fixture tags and relays begin and end contact events to its
 * subscribers when a contact's two fixtures carry that pair, in either order. The contact manager
 * keeps a list of these listeners. On each contact it calls accepts and then dispatchBeginContact
 * or dispatchEndContact. Each dispatch wraps the engine contact in a new PhysicsContact before
 * handing it on.
 */
using RallaTo.Common.Utils;
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;

namespace Lightomania.Physics.Collision
{
    /// <summary>
    /// Single listeren for an event of two physics bodies beginning or ending a collision
    /// </summary>
    public class PhysicsContactListener
    {

        #region Fields
        /*=======================================================================================
		* Accessor/Mutators
		* ====================================================================================*/
	    public object tagA { get; private set; }
	    public object tagB { get; private set; }

        /// <summary>
        /// Backing delegates for the events below; keeping them as fields lets the dispatch methods
        /// pass them to EventUtil.dispatch.
        /// </summary>
        private Action<PhysicsContact> __onContact;
        private Action<PhysicsContact> __onSeparation;

        #endregion Fields

        #region Public Events
        public event Action<PhysicsContact> onContact
        {
            add { __onContact += value; }
            remove { __onContact -= value; }
        }
        public event Action<PhysicsContact> onSeparation
        {
            add { __onSeparation += value; }
            remove { __onSeparation -= value; }
        }

        #endregion Public Events

        #region Constructors
        /*=======================================================================================
		* CONSTRUCTORS
		* ====================================================================================*/
        public PhysicsContactListener(Object tagA, Object tagB)
        {
            this.tagA = tagA;
            this.tagB = tagB;
        }
        #endregion Constructors


        #region Public Methods
        public void dispatchBeginContact(Contact contact)
        {

            // A new wrapper is built on every call, whether or not anything is subscribed.
            EventUtil.dispatch(__onContact, new PhysicsContact(contact));
        }
        public void dispatchEndContact(Contact contact)
        {
            EventUtil.dispatch(__onSeparation, new PhysicsContact(contact));
        }

        public bool accepts(Contact contact)
        {
            // Matches in either order: a listener for (player, thorn) accepts a contact whose
            // FixtureA tag is thorn and FixtureB tag is player through the second clause. Each
            // fixture's UserData is cast to FixtureData and its tag is read, so every fixture that
            // touches another while listeners exist needs FixtureData set. Tags are compared with
            // Equals.
            return
                (tagA.Equals(((FixtureData)contact.FixtureA.UserData).tag) && tagB.Equals(((FixtureData)contact.FixtureB.UserData).tag)) ||
                (tagA.Equals(((FixtureData)contact.FixtureB.UserData).tag) && tagB.Equals(((FixtureData)contact.FixtureA.UserData).tag));
        }
        #endregion Public Methods
    }
}
