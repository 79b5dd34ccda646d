/*
 * Builds a prismatic slider like its base, then adds a motor controller that drives the joint at
 * speed 20.
 */
using RallaTo.Engine.Resources;


namespace Lightomania.Location.Elements.Joints.Prismatic
{
    class MotorPrismaticProcessor : PrismaticProcessor
    {
        
        public MotorPrismaticProcessor(SpriteResource resource1, SpriteResource resource2, SpriteResource resource3)
            : base(resource1, resource2, resource3)
        {
        }


        public override void process(ElementType data)
        {
            // Must run first, because it assigns the entity and joint used on the next line.
            base.process(data);
            entity.addComponent(new PrismaticMotorController(joint, 20));
        }
    }
}
