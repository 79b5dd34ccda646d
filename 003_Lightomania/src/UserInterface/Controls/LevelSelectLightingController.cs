/*
 * Supplies the two lighting steps from ScreenLightingController: a smooth screen model at the
 * current intensity, and a start-blick model.
 */
using RallaTo.Display;
using Lightomania.Location.Shadow;
using System;
using RallaTo.Common.Utils;

namespace Lightomania.UserInterface.Controls
{
    internal class LevelSelectLightingController : ScreenLightingController
    {
        public LevelSelectLightingController(GlobalShadowController shadowController, Func<IFrameAnimable> lightGetter = null)
            :base(shadowController, lightGetter)
        {
        }

        /// <summary>
        /// The default intensity of 1 applies until the property is set.
        /// </summary>
        private float _intensity = 1;

        protected override void setStep1()
        {
            shadowController.setSmoothLightingModelScreen(_intensity);
        }

        protected override void setStep2()
        {
            shadowController.setLightingModelStartBlick();
        }

        public float intensity
        {
            get { return _intensity; }
            // A new value is pushed to the shadow controller at once, as well as being used by
            // later calls to setStep1.
            set 
            { 
                _intensity = value;
                shadowController.setSmoothLightingModelScreen(_intensity);
            }
        }
    }
}
