using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace RallaTo.Display.Controllers
{
	/// <summary>
	/// Reads input once a tick on the game thread. The left mouse button is touch 0 (TouchPanel
	/// never sees the mouse on DesktopGL); real touches follow it. A press goes to the topmost
	/// IButton whose hitArea holds the point; leaving the area sends leave, releasing inside it
	/// sends release.
	/// </summary>
	public class InputController
	{
		private const int MOUSE_TOUCH_ID = 0;

		public event Action pressEvent;
		public event Action releaseEvent;
		public event Action keyboardEvent;
		public event Action<TouchLocation> touchBeginEvent;
		public event Action<TouchLocation> touchEndEvent;

		private readonly List<TouchLocation> _touchStates = new List<TouchLocation>();
		private bool _mouseWasDown;
		private KeyboardState _keyboard;
		private Vector2 _cursorPosition;
		private IButton _pressedButton;

		/// <summary>
		/// The touch position in screen pixels (the last one when nothing is pressed).
		/// </summary>
		public Vector2 cursorPosition
		{
			get { return _cursorPosition; }
		}

		public List<TouchLocation> touchStates
		{
			get { return _touchStates; }
		}

		internal IButton pressedButton
		{
			get { return _pressedButton; }
		}

		public bool isKeyDown(Keys key)
		{
			return _keyboard.IsKeyDown(key);
		}

		internal void update()
		{
			var keyboard = Keyboard.GetState();
			bool newKey = false;
			foreach (var key in keyboard.GetPressedKeys())
			{
				if (!_keyboard.IsKeyDown(key))
					newKey = true;
			}
			_keyboard = keyboard;
			if (newKey && keyboardEvent != null)
				keyboardEvent();

			var mouse = Mouse.GetState();
			bool mouseDown = mouse.LeftButton == ButtonState.Pressed;
			var mousePosition = new Vector2(mouse.X, mouse.Y);
			TouchCollection touches;
			try
			{
				touches = TouchPanel.GetState();
			}
			catch (InvalidOperationException)
			{
				touches = new TouchCollection();
			}
			_touchStates.Clear();
			if (mouseDown || _mouseWasDown)
			{
				var state = !mouseDown ? TouchLocationState.Released : _mouseWasDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
				onTouch(new TouchLocation(MOUSE_TOUCH_ID, state, mousePosition));
			}
			_mouseWasDown = mouseDown;
			foreach (var touch in touches)
				onTouch(touch);
		}

		/// <summary>
		/// Handles one touch in screen pixels; the mouse and touch panel feed it each tick.
		/// </summary>
		internal void onTouch(TouchLocation touch)
		{
			_cursorPosition = touch.Position;
			switch (touch.State)
			{
				case TouchLocationState.Pressed:
					_touchStates.Add(touch);
					onPress(touch);
					break;
				case TouchLocationState.Moved:
					_touchStates.Add(touch);
					onMove(touch);
					break;
				case TouchLocationState.Released:
					onRelease(touch);
					break;
			}
		}

		private void onPress(TouchLocation touch)
		{
			if (touchBeginEvent != null)
				touchBeginEvent(touch);
			if (pressEvent != null)
				pressEvent();
			_pressedButton = hitTest(Stage.root, touch.Position);
			if (_pressedButton != null)
				_pressedButton.onButtonPress();
		}

		private void onMove(TouchLocation touch)
		{
			var button = _pressedButton;
			if (button != null && !contains(button, touch.Position))
			{
				_pressedButton = null;
				if (isOnStage(button))
					button.onButtonLeave();
			}
		}

		private void onRelease(TouchLocation touch)
		{
			var button = _pressedButton;
			_pressedButton = null;
			// A button taken off the stage while pressed (its window closed) hears no more.
			if (button != null && isOnStage(button))
			{
				if (contains(button, touch.Position))
					button.onButtonRelease();
				else
					button.onButtonLeave();
			}
			if (touchEndEvent != null)
				touchEndEvent(touch);
			if (releaseEvent != null)
				releaseEvent();
		}

		private static bool isOnStage(IButton button)
		{
			var displayObject = button as DisplayObject;
			return displayObject != null && displayObject.isOnStage;
		}

		private static bool contains(IButton button, Vector2 point)
		{
			var displayObject = button as DisplayObject;
			if (displayObject == null || !displayObject.isOnStage)
				return false;
			return button.hitArea.Contains(displayObject.globalToLocal(point));
		}

		/// <summary>
		/// The topmost visible, enabled button under point: children from the top down, then the
		/// object itself.
		/// </summary>
		internal static IButton hitTest(DisplayObject displayObject, Vector2 point)
		{
			if (!displayObject.visible)
				return null;
			var container = displayObject as DisplayContainer;
			if (container != null)
			{
				if (!container.enabled)
					return null;
				var children = container.children;
				for (int i = children.Count - 1; i >= 0; i--)
				{
					var hit = hitTest(children[i], point);
					if (hit != null)
						return hit;
				}
			}
			var button = displayObject as IButton;
			if (button != null && button.hitArea.Contains(displayObject.globalToLocal(point)))
				return button;
			return null;
		}
	}
}
