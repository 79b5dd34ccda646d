/*
 * Provides an in-game debug menu of cheat buttons and matching hot keys, which a subclass fills in
 * through populateCheats using addButton and addHotKey. Whenever a UI window is added or removed,
 * the menu is detached, emptied and rebuilt, and buttons are stacked downward from startPos. Two
 * pointer releases less than 500 ms apart, the second inside toggleArea, show or hide the menu,
 * and so does F12. Each cheat runs only while the active window exists and is enabled, and each
 * use is logged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using RallaTo.UserInterface;
using RallaTo.Common.Utils;
using RallaTo.Common.Logging;

namespace RallaTo.Projects.Debug
{
	public abstract class CheatsController
	{
		protected static readonly Logger logger = Logger.create<CheatsController>();

		/// <summary>
		/// Captured once at construction, so the menu is always shown under the stage root that
		/// existed then.
		/// </summary>
		private readonly DisplayContainer _root;
		private readonly DisplayContainer _container = new DisplayContainer();
		private readonly HotKeyController _hotKeys = new HotKeyController();
		/// <summary>
		/// Where the next button goes; reset to startPos on every rebuild and moved down by each
		/// added button's height.
		/// </summary>
		private Vector2 _currentPos;
		/// <summary>
		/// Time of the previous pointer release anywhere on the stage; null until the first
		/// release.
		/// </summary>
		private DateTime? _touchTime;
		private DebugButton _currentButton;

		protected abstract void populateCheats();

		public static bool enabled = true;
		public static Rectangle toggleArea = new Rectangle(0, 0, 100, 100);

		protected CheatsController()
		{
			// Nothing is populated here; the first menu is built on the first window added or
			// removed event, or by an explicit refreshCheats call.
			_root = Stage.root;
			UI.windowAddedEvent += initializeCheats;
			UI.windowRemovedEvent += initializeCheats;
			Stage.input.releaseEvent += onStageClick;
		}

		protected Vector2 startPos { get; set; }

		private void onStageClick()
		{
			if (!enabled) return;

			if (_touchTime.HasValue && toggleArea.Contains(Stage.input.cursorPosition))
			{
				// Only the current release must be inside toggleArea; the previous one may have
				// been anywhere. Example: a release at t, then one inside the area at t+300 ms,
				// toggles the menu.
				var delta = DateTime.UtcNow - _touchTime;
				if (delta != null && delta < TimeSpan.FromMilliseconds(500)) toggleCheats();
			}
			// Updated on every release, not only inside the area, so a third quick tap toggles the
			// menu again.
			_touchTime = DateTime.UtcNow;
		}

		private void initializeCheats(WindowBase screen)
		{
			_container.detachFromContainer();

			refreshCheats();
		}

		public void refreshCheats()
		{
			clearCheats();
			populateCheats();
		}

		protected void addButton(string labelText, Action cheatAction, Keys hotKey)
		{
			addButton(labelText, cheatAction);
			addHotKey(labelText, hotKey, cheatAction);
		}

		protected virtual DebugButton addButton(string labelText, Action cheatAction, bool closeOnClick = true)
		{
			// The lambda captures labelText, cheatAction and closeOnClick, so each button keeps
			// its own values after later calls.
			Action<ButtonBase> action = (it) =>
			{
				if (!isCheatsEnabled) return;
				// Detaching happens before the cheat runs, so the menu is already hidden while the
				// cheat's action executes.
				if (closeOnClick) _container.detachFromContainer();
				logCheat(labelText);
				// Exposed through currentButton only while cheatAction runs, so a cheat can change
				// its own button, for example its text.
				_currentButton = (DebugButton)it;
				cheatAction();
				_currentButton = null;
			};

			string text = " " + labelText + " ";
			var button = new DebugButton(text);
			button.clickAction = action;
			button.position = _currentPos;
			button.backgroundColor = Color.DarkCyan;
			button.backgroundAlpha = 0.85f;
			_container.addChild(button);

			_currentPos.Y += button.height;
			return button;
		}

		protected void addHotKey(string text, Keys hotKey, Action cheatAction)
		{
			Action action = () =>
			{
				if (!isCheatsEnabled) return;
				logCheat(text);
				cheatAction();
			};

			_hotKeys.addAction(hotKey, action);
		}

		public void toggleCheats()
		{
			if (_container.isOnStage)
			{
				_container.detachFromContainer();
			}
			else
			{
				_root.addChild(_container);
				var screenHeight = UI.bounds.Height;
				if (_container.height > screenHeight)
				{
					// Scales the whole menu so its unscaled height fits the screen, e.g. 1500 px
					// of buttons on a 1000 px screen gives a scale of about 0.667.
					_container.scaleXY = (float)screenHeight / _container.internalBounds.Height;
				}
			}
		}

		private void clearCheats()
		{
			_container.detachFromContainer();
			_currentPos = startPos;
			// Hot keys are cleared together with the buttons, so F12 must be registered again
			// afterward or the keyboard toggle would be lost after a rebuild.
			_container.removeChildren();
			_hotKeys.clearActions();
			_hotKeys.addAction(Keys.F12, toggleCheats);
		}

		private void logCheat(string text)
		{
			logger.infoFormat("cheat used: {0}", text);
		}

		#region getters

		private bool isCheatsEnabled
		{
			get { return UI.activeWindow != null && UI.activeWindow.enabled; }
		}

		protected DebugButton currentButton
		{
			get { return _currentButton; }
		}
		#endregion
	}
}
