/*
 * Base for buttons driven by press, release and leave callbacks. A normal button shows its pressed
 * state while held and its released state again on release or leave. A toggle button
 * (canBeToggled) keeps its look until release flips isToggled, and that setter drives the visual
 * state. Subclasses supply the two state methods; listeners get events in press, release, then
 * click order.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Media;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;


namespace RallaTo.UserInterface.Controls
{
	
	public abstract class ButtonBase : ControlBase, IButton
	{
		public static SoundResource defaultSound;


		public event Action<ButtonBase> pressEvent;
		public event Action<ButtonBase> releaseEvent;
		public event Action<ButtonBase> leaveEvent;
		public Action<ButtonBase> clickAction;

		public SoundResource clickSound;
		
		public Rectangle? customHitArea;
		private bool _canBeToggled;
		private bool _isToggled;


		protected abstract void setPressedState();
		protected abstract void setReleasedState();


		protected ButtonBase()
		{}


		protected ButtonBase(MovieClipResource resource) : base(resource)
		{}


		public void onButtonPress()
		{
			// Toggle buttons do not change their look on press; it changes only when release flips
			// isToggled.
			if (!_canBeToggled)
			{
				setPressedState();
			}

			if (clickSound != null || defaultSound != null)
			{
				// A per-button clickSound takes precedence over the shared defaultSound.
				SoundPlayer.instance.play(clickSound ?? defaultSound);
			}

			EventUtil.dispatch(pressEvent, this);
		}


		public void onButtonRelease()
		{
			if (!_canBeToggled)
			{
				setReleasedState();
			}
			else
			{
				isToggled = !isToggled;
			}

			EventUtil.dispatch(releaseEvent, this);
			// clickAction fires after releaseEvent on every release, toggle or not.
			EventUtil.dispatch(clickAction, this);
		}


		public void onButtonLeave()
		{
			if (!_canBeToggled)
			{
				setReleasedState();
			}
			// Leaving resets the look but fires no click.
			EventUtil.dispatch(leaveEvent, this);
		}


		public virtual Rectangle hitArea
		{
			get
			{
				// Without a custom area, the hit area is a rectangle built from size.
				return customHitArea != null ? customHitArea.Value : GeomUtil.toRect(size);
			}
		}


		public bool canBeToggled
		{
			get
			{
				return _canBeToggled;
			}
			set
			{
				if (_canBeToggled == value)
				{
					return;
				}
				_canBeToggled = value;
				// Turning toggling off also clears the toggle, which restores the released look
				// through the isToggled setter.
				if (!_canBeToggled)
				{
					isToggled = false;
				}
			}
		}


		public bool isToggled
		{
			get
			{
				return _isToggled;
			}
			set
			{
				// The guard makes the state methods run only on a real change.
				if (_isToggled == value)
				{
					return;
				}
				_isToggled = value;
				if (_isToggled)
				{
					setPressedState();
				}
				else
				{
					setReleasedState();
				}
			}
		}
	}
}
