/*
 * Builds the flat car variant. The arrow parts lie along x, adjacent parts slide along the x axis,
 * the anchor joint swings only between -3.5 and 0, and only the index-3 part is connectable.
 */
using Microsoft.Xna.Framework;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Car
{
    internal class CarProcessorA : CarProcessorBase
    {
        protected override void addTransformToArrowPart(PhysicsEntity part, ElementType data, int index)
        {
            // Index 1 gives dx 0, index 2 gives 10 and index 3 gives 20, so the parts sit at
            // data.x, data.x - 10 and data.x - 20, all at data.y + 30.
            var dx = (index - 1) * 10;
            part.position = new RallaTo.Engine.Data.Position(data.x - dx, data.y + 30f);
        }

        protected override void createArrowAnchorJoint(PhysicsEntity part)
        {
            // Pins part 1 to the cab at local point (80, 0) on the part and (80, -67) on the cab.
            // CollideConnected keeps collisions between the two bodies active.
            var joint = new PhysicsRevoluteJoint(loc.world, part.body, carEntity.cabEntity.body, new Vector2(80, 0), new Vector2(80, -67));
            joint.boxJoint.LimitEnabled = true;
            joint.boxJoint.LowerLimit = -3.5f;
            joint.boxJoint.UpperLimit = 0;
            joint.boxJoint.CollideConnected = true;
            carEntity.joints.Add(joint);
            carEntity.addComponent(joint);
        }

        protected override void createArrowPrismaticJoint(PhysicsEntity partA, PhysicsEntity partB, bool limitEnabled = true)
        {
            var arrowXBasis = new Vector2(1f, 0f);
            var joint = new PhysicsPrismaticJoint(loc.world, partA.body, partB.body, new Vector2(), new Vector2(), arrowXBasis, false);
            // Adjacent pairs are held to translations from -155 to -10. The outer pair is created
            // with false, so it slides without limits.
            joint.limitEnabled = limitEnabled;
            joint.lowerLimit = -155f;
            joint.upperLimit = -10f;
            carEntity.joints.Add(joint);
            // The slide joint is registered on partA, whereas the anchor joint goes to the car
            // entity.
            partA.addComponent(joint);
        }

        protected override bool isConnectable(int index)
        {
            return index == 3;
        }
    }
}
