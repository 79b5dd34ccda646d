/*
 * Runs a prismatic joint's motor back and forth: it starts at the given speed and flips direction
 * each time the joint translation reaches a limit.
 */
using RallaTo.Engine.Core;
using Lightomania.Physics.Joints;

namespace Lightomania.Location.Elements.Joints.Prismatic
{
    class PrismaticMotorController : Component
    {
        private readonly PhysicsPrismaticJoint _joint;
        readonly float _speed;

        public PrismaticMotorController(PhysicsPrismaticJoint joint, float speed)
        {
            _joint = joint;
            _speed = speed;
            
        }


        protected override void onInitialize()
        {
            isUpdatable = true;
            _joint.motorEnabled = true;
            _joint.maxMotorForce = 100000;
            _joint.motorSpeed = _speed;
        }

        protected override void onUpdate()
        {
            // Both sides are truncated to int, so a limit counts as reached once the translation
            // shares its integer part; upper limit 120.0 and translation 120.7 both give 120, and
            // speed 20 becomes -20.
            if ((int)_joint.lowerLimit == (int)_joint.jointTranslation)
                _joint.motorSpeed = _speed;

            if ((int)_joint.upperLimit == (int)_joint.jointTranslation)
                _joint.motorSpeed = -_speed;
        }
    }
}
