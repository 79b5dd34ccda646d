/*
 * Idle process that plays the happy3 animation and reports activity to the character's activity
 * listener when started.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharHappy3:PlayAnimation
	{
		public CharHappy3()
		{
			animation = CharAnims.char_an_happy3;
		}
		
		public override void start()
		{
			base.start();
			charEntity.activityListener.dispatchActivity();
		}
	}
}
