/*
 * Base for the character's idle behaviours, run as children of a CharIdleController that is itself
 * a child of a CharState. A timed process gets its duration from setRandomTime, which converts a
 * random value to frames. It then counts down one per update and raises processCompleteEvent,
 * optionally naming the next process, once time drops below zero.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharIdleProcess:LocController
	{
		public int time;
		
		public event Action<CharIdleProcess> processCompleteEvent;
		
		protected bool isTimeProcess;
		
		public CharIdleProcess()
		{
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			if (isTimeProcess)
			{
				time --;
				
				// With time at 0, completion is raised on the following update.
				if (time < 0)
				{
					dispatchProcessComplete();
				}
			}
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			isUpdatable = true;
		}

		
		public virtual void start()
		{
			
		}
		
		public virtual void stop()
		{
			// Clearing the custom follow-up means it applies to one run only.
			customFinalProcess = null;
		}
		
		public void dispatchProcessComplete(CharIdleProcess nextProcess = null)
		{
			EventUtil.dispatch(processCompleteEvent,nextProcess);
		}
		
		protected void setRandomTime(int min, int max)
		{
			int val = RandomUtil.randomInt(min, max);
			
			time = Stage.timeToFrames(val);
			isTimeProcess = true;
			isUpdatable = true;
		}
		
		public CharEyesController eyesController
		{
			get{return idleController.eyesController;}
		}
		
		public CharIdleController idleController
		{
			get{return (CharIdleController)parent;}
		}
		
		public CharEntity charEntity
		{
			// Two levels up: the parent is the idle controller, whose parent is the CharState.
			get{return ((CharState)parent.parent).charEntity;}
		}
		
		public CharIdleProcess customFinalProcess;
	}
}
