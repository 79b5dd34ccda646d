/*
 * Idle process that plays the hit animation and reports no activity.
 */
using System;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharHit:PlayAnimation
	{
		public CharHit()
		{
			animation = CharAnims.char_an_hit;
		}
	}
}
