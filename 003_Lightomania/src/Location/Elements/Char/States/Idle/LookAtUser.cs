/*
 * Idle process that eases the pupils back to the user pose when initialized. On each start it
 * waits a random 2000–4000 span and extends the activity delay by half that many frames.
 */
using System;
using Microsoft.Xna.Framework;
using RallaTo.Motion;
using RallaTo.Display;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class LookAtUser:CharIdleProcess
	{
		private const int MIN_LOOK_TIME = 2000;
		private const int MAX_LOOK_TIME = 4000;
		
		public LookAtUser()
		{
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			
			eyesController.lookAtUserSlowly();
		}
		
		public override void start()
		{
			base.start();
			
			setRandomTime(MIN_LOOK_TIME, MAX_LOOK_TIME);
			
			charEntity.activityListener.continueDelayTimeFrmes((int)(time * 0.5f));
		}
	}
}
