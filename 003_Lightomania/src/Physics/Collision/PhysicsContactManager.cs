/*
 * Bridges the engine's contact manager to tag-based listeners. The constructor subscribes to its
 * begin and end contact events, and each event walks the listener list, dispatching to every
 * listener that accepts the contact. Callers get a listener for a tag pair from getListener, which
 * creates and appends one the first time, and drop it with removeListener. Listeners are visited
 * in the order they were added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;

namespace Lightomania.Physics.Collision
{
    /// <summary>
    /// Management class for PhysicsContact listeners which will dispatch an event for any contact
    /// </summary>
    public class PhysicsContactManager
    {
        #region Fields
        /*=======================================================================================
        * READ-ONLY FIELDS
        * ====================================================================================*/
        private readonly ContactManager _boxContactManager;

        /*=======================================================================================
        * INSTANCE VARIABLES
        * ====================================================================================*/
        private LinkedList<PhysicsContactListener> _listeners = new LinkedList<PhysicsContactListener>();

        #endregion Fields

        #region Constructors
        /*=======================================================================================
        * CONSTRUCTOR
        * ====================================================================================*/
        public PhysicsContactManager(ContactManager boxContactManager)
        {
            _boxContactManager = boxContactManager;
            // Both handlers are attached here; nothing in this class detaches them.
            _boxContactManager.BeginContact += dispatchBeginContact;
            _boxContactManager.EndContact += dispatchEndContact;
        }
        #endregion Constructors

        #region Public methods
        /*=======================================================================================
        * PUBLIC METHODS
        * ====================================================================================*/
        public PhysicsContactListener getListener(object tagA, object tagB)
        {
            // Lookup is by ordered pair, so getListener(a, b) and getListener(b, a) give two
            // separate listeners, though both accept the same contacts.
            PhysicsContactListener listener = findListener(tagA, tagB);

            if (listener == null)
            {
                _listeners.AddLast(listener = new PhysicsContactListener(tagA, tagB));
            }
            return listener;
        }
        public void removeListener(object tagA, object tagB)
        {
            PhysicsContactListener listener = findListener(tagA, tagB);

            if (listener == null)
            {
                // Removing a pair that was never added throws rather than doing nothing.
                throw new Exception("Couldn't found exception");
            }
            _listeners.Remove(listener);
        }
        #endregion Public Methods

        #region Private methods
        private PhysicsContactListener findListener(Object tagA, Object tagB)
        {
            LinkedListNode<PhysicsContactListener> node = _listeners.First;

            while (node != null)
            {
                PhysicsContactListener listener = node.Value;
                node = node.Next;

                // Equals is called on the stored tags, so a listener's tags must not be null.
                if (listener.tagA.Equals(tagA) && listener.tagB.Equals(tagB))
                {
                    return listener;
                }
            }
            return null;
        }
        private bool dispatchBeginContact(Contact contact)
        {
            LinkedListNode<PhysicsContactListener> node = _listeners.First;

            while (node != null)
            {
                PhysicsContactListener listener = node.Value;
                // The next node is read before the listener runs, so a subscriber that removes
                // this listener through removeListener during its callback does not end the walk,
                // even though LinkedList clears a removed node's Next.
                node = node.Next;

                if (listener.accepts(contact))
                {
                    listener.dispatchBeginContact(contact);
                }
            }
            // The engine's begin-contact handler must return a bool; this one returns true
            // whatever the listeners did.
            return true;
        }
        private void dispatchEndContact(Contact contact)
        {
            LinkedListNode<PhysicsContactListener> node = _listeners.First;

            while (node != null)
            {
                PhysicsContactListener listener = node.Value;
                node = node.Next;

                if (listener.accepts(contact))
                {
                    listener.dispatchEndContact(contact);
                }
            }
        }
        #endregion Private methods
    }
}
