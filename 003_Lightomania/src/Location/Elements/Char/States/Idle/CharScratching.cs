/*
 * Idle process that plays the scratching animation and reports activity to the character's
 * activity listener when started.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharScratching:PlayAnimation
	{
		public CharScratching()
		{
			animation = CharAnims.char_an_scratching;
		}
		
		public override void start()
		{
			base.start();
			charEntity.activityListener.dispatchActivity();
		}
	}
}
