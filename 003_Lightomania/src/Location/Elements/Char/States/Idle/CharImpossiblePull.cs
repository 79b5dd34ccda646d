/*
 * Idle process that plays the impossible-pull animation and, on start, extends the activity delay
 * by its frame count.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharImpossiblePull:PlayAnimation
	{
		public CharImpossiblePull()
		{
			animation = CharAnims.char_an_impossible_pull;
		}
		
		public override void start()
		{
			base.start();
			continueDelayActivityTime();
		}
	}
}
