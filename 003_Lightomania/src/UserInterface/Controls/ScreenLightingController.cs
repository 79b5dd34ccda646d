/*
 * Drives a two-step lighting animation. Step one shows the light renderer's first frame and
 * switches the shadow controller to the screen lighting model; step two shows its last frame and
 * switches to the start-blick model.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion.Properties;
using Lightomania.Bundles;
using Lightomania.Location.Controllers;
using Lightomania.Location.Shadow;
using System;
namespace Lightomania.UserInterface.Controls
{
	internal class ScreenLightingController : StepAnimatorBase
	{
		protected readonly GlobalShadowController shadowController;
		protected readonly Func<IFrameAnimable> lightGetter;
		protected IFrameAnimable renderer;
		public ScreenLightingController(GlobalShadowController shadowController, Func<IFrameAnimable> lightGetter = null)
		{
			this.shadowController = shadowController;
			this.lightGetter = lightGetter;
		}
		protected override void onInitialize()
		{
			// The renderer is fetched once here. With no getter it stays null, and the steps only
			// change the shadow lighting model.
			if (this.lightGetter != null)
			{
				this.renderer = this.lightGetter.Invoke();
			}
			base.onInitialize();
		}
		protected override void setStep1()
		{
			this.lightOn();
			this.shadowController.setLightingModelScreen();
		}
		protected override void setStep2()
		{
			this.lightOff();
			this.shadowController.setLightingModelStartBlick();
		}
		private void lightOn()
		{
			if (this.renderer != null)
			{
				AnimationUtil.gotoFirstFrame(this.renderer);
			}
		}
		private void lightOff()
		{
			if (this.renderer != null)
			{
				AnimationUtil.gotoLastFrame(this.renderer);
			}
		}
		public void turnOn()
		{
			base.playAnimation(StepAnimations.turnOnLamp);
		}
	}
}
