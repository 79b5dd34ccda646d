/*
 * Drives pack-screen lighting through the step animator base: initializing plays the lamp turn-on
 * animation, and the overridden step hooks switch the global shadow controller to the screen or
 * the start-blick lighting model; turnOff sets the start-blick model directly, with no animation.
 */
using Lightomania.Bundles;
using Lightomania.Location.Controllers;
using Lightomania.Location.Shadow;

namespace Lightomania.UserInterface.LevelsPack
{
    class PackLightingController : StepAnimatorBase
    {
        private readonly GlobalShadowController _shadowController;

        public PackLightingController(GlobalShadowController shadowController)
        {
            _shadowController = shadowController;
        }

        protected override void onInitialize()
        {
            base.onInitialize();
            turnOn();
        }

        protected override void setStep1()
        {
            _shadowController.setLightingModelScreen();
        }

        protected override void setStep2()
        {
            _shadowController.setLightingModelStartBlick();
        }

        public void turnOn()
        {
            playAnimation(StepAnimations.turnOnLamp);
        }

        public void turnOff()
        {
            _shadowController.setLightingModelStartBlick();
        }
    }
}
