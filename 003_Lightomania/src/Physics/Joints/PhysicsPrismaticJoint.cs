/*
 * Wraps an engine prismatic joint, which lets two bodies slide along one axis. It exposes the
 * joint's limits, translation and motor in world units through the PhysicsWorld conversions.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Physics.Joints
{
    class PhysicsPrismaticJoint : PhysicsJoint
    {
        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public PhysicsPrismaticJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Vector2 anchorA, Vector2 anchorB, Vector2 axis, bool useWorld = false)
            :base(world)
        {
            // The anchors are converted to engine units but the axis is passed unchanged. useWorld
            // is handed to the engine to say whether the anchors are world points or local points.
            physicsJoint = new PrismaticJoint(bodyA.boxBody, bodyB.boxBody, world.toBoxVector(anchorA), world.toBoxVector(anchorB), axis, useWorld);
        }
        #endregion Constructors

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public PrismaticJoint boxJoint { get { return (PrismaticJoint)physicsJoint; } }

        /// <summary>
        /// The limits only take effect while this is true; upperLimit and lowerLimit below are the
        /// bounds it enables, in world units.
        /// </summary>
        public bool limitEnabled { get { return boxJoint.LimitEnabled; }  set { boxJoint.LimitEnabled = value; } }

        public float upperLimit { get { return world.fromBoxUnit(boxJoint.UpperLimit); } set { boxJoint.UpperLimit = world.toBoxUnit(value); } }
        public float lowerLimit { get { return world.fromBoxUnit(boxJoint.LowerLimit); } set { boxJoint.LowerLimit = world.toBoxUnit(value); } }
        public float jointTranslation { get { return world.fromBoxUnit(boxJoint.JointTranslation); } }

        public bool motorEnabled { get { return boxJoint.MotorEnabled; } set { boxJoint.MotorEnabled = value; } }
        public float motorSpeed { get { return world.fromBoxUnit(boxJoint.MotorSpeed); } set { boxJoint.MotorSpeed = world.toBoxUnit(value); } }
        /// <summary>
        /// motorForce and maxMotorForce read and write the same engine value, MaxMotorForce.
        /// </summary>
        public float motorForce { get { return world.fromBoxUnit(boxJoint.MaxMotorForce); } set { boxJoint.MaxMotorForce = world.toBoxUnit(value); } }
        public float maxMotorForce { get { return world.fromBoxUnit(boxJoint.MaxMotorForce); } set { boxJoint.MaxMotorForce = world.toBoxUnit(value); } }
        #endregion Public Accessor/Mutators methods
    }
}
