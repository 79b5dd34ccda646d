/*
 * Idle process that plays the happy2 animation and reports activity to the character's activity
 * listener when started.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharHappy2:PlayAnimation
	{
		public CharHappy2()
		{
			animation = CharAnims.char_an_happy2;
		}
		
		public override void start()
		{
			base.start();
			charEntity.activityListener.dispatchActivity();
		}
	}
}
