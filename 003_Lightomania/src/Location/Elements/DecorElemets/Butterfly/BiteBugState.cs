/*
 * Butterfly behaviour that chases a random cockroach and, on reaching it, sends the cockroach into
 * its escape state away from the butterfly's position. It then flies off before reporting
 * completion. While chasing, the target point follows the cockroach each update, and speed starts
 * at 2.5 and rises by 0.09 per update within 250 units until it reaches 4. After contact the
 * velocity is reversed, targeting is dropped and speed decays by 2% per update for 300 converted
 * to frames.
 */
using System;
using Lightomania.Location.Elements.DecorElemets.Cockroach;
using RallaTo.Display.Utils;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.States.Idle;

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
	public class BiteBugState:ButterflyState
	{
		
		private const float ACCELERATION = 0.09f;
		
		private int _getOutTime;
		
		private CockroachEntity _cockroach;
		
		private bool _getOut;
		
		public BiteBugState()
		{
		}
		
		protected override void onInitialize()
		{
			_cockroach = getCockroachTarget();
			
			canBeCanceled = true;
			
			isUpdatable = true;
			
			_getOut = false;
			
			AnimationUtil.play(butterfly.renderer);
			
			butterfly.rendererRotationSpeed = 0;
			butterfly.rotation.angle = 0;
			
			butterfly.haveTarget = true;
			butterfly.speed = 2.5f;
			
			butterfly.targetPoint = _cockroach.position.vector;
		}
		
		protected override void onUpdate()
		{
			if (_getOut)
			{
				_getOutTime--;
				butterfly.speed *= 0.98f;
				
				if (_getOutTime < 0)
				{
					dispatchButterflyComplete();
				}
			}
			else
			{
				butterfly.targetPoint = _cockroach.position.vector;
				checkTargetHitting();
			}
		}
		
		private void checkTargetHitting()
		{
			float dist = Vector2.Distance(actor.position.vector, butterfly.targetPoint);
			
			// Speed is checked before the add: from 2.5 it takes 17 updates in range to stop
			// accelerating, ending at 4.03.
			if (dist < 250 && butterfly.speed < 4)
			{
				butterfly.speed += ACCELERATION;
			}
			
			// Contact within 20 units both hands the cockroach its escape point and switches this
			// state to leaving, so it triggers once.
			if (Math.Abs(dist) < 20)
			{
				_cockroach.escapeState.escapePoint = butterfly.position.vector;
				
				_cockroach.controller.setCockroachState(_cockroach.escapeState);
				
				getOut();
			}
		}
		
		private CockroachEntity getCockroachTarget()
		{
			return ListUtil.getRandomItem(loc.cockroaches);
		}
		
		private void getOut()
		{
			// Reversing the velocity and dropping the target turns the butterfly straight back
			// along its approach.
			butterfly.speedVector *= -1;
			butterfly.haveTarget = false;
			_getOut = true;
			_getOutTime = Stage.timeToFrames(300);
		}
	}
}
