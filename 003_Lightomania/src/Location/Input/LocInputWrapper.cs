/*
 * Passes touch begin and end events from the shared Stage input on to this controller's own
 * subscribers, and tracks whether a touch is held. Listeners are attached in onInitialize and
 * removed in onDispose. Subclasses can change the hooks or the touch properties.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location.Input
{
	public class LocInputWrapper : LocController
	{
		public event Action<TouchLocation> touchBeginEvent;
		public event Action<TouchLocation> touchEndEvent;

		private bool _isTouched;

		#region LocController Implementation

		protected override void onInitialize()
		{
			addListeners();
		}

		protected override void onDispose()
		{
			removeListeners();
		}

		#endregion

		protected virtual void addListeners()
		{
			Stage.input.touchBeginEvent += dispatchTouchBeginEvent;
			Stage.input.touchEndEvent += dispatchTouchEndEvent;
		}

		protected virtual void removeListeners()
		{
			Stage.input.touchBeginEvent -= dispatchTouchBeginEvent;
			Stage.input.touchEndEvent -= dispatchTouchEndEvent;
		}

		protected void dispatchTouchBeginEvent(TouchLocation touchLocation)
		{
			// Set before dispatching, so handlers that read isTouched already see the touch as
			// held.
			_isTouched = true;

			EventUtil.dispatch(touchBeginEvent, touchLocation);
		}

		protected void dispatchTouchEndEvent(TouchLocation touchLocation)
		{
			// Cleared before dispatching, so end handlers see isTouched as false.
			_isTouched = false;

			EventUtil.dispatch(touchEndEvent, touchLocation);
		}

		#region Properties

		/// <summary>
		/// The base returns the live Stage list; subclasses may return a reshaped copy.
		/// </summary>
		public virtual List<TouchLocation> touchStates
		{
			get { return Stage.input.touchStates; }
		}

		public virtual bool isTouched
		{
			get { return _isTouched; }
		}

		#endregion
	}
}
