/*
 * Wraps an engine distance joint between two bodies, converting anchors and length between world
 * units and engine units through the PhysicsWorld. The base class adds the joint to the engine
 * world on initialize.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Physics.Joints
{
    class PhysicsDistanceJoint : PhysicsJoint
    {

        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public PhysicsDistanceJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB,Vector2 anchorA, Vector2 anchorB)
            :base(world)
        {
            // Both anchors are converted to engine units first, and the final false tells the
            // engine they are local points of each body rather than world points.
            physicsJoint = new DistanceJoint(bodyA.boxBody, bodyB.boxBody, world.toBoxVector(anchorA), world.toBoxVector(anchorB), false);
        }
        #endregion Constructors

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public DistanceJoint boxJoint { get { return (DistanceJoint)physicsJoint; } }

        /// <summary>
        /// Frequency is in hertz and is passed through without the length conversion.
        /// </summary>
        public float frequency { get { return boxJoint.Frequency; } set { boxJoint.Frequency = value; } }
        /// <summary>
        /// Both directions go through the world's unit conversion, so callers work only in world
        /// units.
        /// </summary>
        public float length { get { return world.fromBoxUnit(boxJoint.Length); } set { boxJoint.Length = world.toBoxUnit(value); } }
        #endregion Public Accessor/Mutators methods

    }
}
