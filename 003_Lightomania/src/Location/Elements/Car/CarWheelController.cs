/*
 * Spins a wheel sprite each update from how far the cab's prismatic joint has slid.
 */
using RallaTo.Display;
using Lightomania.Location.Abstracts;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Car
{
    internal class CarWheelController : LocController
    {
        private readonly Sprite _content;
        private readonly PhysicsPrismaticJoint _joint;              

        public CarWheelController(Sprite content, PhysicsPrismaticJoint joint)
        {
            _content = content;
            _joint = joint;
        }

        protected override void onInitialize()
        {
            isUpdatable = true;
        }



        protected override void onUpdate()
        {
            // A translation of 31.4 gives a rotation of -3.14, one tenth with the sign flipped.
            _content.rotation = -_joint.jointTranslation / 10f;
        }
    }
}
