/*
 * Switches the lamp's frame-animated renderer between its two looks: turnOn jumps to the first
 * frame and turnOff to the last.
 */
using RallaTo.Display.Utils;

using RallaTo.Display;
using Lightomania.Location.Abstracts;


namespace Lightomania.Location.Elements.Lamp
{
    class LampState: PhysicsEntityState
    {
        public LampState()
        {
        }

        public void turnOn()
        {
            AnimationUtil.gotoFirstFrame(physicsEntity.renderer as IFrameAnimable);
        }

        public void turnOff()
        {
            AnimationUtil.gotoLastFrame(physicsEntity.renderer as IFrameAnimable);
        }
    }
}
