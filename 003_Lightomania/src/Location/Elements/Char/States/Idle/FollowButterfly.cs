/*
 * Idle process that aims the eyes at a butterfly for a random 2000–4000 span. It picks a random
 * butterfly from the location unless useRandomButterfly was cleared and butterfly set beforehand.
 * Stopping resets the flag.
 */
using System;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using RallaTo.Common.Utils;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowButterfly:FollowTargetController
	{
		private const int MIN_LOOK_TIME = 2000;
		private const int MAX_LOOK_TIME = 4000;
		
		public bool useRandomButterfly = true;
		
		public ButterflyEntity butterfly;
		
		public FollowButterfly()
		{
		}
		
		public override void start()
		{
			base.start();
			
			if (useRandomButterfly)
			{
				butterfly = ListUtil.getRandomItem(loc.butterflies);
			}
			
			setRandomTime(MIN_LOOK_TIME, MAX_LOOK_TIME);
			targetPosition = butterfly.position.vector;
		}
		
		public override void stop()
		{
			base.stop();
			useRandomButterfly = true;
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			// Refreshed every update so the eyes follow the moving butterfly.
			targetPosition = butterfly.position.vector;
		}
	}
}
