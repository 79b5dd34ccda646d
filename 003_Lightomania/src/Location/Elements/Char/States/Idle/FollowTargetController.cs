/*
 * Idle process base holding the point that CharEyesController reads to aim the pupils.
 */
using System;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class FollowTargetController:CharIdleProcess
	{
		public Vector2 targetPosition;
		
		public FollowTargetController()
		{
		}
	}
}
