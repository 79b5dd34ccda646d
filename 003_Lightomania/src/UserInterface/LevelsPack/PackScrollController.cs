/*
 * Turns a horizontal swipe anywhere on the stage into a next or previous page event. It records
 * the cursor at each global press and compares it with the cursor at the following release. The
 * controller listens to global input only while it is on the stage.
 */
using System;
using RallaTo.Display;
using Lightomania.Bundles;
using RallaTo.Common.Utils;
using Microsoft.Xna.Framework;


namespace Lightomania.UserInterface.LevelsPack
{
	class PackScrollController : DisplayContainer
	{
		private const float IDENTIFY_MIN_DISTANCE = 50;
		public event Action moveNextEvent;
		public event Action movePrevEvent;
		/// <summary>
		/// Both directions start disabled, so no event fires until the owner turns them on.
		/// </summary>
		public bool prevEnabled = false;
		public bool nextEnabled = false;
		private Vector2 _startScrollState;
		private Vector2 _endScrollState;
		
		
		public PackScrollController()
		{
			construct();
		}


		private void construct()
		{
			addedToStageEvent += onAddToStage;
			removedFromStageEvent += onRemoveFromStage;
		}

		private void onAddToStage(DisplayObject obj)
		{
			Stage.input.pressEvent += onGlobalPress;
			Stage.input.releaseEvent += onGlobalRelease;
		}
		
		/// <summary>
		/// Unsubscribing here stops the stage input from calling this controller after it leaves
		/// the stage.
		/// </summary>
		private void onRemoveFromStage(DisplayObject obj)
		{
			Stage.input.pressEvent -= onGlobalPress;
			Stage.input.releaseEvent -= onGlobalRelease;
		}

		private void onGlobalPress()
		{
			_startScrollState = Stage.input.cursorPosition / Stage.root.scale; 
		}
		
		private void onGlobalRelease()
		{
			_endScrollState = Stage.input.cursorPosition / Stage.root.scale;
			identifyAction();
		}
		
		private void identifyAction()
		{
			// A swipe to the left gives a positive delta and means next. Example: press at x 300
			// and release at x 200 gives 100, which passes the 50 minimum and dispatches
			// moveNextEvent if nextEnabled is set. A delta of 40 in either direction is ignored.
			float deltaX = _startScrollState.X - _endScrollState.X;
			if (Math.Abs(deltaX) < IDENTIFY_MIN_DISTANCE)
			{
				return;
			}
			if (deltaX > 0 && nextEnabled)
			{
				EventUtil.dispatch(moveNextEvent);
			}
			if (deltaX < 0 && prevEnabled)
			{
				EventUtil.dispatch(movePrevEvent);
			}
		}
	}
}
