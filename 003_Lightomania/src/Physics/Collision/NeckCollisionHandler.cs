/*
 * Relays contact events from every body joined to a given body, directly or through other bodies,
 * as game-level events. On initialization the handler walks the joint graph from the body's
 * Farseer body, then subscribes to collision and separation on each body it found. Disposal
 * unsubscribes the same list. Each callback wraps the raw Farseer data in a PhysicsContact or
 * PhysicsBodySeparation. Reading body1 or body2 on these wrappers requires that body's UserData to
 * be a PhysicsBody.
 */
using System;
using System.Collections.Generic;
using RallaTo.Engine.Core;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using RallaTo.Common.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.Physics.Collision
{
    public class PhysicsBodySeparation
    {
        /// <summary>
        /// The two fixtures that stopped touching, in the order the separation callback passed
        /// them.
        /// </summary>
        private readonly Fixture _fixture1;
        private readonly Fixture _fixture2;

        public PhysicsBodySeparation(Fixture fixture1, Fixture fixture2)
        {
            _fixture1 = fixture1;
            _fixture2 = fixture2;
        }

        public PhysicsBody body1
        {
            get
            {
                // Resolved from the fixture's body UserData on each read; the cast throws if that
                // value is not a PhysicsBody.
                return (PhysicsBody)_fixture1.Body.UserData;
            }
        }

        public PhysicsBody body2
        {
            get
            {
                return (PhysicsBody)_fixture2.Body.UserData;
            }
        }
    }

    public class PhysicsContact
    {
        public PhysicsContact(Contact boxContact)
        {
            this.boxContact = boxContact;
        }

        /// <summary>
        /// The properties below read this live contact on each access rather than a snapshot taken
        /// at construction.
        /// </summary>
        public Contact boxContact { get; private set; }

        public PhysicsBody body1
        {
            get
            {
                // Uses the contact's own fixture order, not the callback's arguments, so this
                // class does not fix which side belongs to the watched chain.
                return (PhysicsBody) boxContact.FixtureA.Body.UserData;
            }
        }

        public PhysicsBody body2
        {
            get
            {
                return (PhysicsBody) boxContact.FixtureB.Body.UserData;
            }
        }

        public Vector2 normalPoint
        {
            get
            {
                // Returned as stored in the manifold, without the conversion that localPoint
                // applies.
                return boxContact.Manifold.LocalNormal; 
            }
        }

        public Vector2 localPoint
        {
            get
            {
                // Converted through body1's world, so it depends on body1 resolving to a
                // PhysicsBody.
                return body1.world.fromBoxVector(boxContact.Manifold.LocalPoint);
            }
        }

        public bool isTouching
        {
            get
            {
                return boxContact.IsTouching;
            }
        }
    }

    class NeckCollisionHandler:Component
    {
        public event Action<PhysicsContact> collisionEvent;
        public event Action<PhysicsBodySeparation> separationEvent;

        private readonly PhysicsBody _body;

        /// <summary>
        /// Every body reached through joints, the root included; the same list drives both
        /// subscription and unsubscription.
        /// </summary>
        private List<Body> _bodies = new List<Body>();

        public NeckCollisionHandler(PhysicsBody body):base()
        {
            _body = body;
        }

        protected override void onInitialize()
        {
            // A null joint means no edge is skipped at the root.
            fillBodyList(null, _body.boxBody);

            foreach (Body body in _bodies)
            {
                body.OnCollision += onCollision;
                body.OnSeparation += onSeparation;
            }
        }

        protected override void onDispose()
        {
            foreach (Body body in _bodies)
            {
                body.OnCollision -= onCollision;
                body.OnSeparation -= onSeparation;
            }
        }

        private bool onCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            EventUtil.dispatch(collisionEvent, new PhysicsContact(contact));

            // Returning true lets Farseer keep the contact; returning false would cancel this
            // collision.
            return true;
        }

        private void onSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            EventUtil.dispatch(separationEvent, new PhysicsBodySeparation(fixtureA, fixtureB));
        }

        /// <summary>
        /// Depth-first walk over the joint graph. The joint just crossed is skipped so the walk
        /// does not step straight back. A body reached by two paths is added and subscribed once.
        /// </summary>
        private void fillBodyList(FarseerPhysics.Dynamics.Joints.Joint joint, Body body)
        {
            if (_bodies.Contains(body))
            {
                return;
            }

            _bodies.Add(body);

            // JointList is a linked list of the edges touching this body, one per joint.
            for (FarseerPhysics.Dynamics.Joints.JointEdge edge = body.JointList; edge != null; edge = edge.Next)
            {
                if(joint != edge.Joint)
                {
                    fillBodyList(edge.Joint, getJointOther(edge.Joint, body));
                }
            }
        }

        private Body getJointOther(FarseerPhysics.Dynamics.Joints.Joint joint, Body body)
        {
            // Returns the end of the joint that is not body; for a joint between A and B, passing
            // A yields B.
            return joint.BodyA != body ? joint.BodyA : joint.BodyB;
        }
    }
}
