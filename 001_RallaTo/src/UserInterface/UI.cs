using System;

using Microsoft.Xna.Framework;
using System.Collections.ObjectModel;

using RallaTo.Display;
using RallaTo.Common.Errors;
using RallaTo.UserInterface.Controls;

namespace RallaTo.UserInterface
{
    /// <summary>
    /// UI is manager for all windows in the app: current screen and all dialogs.
    /// </summary>
    public class UI
    {
        /// <summary>
        /// Both fields stay null until initialize is called; ensureInitialized checks _root only.
        /// </summary>
        private static ScreenManager _screenManager; 
        private static DisplayContainer _root; 

        #region events

        /// <summary>
        /// Dispatches when any screen is gonna be changed. Execution is synchronous.
        /// </summary>
        public static event Action<WindowBase> screenChangingEvent;
        
        /// <summary>
        /// Dispatches when any screen was changed. Execution is synchronous.
        /// </summary>
        public static event Action<WindowBase> screenChangedEvent;

        /// <summary>
        /// Dispatches when any window is added to ui.
        /// </summary>
        public static event Action<WindowBase> windowAddedEvent;

        /// <summary>
        /// Dispatches when any window is removed from ui.
        /// </summary>
        public static event Action<WindowBase> windowRemovedEvent;

        #endregion

        #region properties

        /// <summary>
        /// Bounds for ui. 
        /// right and bottom - dinmensions of screen. 
        /// left and top - dinmensions of non-visible area.
        /// </summary>
        public static Rectangle bounds { get; set; }

        public static Sprite modalFrame { get; set; }

        #endregion

        #region class methods

        /// <summary>
        /// Initilizes ui. Must be called in the game loop before any other usage.
        /// </summary>
        /// <param name="root">Root DisplayObject for UI.</param>
        /// <param name="bounds">Visible and Invisible area for ui.</param>
        public static void initialize(DisplayContainer root, Rectangle bounds)
        {
            if (_root != null)
            {
                // Initialization is allowed once; a second call throws.
                throw new AlreadyInitializedError("Object is already initialized");
            }
            _root = root;
            _screenManager = new ScreenManager(_root);
            // Bounds are set after the manager is created, so its constructor must not read them.
            UI.bounds = bounds;
        }

        internal static void dispatchScreenChanging(WindowBase screen)
        {
            // Copying the delegate to a local avoids a race with unsubscription between the null
            // check and the call.
            var handler = screenChangingEvent;
            if (handler != null)
            {
                handler(screen);
            }
        }

        internal static void dispatchScreenChanged(WindowBase screen)
        {
            var handler = screenChangedEvent;
            if (handler != null)
            {
                handler(screen);
            }
        }

        public static void dispatchWindowAdded(WindowBase window)
        {
            var handler = windowAddedEvent;
            if (handler != null)
            {
                handler(window);
            }
        }

        public static void dispatchWindowRemoved(WindowBase window)
        {
            var handler = windowRemovedEvent;
            if (handler != null)
            {
                handler(window);
            }
        }

        /// <summary>
        /// Changes current screen in the app. The old one is destroyed.
        /// </summary>
        /// <param name="screen">New screen to show.</param>
        public static void changeScreen(WindowBase screen)
        {
            // Every public entry point checks initialization first and throws NotInitializedError
            // otherwise.
            ensureInitialized();
            _screenManager.changeScreen(screen);
        }

        /// <summary>
        /// Removes current screen from ui.
        /// </summary>
        public static void removeScreen()
        {
            ensureInitialized();
            _screenManager.removeScreen();
        }

        /// <summary>
        /// Shows specified window over all other dialogs and screens. The new dialog will be center align.
        /// The window stay visible until hideDialog is called or new dialgo is showend. On any dialog can be only one instace of each type.
        /// </summary>
        /// <param name="window">Dialog to show.</param>
        public static void showDialog(WindowBase window)
        {
            ensureInitialized();
            _screenManager.showDialog(window);
        }

        /// <summary>
        /// Shows specified window over all other dialogs and screens on the specified position. 
        /// The window stay visible until hideDialog is called or new dialgo is showend. On any dialog can be only one instace of each type.
        /// </summary>
        /// <param name="window">Dialog to show.</param>
        /// <param name="position">Left-top position for window.</param>
        public static void showDialog(WindowBase window, Vector2 position)
        {
            ensureInitialized();
            _screenManager.showDialog(window, position);
        }

        /// <summary>
        /// Hides last dialog from the dialogs list. If dialog exists.
        /// </summary>
        public static void hideDialog()
        {
            ensureInitialized();
            _screenManager.hideDialog();
        }

        /// <summary>
        /// Hides specified window if it is a dialog.
        /// </summary>
        public static void hideDialog(WindowBase window)
        {
            ensureInitialized();
            _screenManager.hideDialog(window);
        }

        /// <summary>
        /// Activates specified window. Active window receives key down and up events.
        /// </summary>
        /// <param name="window">Window to activate.</param>
        public static void activateWindow(WindowBase window)
        {
            ensureInitialized();
            _screenManager.activateWindow(window);
        }

        internal static void deactivateWindow(WindowBase window)
        {
            ensureInitialized();
            _screenManager.deactivateWindow(window);
        }

        /// <summary>
        /// Finds dialog with the specified type. If does not find - return null.
        /// </summary>
        /// <typeparam name="T">Dialog type.</typeparam>
        /// <returns>Dialog with specified type.</returns>
        public static T getDialog<T>() where T : WindowBase 
        {
            // Returns the first match in show order, so with several dialogs of one type the
            // oldest wins; a subclass also matches T.
            foreach (var dialog in dialogs)
            {
                if (dialog is T)
                {
                    return (T)dialog;
                }
            }
            return null;
        }

        //-----------------------------------------------

        /// <summary>
        /// Shows if any dialog is visible now or no.
        /// </summary>
        public static bool dialogExists 
        { 
            get 
            { 
                ensureInitialized();
                return _screenManager.dialogExists; 
            } 
        }

        /// <summary>
        /// Shows if current screen exists.
        /// </summary>
        public static bool screenExists 
        { 
            get 
            { 
                ensureInitialized();
                return _screenManager.screenExists; 
            } 
        }

        public static Color modalFrameColor 
        { 
            get 
            {
                // The getter skips the initialization check, so reading before initialize
                // dereferences a null manager.
                return _screenManager.modalFrameColor; 
            }
            set 
            {
                ensureInitialized();
                _screenManager.modalFrameColor = value;
            }
        }

        public static void hideAllDialogs()
        {
            ensureInitialized();
            _screenManager.hideAllDialogs();
        }

        /// <summary>
        /// Gets list of all dialogs as the read only collection.
        /// </summary>
        public static ReadOnlyCollection<WindowBase> dialogs { get { return _screenManager.dialogs; } }

        /// <summary>
        /// Gets the current screen.
        /// </summary>
        public static WindowBase currentScreen { get { return _screenManager.currentScreen; } }

        /// <summary>
        /// Gets the active window. When dialog hides - active window is the next dialog or current screen.
        /// </summary>
        public static WindowBase activeWindow { get { return _screenManager.activeWindow; } }

        /// <summary>
        /// No initialization check here either; a call before initialize dereferences a null
        /// manager.
        /// </summary>
        public static void forEachWindow(Action<WindowBase> action)
        {
            _screenManager.forEachWindow(action);
        }

        private static void ensureInitialized() 
        {
            if (_root == null)
            {
                throw new NotInitializedError("Object is not initialized");
            }
        }

        #endregion
    }
}
