/*
 * Wraps an engine revolute joint, a shared pivot between two bodies, with motor speed and torque
 * converted between world and engine units. One constructor builds the joint through the engine's
 * joint factory from a single anchor; the other builds it from one anchor on each body.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using FarseerPhysics.Factories;

namespace Lightomania.Physics.Joints
{
    class PhysicsRevoluteJoint : PhysicsJoint
    {
        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public PhysicsRevoluteJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Vector2 anchor)
            :base(world)
        {
            // The factory is given the engine world, unlike the other constructor. If it has
            // already added the joint there, the base initialize's joint list check keeps it from
            // being added again.
            physicsJoint = JointFactory.CreateRevoluteJoint(world.boxWorld, bodyA.boxBody, bodyB.boxBody, world.toBoxVector(anchor));
        }

        /// <summary>
        /// Anchors are local points of each body, as its callers give them.
        /// </summary>
        public PhysicsRevoluteJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Vector2 anchorA, Vector2 anchorB)
            :base(world)
        {
            physicsJoint = new RevoluteJoint(bodyA.boxBody, bodyB.boxBody, world.toBoxVector(anchorA), world.toBoxVector(anchorB),false);
        }
        #endregion Constructors

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public RevoluteJoint boxJoint { get { return (RevoluteJoint)physicsJoint; } }

        public bool motorEnabled { get { return boxJoint.MotorEnabled; } set { boxJoint.MotorEnabled = value; } }
        public float motorSpeed { get { return world.fromBoxUnit(boxJoint.MotorSpeed); } set { boxJoint.MotorSpeed = world.toBoxUnit(value); } }
        /// <summary>
        /// motorTorque and maxMotorTorque both map to the engine's MaxMotorTorque.
        /// </summary>
        public float motorTorque { get { return world.fromBoxUnit(boxJoint.MaxMotorTorque); } set { boxJoint.MaxMotorTorque = world.toBoxUnit(value); } }
        public float maxMotorTorque { get { return world.fromBoxUnit(boxJoint.MaxMotorTorque); } set { boxJoint.MaxMotorTorque = world.toBoxUnit(value); } }
        #endregion Public Accessor/Mutators methods
    }
}
