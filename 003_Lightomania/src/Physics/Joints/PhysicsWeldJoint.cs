/*
 * Wraps an engine weld joint that fixes two bodies together. It is built either from one anchor
 * local to bodyB or from one world anchor per body.
 */
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Physics.Joints
{
    public class PhysicsWeldJoint : PhysicsJoint
    {
        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public PhysicsWeldJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Vector2 localAnchorB)
            : base(world)
        {
            // Here the anchor is a bodyB-local point in world units. After conversion it goes
            // through bodyB to a world point and back into bodyA's frame, so both local anchors
            // name the same spot when the joint is built.
            localAnchorB = world.toBoxVector(localAnchorB);

            var localAnchorA = bodyA.boxBody.GetLocalPoint(bodyB.boxBody.GetWorldPoint(localAnchorB)); // tan bonito!, es la transformacion de coordenadas al reves :D :D :DD :D :D :D

            this.physicsJoint = new WeldJoint(bodyA.boxBody, bodyB.boxBody, localAnchorA, localAnchorB);
        }

        public PhysicsWeldJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Vector2 anchorA, Vector2 anchorB)
            :base(world)
        {
            // Both anchors are world points, turned into each body's local frame at the bodies'
            // current positions.
            this.physicsJoint = new WeldJoint(bodyA.boxBody, bodyB.boxBody, bodyA.boxBody.GetLocalPoint(world.toBoxVector(anchorA)), bodyB.boxBody.GetLocalPoint(world.toBoxVector(anchorB)));
        }
        #endregion Constructors

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public WeldJoint boxJoint { get { return (WeldJoint)physicsJoint; } }
        public bool collideConnected { get { return physicsJoint.CollideConnected; } set { physicsJoint.CollideConnected = value; } }
        /// <summary>
        /// Read and written as is, with no conversion, like collideConnected above.
        /// </summary>
        public float referenceAngle { get { return boxJoint.ReferenceAngle; } set { boxJoint.ReferenceAngle = value; } }
        #endregion Public Accessor/Mutators methods
    }
}
