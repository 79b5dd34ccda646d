/*
 * Tracks the location's lamp. Its random 2000–4000 duration is set once in onInitialize, not on
 * each start as in the other followers.
 */
using System;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowLamp:FollowTargetController
	{
		private const int MIN_LOOK_TIME = 2000;
		private const int MAX_LOOK_TIME = 4000;
		
		public FollowLamp()
		{
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			setRandomTime(MIN_LOOK_TIME, MAX_LOOK_TIME);
			targetPosition = loc.lamp.position.vector;
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			targetPosition = loc.lamp.position.vector;
		}
	}
}
