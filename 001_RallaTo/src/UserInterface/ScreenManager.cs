/*
 * ScreenManager keeps one current screen and a list of dialogs inside a display container, and
 * decides which single window receives keyboard input. Screens are inserted at child index 0 and
 * dialogs are appended, so dialogs sit after the screen in the container. Every add and removal
 * goes through attachWindow or detachWindow, which pair the container change with the window's own
 * hooks and the UI events. Focus moves only through activateWindow and deactivateWindow, so at
 * most one window is active, and hiding a dialog passes focus to the last remaining dialog or,
 * once none remain, to the screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.Collections.ObjectModel;

using RallaTo.Display;
using RallaTo.Common.Utils;
using RallaTo.Motion;
using RallaTo.UserInterface.Controls;

namespace RallaTo.UserInterface
{
    class ScreenManager
    {
        readonly DisplayContainer _container;
        /// <summary>
        /// The dialogs are kept in show order, and the last entry is treated as the top dialog.
        /// </summary>
        readonly List<WindowBase> _dialogs;
        /// <summary>
        /// A read-only wrapper over the same list, so it reflects later shows and hides.
        /// </summary>
        readonly ReadOnlyCollection<WindowBase> _dialogsView;

        WindowBase _currentScreen;
        /// <summary>
        /// Only activateWindow sets this and only deactivateWindow clears it, which keeps the
        /// processActivate and processDeactivate calls paired.
        /// </summary>
        WindowBase _activeWindow; //last window in hierarchy, that can receive user events

        public ScreenManager(DisplayContainer container)
        {
            _container = container;
            _dialogs = new List<WindowBase>();
            _dialogsView = new ReadOnlyCollection<WindowBase>(_dialogs);
            modalFrameColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);

            // Routes each keyboard event to the active window; no method of this class
            // unsubscribes it.
            Stage.input.keyboardEvent += onKeyboardEvent;
        }

        //modal backgound < 

        public Color modalFrameColor { get; set; }

        private void onKeyboardEvent()
        {
            // A disabled active window keeps focus but ignores keys.
            if (_activeWindow != null && _activeWindow.enabled)
            {
                _activeWindow.processKeyboardEvent();
            }
        }

        //screens---------------------------------------<

        public void changeScreen(WindowBase screen)
        {
            // The changing event fires while the old screen is still current; the changed event
            // fires after the new screen is attached and possibly activated.
            UI.dispatchScreenChanging(screen);
            if (screenExists) 
            {
                removeScreen();
            }
            addScreen(screen);
            UI.dispatchScreenChanged(screen);
        }

        private void addScreen(WindowBase screen)
        {
            _currentScreen = screen;
            // Index 0 places the screen before every dialog in the container's child list.
            attachWindow(_currentScreen, 0);
            // While a dialog is open the screen stays inactive; it gains focus through
            // tryActivateNextWindow once the last dialog hides.
            if (screen.activateOnAdd && !dialogExists)
            {
                activateWindow(screen);
            }
        }

        public void removeScreen()
        {
            if (!screenExists)
            {
                return;
            }
            // This deactivation only acts if the screen holds focus, so an active dialog keeps its
            // focus.
            deactivateWindow(_currentScreen);
            detachWindow(_currentScreen);
            _currentScreen = null;
        }
        
        //Dialogs----------------------------------------------<
        
        public void showDialog(WindowBase window)
        {
            showDialog(window, getDialogPosition(window));
        }

        public void showDialog(WindowBase window, Vector2 position)
        {
            // The position is rounded to whole pixels; Math.Round sends halves to even, so 2.5
            // becomes 2.
            window.position = new Vector2((float)Math.Round(position.X), (float)Math.Round(position.Y));
            _dialogs.addSafe(window);
            attachWindow(window);
            // The dialog takes focus from whichever window had it.
            activateWindow(window);
        }

        public void hideAllDialogs()
        {
            while (dialogExists)
            {
                // Each pass removes one dialog and hands focus to the next, so every lower dialog
                // is briefly activated before the screen, if there is one, ends with focus.
                hideDialog();
            }
        }

        public void forEachWindow(Action<WindowBase> action)
        {
            if (_currentScreen != null)
            {
                action(_currentScreen);
            }
            // The screen comes first, then the dialogs in list order; the action must not show or
            // hide dialogs, because changing the list during foreach throws.
            foreach (var window in _dialogs)
            {
                action(window);
            }
        }

        public void hideDialog()
        {
            if (dialogExists)
            {
                hideDialog(_dialogs.getLastItem());
            }
        }
        
        public void hideDialog(WindowBase window)
        {
            // The dialog leaves the list first, so tryActivateNextWindow cannot pick it again.
            _dialogs.removeSafe(window);
            deactivateWindow(window);
            detachWindow(window);

            tryActivateNextWindow();
        }

        //Window helpers ---------------------------------------<

        private Vector2 getDialogPosition(WindowBase window)
        {
            var size = window.size;
            // Centres the dialog within the UI.bounds size: an 800x600 area and a 200x100 window
            // give (300, 250), and a window larger than the area is pinned to 0 on that axis.
            var x = 0.5 * (UI.bounds.Width - size.X);
            var y = 0.5 * (UI.bounds.Height - size.Y);
            return new Vector2((float)Math.Max(x, 0), (float)Math.Max(y, 0));
        }
        
        private void tryActivateNextWindow()
        {
            if (dialogExists)
            {
                activateWindow(_dialogs.getLastItem());
            }
            else if (_currentScreen != null)
            {
                activateWindow(_currentScreen);
            }
        }

        private void attachWindow(WindowBase window, int depth = -1) 
        {
            if (depth == -1)
            {
                _container.addChild(window);
            }
            else
            {
                _container.addChildAt(window, depth);
            }
            
            // The hook runs once the window is in the container, and the UI event fires after the
            // hook.
            window.processAdd();
            UI.dispatchWindowAdded(window);
        }

        private void detachWindow(WindowBase window)
        {
            // This is the reverse of attachWindow: the hook runs first, then the window leaves the
            // container, then the UI event fires.
            window.processRemove();
            window.detachFromContainer();
            UI.dispatchWindowRemoved(window);
        }

        public void activateWindow(WindowBase window)
        {
            if (window == _activeWindow)
            {
                return;
            }
            // The previous window is deactivated before the new one takes focus, so at most one
            // window is active; activating the same window again does nothing.
            if (_activeWindow != null)
            {
                deactivateWindow(_activeWindow);
            }
            _activeWindow = window;
            _activeWindow.processActivate();
        }

        internal void deactivateWindow(WindowBase window)
        {
            // A call for a window that does not hold focus is ignored.
            if (window != _activeWindow)
            {
                return;
            }
            _activeWindow.processDeactivate();
            _activeWindow = null;
        }

        //propetrties

        /// <summary>
        /// Get list of all dialogs as the read only collection.
        /// </summary>
        public ReadOnlyCollection<WindowBase> dialogs { get { return _dialogsView; } }

        /// <summary>
        /// Shows if any dialog is visible now or no.
        /// </summary>
        public bool dialogExists { get { return _dialogs.Count > 0; } }

        /// <summary>
        /// Shows if current screen exists.
        /// </summary>
        public bool screenExists { get { return !(_currentScreen == null); } }

        /// <summary>
        /// Gets the current screen.
        /// </summary>
        public WindowBase currentScreen { get { return _currentScreen; } }

        /// <summary>
        /// Gets the active window. When dialog hides - active window is the next dialog or current screen.
        /// </summary>
        public WindowBase activeWindow { get { return _activeWindow; } }
    }
}
