/*
 * Idle process that plays its animation to the end, then completes and names the next process: the
 * custom final process if one was set, otherwise the idle controller's lookAtUser. Stopping snaps
 * the eyes to the user pose and clears the custom choice.
 */
using System;
using Lightomania.Location.Data;
using Lightomania.Bundles;
using RallaTo.Engine.Resources;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class PlayAnimation:CharIdleProcess
	{
		public CharIdleProcess finalProcess;
		
		public CharAnims animation;
		
		public PlayAnimation()
		{
			
		}
		
		public override void start()
		{
			base.start();
			if (customFinalProcess == null)
			{
				finalProcess = idleController.lookAtUser;
			}
			else
			{
				finalProcess = customFinalProcess;
			}
			
			charEntity.charState.rendererController.playToEnd(animation, onAnimationComplete);
		}
		
		protected void continueDelayActivityTime()
		{
			
			charEntity.activityListener.dispatchActivity();
			// Only the first animation variant's frame count sets the delay.
			MovieClipResource mcr = (MovieClipResource)animation.anims[0];
			
			charEntity.activityListener.continueDelayTimeFrmes(mcr.totalFrames);
		}
		
		public override void stop()
		{
			base.stop();
			eyesController.lookAtUserImmediately();
			
			customFinalProcess = null;
		}
		
		private void onAnimationComplete()
		{
			dispatchProcessComplete(finalProcess);
		}
	}
}
