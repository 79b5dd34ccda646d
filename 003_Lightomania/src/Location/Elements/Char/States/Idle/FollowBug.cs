/*
 * Idle process that aims the eyes at a cockroach for a random 2000–4000 span. It picks a random
 * cockroach from the location unless useRandomBug was cleared and cockroach set beforehand.
 * Stopping resets the flag.
 */
using System;
using Lightomania.Location.Elements.DecorElemets.Cockroach;
using RallaTo.Common.Utils;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowBug:FollowTargetController
	{
		private const int MIN_LOOK_TIME = 2000;
		private const int MAX_LOOK_TIME = 4000;
		
		public bool useRandomBug = true;
		
		public CockroachEntity cockroach;
		
		public FollowBug()
		{
		}
		
		public override void start()
		{
			base.start();
			
			if (useRandomBug)
			{
				cockroach = ListUtil.getRandomItem(loc.cockroaches);
			}
			setRandomTime(MIN_LOOK_TIME, MAX_LOOK_TIME);
			targetPosition = cockroach.position.vector;
		}
		
		public override void stop()
		{
			base.stop();
			useRandomBug = true;
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			// Refreshed every update so the eyes follow the moving cockroach.
			targetPosition = cockroach.position.vector;
		}
	}
}
