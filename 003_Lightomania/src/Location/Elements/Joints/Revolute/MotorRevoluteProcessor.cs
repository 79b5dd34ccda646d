/*
 * Builds a revolute joint like its base, then turns on the joint motor, attaches a sound state and
 * gives a sticky body its rotation point.
 */
using RallaTo.Engine.Resources;
using Lightomania.Location.Elements.Sticky;

namespace Lightomania.Location.Elements.Joints.Revolute
{
    class MotorRevoluteProcessor : RevoluteProcessor
    {
        const int SPEED = 20;

        public MotorRevoluteProcessor(SpriteResource resource)
            : base(resource)
        {
            
        }


        public override void process(ElementType data)
        {
            base.process(data);
            joint.motorEnabled = true;
            joint.maxMotorTorque = 10000;
            // The flip flag picks the direction: unflipped elements turn at -20, flipped ones at
            // 20.
            joint.motorSpeed = data.f != true ? -SPEED : SPEED;
            entity.addComponent(new MotorRevoluteState(joint));

            // Only a body owned by a StickyEntity gets the joint position as its rotation point.
            StickyEntity stickyEntity = cachedBody.parent as StickyEntity;
            if (stickyEntity != null)
                stickyEntity.rotationPoint = jointPosition;
        }
    }
}
