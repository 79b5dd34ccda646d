/*
 * Idle process that tracks another character's position for a random 2000–4000 span. It completes
 * at once when getOtherChar finds no other character.
 */
using System;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowChar:FollowTargetController
	{
		private const int MIN_LOOK_TIME = 2000;
		private const int MAX_LOOK_TIME = 4000;
		
		private CharEntity _char;
		
		public FollowChar()
		{
		}
		
		public override void start()
		{
			base.start();
			
			_char = getOtherChar(charEntity);
				
			if (_char == null)
			{
				// Returns before setRandomTime, so no countdown is started.
				dispatchProcessComplete();
				return;
			}
			
			setRandomTime(MIN_LOOK_TIME, MAX_LOOK_TIME);
			targetPosition = _char.position.vector;
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			targetPosition = _char.position.vector;
		}
	}
}
