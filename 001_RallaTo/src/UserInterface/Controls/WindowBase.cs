using System;
using RallaTo.Common.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A screen or dialog managed by UI. UI calls processAdd/processRemove when it attaches or
	/// detaches the window, processActivate/processDeactivate when the window gets or loses the
	/// keyboard (the first activation also raises firstActivatedEvent), and processKeyboardEvent
	/// for keys while it is active and enabled.
	/// </summary>
	public class WindowBase : ControlBase
	{
		private bool _wasActivated;

		public event Action<WindowBase> addedEvent;
		public event Action<WindowBase> removedEvent;
		public event Action<WindowBase> activatedEvent;
		public event Action<WindowBase> deactivatedEvent;
		public event Action<WindowBase> firstActivatedEvent;
		public event Action<WindowBase> keyboardEvent;

		/// <summary>
		/// Whether UI gives a screen the keyboard as soon as it is added.
		/// </summary>
		public bool activateOnAdd = true;

		public WindowBase()
		{
		}

		public WindowBase(MovieClipResource resource) : base(resource)
		{
		}

		public bool isActive { get; private set; }

		public float centerY
		{
			get { return size.Y * 0.5f; }
		}

		/// <summary>
		/// Takes the keyboard away from this window, if it has it.
		/// </summary>
		public void deactivate()
		{
			UI.deactivateWindow(this);
		}

		public void processAdd()
		{
			EventUtil.dispatch(addedEvent, this);
		}

		public void processRemove()
		{
			EventUtil.dispatch(removedEvent, this);
		}

		public void processActivate()
		{
			isActive = true;
			if (!_wasActivated)
			{
				_wasActivated = true;
				EventUtil.dispatch(firstActivatedEvent, this);
			}
			EventUtil.dispatch(activatedEvent, this);
		}

		public void processDeactivate()
		{
			isActive = false;
			EventUtil.dispatch(deactivatedEvent, this);
		}

		public void processKeyboardEvent()
		{
			EventUtil.dispatch(keyboardEvent, this);
		}
	}
}
