/*
 * Idle process that plays the cough animation and reports activity to the character's activity
 * listener when started.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharCough:PlayAnimation
	{
		public CharCough()
		{
			animation = CharAnims.char_an_cough;
		}
		
		public override void start()
		{
			base.start();
			charEntity.activityListener.dispatchActivity();
		}
	}
}
