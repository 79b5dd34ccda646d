/*
 * Builds the upright car variant. The three arrow parts are turned 90 degrees and stacked along y,
 * adjacent parts slide along the y axis, and the anchor joint swings between -1.5 and 2. Every
 * part can connect.
 */
using Microsoft.Xna.Framework;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Car
{
    internal class CarProcessorB : CarProcessorBase
    {

        protected override void addTransformToArrowPart(PhysicsEntity part, ElementType data, int index)
        {
            // Index 1 gives 50, index 2 gives 202 and index 3 gives 354, each subtracted from
            // data.y, so the parts sit 152 apart. All of them are shifted 78 along x.
            var dy = (index - 1) * 152 + 50;
            // The PI/2 turn stands the 160-long ladder rectangle upright, matching the (0, 1)
            // slide axis used by the prismatic joints.
            part.rotation = new RallaTo.Engine.Data.Rotation(System.Math.PI / 2);
            part.position = new RallaTo.Engine.Data.Position(data.x + 78, data.y - dy);
        }

        protected override void createArrowAnchorJoint(PhysicsEntity part)
        {
            // The anchor points match variant A; only the angle limits differ.
            var joint = new PhysicsRevoluteJoint(loc.world, part.body, carEntity.cabEntity.body, new Vector2(80, 0), new Vector2(80, -67));
            joint.boxJoint.LimitEnabled = true;
            joint.boxJoint.LowerLimit = -1.5f;
            joint.boxJoint.UpperLimit = 2;
            joint.boxJoint.CollideConnected = true;
            carEntity.joints.Add(joint);
            carEntity.addComponent(joint);
        }

        protected override void createArrowPrismaticJoint(PhysicsEntity partA, PhysicsEntity partB, bool limitEnabled = true)
        {
            var arrowXBasis = new Vector2(0f, 1f);
            var joint = new PhysicsPrismaticJoint(loc.world, partA.body, partB.body, new Vector2(), new Vector2(), arrowXBasis, false);
            joint.limitEnabled = limitEnabled;
            joint.lowerLimit = -155f;
            joint.upperLimit = -10f;
            carEntity.joints.Add(joint);
            partA.addComponent(joint);
        }

        protected override bool isConnectable(int index)
        {
            // Unlike variant A, all three parts are connectable.
            return true;
        }
    }
}
