/*
 * Wraps an engine fixed mouse joint that pulls one body toward a target point. The target is given
 * in world units, and maxForce is converted between world and engine units.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Physics.Joints
{
    class PhysicsMouseJoint : PhysicsJoint
    {
        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public PhysicsMouseJoint(PhysicsWorld world, PhysicsBody body, Vector2 anchor)
            :base(world)
        {
            // Only one body is needed. The anchor is converted to engine units before the joint is
            // built, and the base class adds the joint to the world on initialize.
            physicsJoint = new FixedMouseJoint(body.boxBody, world.toBoxVector(anchor));
        }
        #endregion Constructors

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public FixedMouseJoint boxJoint { get { return (FixedMouseJoint)physicsJoint; } }

        public float maxForce { get { return world.fromBoxUnit(boxJoint.MaxForce); } set { boxJoint.MaxForce = world.toBoxUnit(value); } }
        #endregion Public Accessor/Mutators methods

    }
}
