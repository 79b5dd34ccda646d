/*
 * Plays a twisting sound for a motorized revolute joint while it turns. Each update compares the
 * joint angle with the one stored on the previous update, and plays the sound only when the timer
 * ticks, the game is active and the angle changed by more than the epsilon.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Physics.Joints;
using RallaTo.Engine.Core;
using Lightomania.Bundles;
using System;

namespace Lightomania.Location.Elements.Joints.Revolute
{
    class MotorRevoluteState : ActorState
    {
        private readonly PhysicsRevoluteJoint _joint;
        double _jointAngle;
        TimerActivity _timer = new TimerActivity(2500, 100000);

        public MotorRevoluteState(PhysicsRevoluteJoint joint)
        {
            _joint = joint;
        }


        protected override void onInitialize()
        {
            isUpdatable = true;
        }


        protected override void onUpdate()
        {
            if(_timer.tick && loc.gameState == GameState.ACTIVE && Math.Abs(_joint.boxJoint.JointAngle - _jointAngle ) > LocConstants.ZERO_EPSILON)
                SoundHelper.playShort(SoundRes.revolute_always_twists);
            
            // Stored on every update, so the check always compares consecutive updates; the first
            // comparison is against 0.
            _jointAngle = _joint.boxJoint.JointAngle;
        }
    }
}
