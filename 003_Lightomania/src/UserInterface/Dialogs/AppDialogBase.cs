/*
 * Turns a window into a modal dialog that dims or hides the other windows and closes itself
 * through the back key or, optionally, a click outside it. When the UI adds the dialog, it puts an
 * app-sized hit area just beneath it. It then runs the optional show transition and fades or hides
 * every other window. hide() runs the optional hide transition before UI.hideDialog, and it
 * restores either the dialog directly beneath or every window. Subclasses build content in their
 * constructors and react through the onAdd/onActivate/onDeactivate/onRemove hooks and an
 * overridable onBackButton.
 */
using System;
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using RallaTo.Motion.Properties;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Data;
using Lightomania.Data.Localization;
using Lightomania.UserInterface.Transitions;
using Microsoft.Xna.Framework.Input;

namespace Lightomania.UserInterface.Dialogs
{
    internal class AppDialogBase : WindowBase
    {
        /// <summary>
        /// Brightness the windows beneath a non-full-screen dialog are tweened to; closing tweens
        /// them back to 1.
        /// </summary>
        public const float BOTTOM_CONTENT_FADE = 0.35f;

        // properties
        //--------------------------------------

        protected bool hideOnClick;
        /// <summary>
        /// When set, closing the last open dialog leaves the windows beneath dimmed or hidden
        /// instead of restoring them.
        /// </summary>
        protected bool keepScreenFaded;
        /// <summary>
        /// When set, windows beneath are made invisible rather than dimmed, and made visible again
        /// on hide.
        /// </summary>
        protected bool fullScreen;

        /// <summary>
        /// App-sized hit area placed just below the dialog in the same parent, so presses outside
        /// the dialog land on it rather than on the windows beneath.
        /// </summary>
        protected HitArea modalFrame;
        /// <summary>
        /// Optional; when set, the dialog stays disabled while it animates in, and UI.hideDialog
        /// waits for the hide animation to finish.
        /// </summary>
        protected TransitionBase transition;

        //--------------------------------------
        // CONSTRUCTOR
        //--------------------------------------

        public AppDialogBase()
        {
            // All lifecycle and keyboard handling is wired here, so subclasses only override the
            // protected hooks.
            addedEvent += processAdding;
            removedEvent += processRemoving;
            activatedEvent += processActivate;
            deactivatedEvent += processDeactivate;
            keyboardEvent += onKeyboard;
        }

        //--------------------------------------
        // PUBLIC PROPERTIES
        //--------------------------------------

        public static Application app { get { return Application.instance; } }
        public static AppData appData { get { return Application.instance.data; } }
        public static LocalizedMessages messages { get { return Application.instance.data.messages; } }

        //--------------------------------------

        private void processAdding(WindowBase sender)
        {
            _logger.infoFormat("{0} added", GetType().Name);

            // The dialog must already have a parent here, because the frame is inserted into that
            // parent next to it.
            createModalFrame();
            onAdd();

            if (transition != null)
            {
                // Disabled until the show animation ends; onClickOutside checks enabled, so clicks
                // outside are ignored meanwhile.
                enabled = false;
                transition.showCompleteEvent += onShowComplete;
                transition.show();
            }

            // Every window except this dialog is dimmed or hidden, according to fullScreen.
            UI.forEachWindow(hideUnderlayedContent);
        }

        //--------------------------------------

        private void createModalFrame()
        {
            modalFrame = new HitArea();
            modalFrame.size = AppContext.appSize;
            // hideOnClick is read only when the dialog is added, so a subclass must set it in its
            // constructor for it to take effect.
            if (hideOnClick)
                modalFrame.releaseEvent += onClickOutside;

            // Inserted before this dialog, so the frame sits directly under it in the parent.
            parent.addChildBefore(this, modalFrame);
        }

        //--------------------------------------

        private void processRemoving(WindowBase sender)
        {
            _logger.infoFormat("{0} removed", GetType().Name);

            // The frame lives in the parent, not in the dialog, so it has to be detached
            // explicitly.
            modalFrame.detachFromContainer();
            // Reads the field rather than the property, so removing never creates a tween manager
            // just to clear it.
            if (_tweenManager != null)
                _tweenManager.removeAllTweens();
            onRemove();
        }

        private void processActivate(WindowBase sender)
        {
            onActivate();
        }

        private void processDeactivate(WindowBase sender)
        {
            onDeactivate();
        }

        private void onKeyboard(WindowBase obj)
        {
            // Either key counts as back; subclasses change the response by overriding
            // onBackButton.
            if (Stage.input.isKeyDown(Keys.Back) || Stage.input.isKeyDown(Keys.PageUp))
                onBackButton();
        }

        //--------------------------------------------------------------------------
        //
        //  ANIMATION
        //
        //--------------------------------------------------------------------------

        //--------------------------------------

        private void onShowComplete()
        {
            // Unsubscribed so handlers do not pile up on the transition if the dialog is added
            // again.
            transition.showCompleteEvent -= onShowComplete;
            enabled = true;
        }

        //----------------------------------
        //  PUBLIC
        //----------------------------------

        public void showAtCenter()
        {
            UI.showDialog(this);
        }

        //--------------------------------------

        public virtual void show()
        {
            UI.showDialog(this, position);
        }

        //--------------------------------------

        protected virtual void hide()
        {
            // Detached first so a second release on the frame during the hide animation cannot
            // call hide again.
            modalFrame.releaseEvent -= onClickOutside;
            int dialogCount = UI.dialogs.Count;
            int dialogIndex = UI.dialogs.IndexOf(this);
            if (transition != null)
            {
                enabled = false;
                transition.hideCompleteEvent += onHideComplete;
                transition.hide();
            }
            else
                UI.hideDialog(this);

            // With another dialog still open only the dialog directly beneath this one is
            // restored, and the screens stay dimmed for it. The count and index are taken before
            // hideDialog can run, and the index assumes this dialog is not first.
            if (dialogCount >= 2)
                showUnderlayedContent(UI.dialogs[dialogIndex - 1]);
            else if (!keepScreenFaded)
                UI.forEachWindow(showUnderlayedContent);
        }

        //--------------------------------------

        protected virtual void onBackButton()
        {
            hide();
        }

        private void onHideComplete()
        {
            transition.hideCompleteEvent -= onHideComplete;
            UI.hideDialog(this);
        }

        //--------------------------------------

        private void onClickOutside(HitArea hitArea)
        {
            // Both checks block closing while the dialog is inactive or still animating in.
            if (isActive && enabled)
                hide();
        }

        //--------------------------------------

        private void hideUnderlayedContent(WindowBase window)
        {
            if (window == this)
                return;

            if (fullScreen) // hide all content
                window.visible = false;
            else if (!isSelfFaded(window)) // darken content outside dialog
                window.tweenSelf(300, DisplayObject.BRIGHTNESS, BOTTOM_CONTENT_FADE, Linear.easeNone);
        }

        //--------------------------------------

        private void showUnderlayedContent(WindowBase window)
        {
            if (window == this)
                return;

            if (fullScreen)
                window.visible = true;
            else if (!isSelfFaded(window))
                window.tweenSelf(300, DisplayObject.BRIGHTNESS, 1, Linear.easeNone);
        }

        //--------------------------------------

        private bool isSelfFaded(WindowBase window)
        {
            // A screen that manages its own fading is left untouched, both when dimming and when
            // restoring.
            return window is AppScreen && (window as AppScreen).isSelfFaded;
        }

        protected virtual void onAdd()
        {
        }

        protected virtual void onActivate()
        {
        }

        protected virtual void onDeactivate()
        {
        }

        protected virtual void onRemove()
        {
        }

        private static readonly Logger _logger = Logger.create<AppDialogBase>();

        //--------------------------------------------------------------------------
        //
        //  MODEL
        //
        //--------------------------------------------------------------------------

        //--------------------------------------
        //  TweenManager
        //--------------------------------------

        private TweenManager _tweenManager;
        protected TweenManager tweenManager
        {
            // Created on first use only.
            get { return _tweenManager ?? (_tweenManager = new TweenManager()); }
        }
    }
}
