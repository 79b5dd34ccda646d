/*
 * Idle process that plays the impatient animation and, on start, extends the activity delay by the
 * animation's frame count.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharImpatient:PlayAnimation
	{
		public CharImpatient()
		{
			animation = CharAnims.char_an_impatient;
		}
		
		public override void start()
		{
			base.start();
			continueDelayActivityTime();
		}
	}
}
