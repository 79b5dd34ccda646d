/*
 * Base for the joint wrappers. A subclass constructor builds the engine joint into physicsJoint,
 * initialize adds it to the engine world, and dispose removes it. The accessors read and write the
 * engine joint through the PhysicsWorld's unit and vector conversions and map engine bodies back
 * to their PhysicsBody wrappers.
 */
using RallaTo.Engine.Core;
using System;
using FarseerPhysics.Dynamics.Joints;

namespace Lightomania.Physics.Joints
{
    /// <summary>
    /// Base class for Joints.
    /// </summary>
    public class PhysicsJoint : Component
    {
        #region Fields
        /*=======================================================================================
        * PROTECTED VARIABLES
        * ====================================================================================*/
        protected PhysicsWorld world;
        /// <summary>
        /// This constructor leaves it null. Each subclass here assigns it in its own constructor
        /// body, which runs after the base constructor, so it is set before initialize or any
        /// accessor uses it.
        /// </summary>
        protected Joint physicsJoint;
        #endregion Fields

        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        protected PhysicsJoint(PhysicsWorld world)
        {
            this.world = world;
        }
        #endregion Constructors

        #region Protected methods
        protected override void onInitialize()
        {
            // Skips the add when the joint is already in the world's joint list, so a joint placed
            // there during construction is not added a second time.
            if (!world.boxWorld.JointList.Contains(physicsJoint))
            {
                world.boxWorld.AddJoint(physicsJoint);
            }
        }

        protected override void onDispose()
        {
            world.boxWorld.RemoveJoint(physicsJoint);
        }
        #endregion Protected methods

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public Microsoft.Xna.Framework.Vector2 worldAnchorA
        {
            get
            {
                return world.fromBoxVector(physicsJoint.WorldAnchorA);
            }
        }

        public Microsoft.Xna.Framework.Vector2 worldAnchorB
        {
            get
            {
                return world.fromBoxVector(physicsJoint.WorldAnchorB);
            }

            set
            {
                physicsJoint.WorldAnchorB = world.toBoxVector(value);
            }
        }

        public PhysicsBody bodyA
        {
            get
            {
                // Expects each engine body's UserData to hold its PhysicsBody wrapper; the cast
                // fails otherwise.
                return (PhysicsBody)physicsJoint.BodyA.UserData;
            }
        }

        public PhysicsBody bodyB
        {
            get
            {
                return (PhysicsBody)physicsJoint.BodyB.UserData;
            }
        }

        public Microsoft.Xna.Framework.Vector2 reactionForce
        {
            get
            {
                // The argument is the inverse time step that scales the joint's stored impulse;
                // here it is 1.
                return world.fromBoxVector(physicsJoint.GetReactionForce(1.0f));
            }
        }

        public Joint baseBoxJoint { get { return physicsJoint; } }
        #endregion Public Accessor/Mutators methods
    }
}
