/*
 * Shows a parental check in which the user must press and hold one randomly chosen figure out of
 * three until a frame counter reaches SUCCESS_TIME. Pressing a wrong figure, pressing a second one
 * or letting go early counts as a failure. The outcome is logged to analytics, the success or fail
 * action runs, and the dialog hides. Layout is built in the constructor, and the press, release
 * and per-frame handlers then drive the check through _currentChoice, _pressTime and _counting.
 */
using System;
using System.Collections.Generic;
using Lightomania.UserInterface.Controls;
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using Lightomania.UserInterface.Buttons;
using Lightomania.Bundles;
using Lightomania.Location;

namespace Lightomania.UserInterface.Dialogs
{
    internal class CaptureDialog : AppDialogBase
    {
        public const int SUCCESS_TIME = 2000;

        /// <summary>
        /// Static and shuffled in place, so each new dialog starts from the order the previous one
        /// left.
        /// </summary>
        private static int[] _capture = { 0, 1, 2 };

        /// <summary>
        /// Keys match the values in _capture; each string is looked up in the localized messages to
        /// name the figure to touch.
        /// </summary>
        private static Dictionary<int, string> _figuresStrings = new Dictionary<int, string>()
        {
            { 0, "circle"},
            { 1, "rectangle"},
            { 2, "triangle"},
        };

        private readonly Action _successAction;
        private readonly Action _failAction;

        private int _rightAnswer;
        /// <summary>
        /// -1 means no figure has been pressed yet; any press after the first counts as a failure.
        /// </summary>
        private int _currentChoice = -1;
        /// <summary>
        /// Frames the correct figure has been held; it is never reset within a dialog.
        /// </summary>
        private int _pressTime;
        private int _successTime;
        private bool _counting;

        //--------------------------------------------------------------------------
        //
        //  CONSTRUCTOR
        //
        //--------------------------------------------------------------------------

        public CaptureDialog(Action successAction, Action failAction = null)
        {
            _successAction = successAction;
            _failAction = failAction;
            // SUCCESS_TIME is converted once to a frame count, because onFrame counts frames
            // rather than elapsed time.
            _successTime = Stage.timeToFrames(SUCCESS_TIME);
            construct();
        }

        //--------------------------------------

        private void construct()
        {
            Slice9Panel bg = new Slice9Panel(CommonBundle.blue_panel_bg);
            // The size is not final yet; bg is sized again once the text heights are known.
            bg.size = size;
            bg.position = DisplayObject.V(-275, 0);

            TextField titleField = new TextField(AppFont.FONT_50);
            titleField.hAlignment = HAlign.CENTER;
            titleField.color = FontColor.YELLOW;
            titleField.shadowColor = FontColor.BLUE_SHADOW;
            titleField.shadowOffset = DisplayObject.V(0, 4);
            titleField.text = messages.forParentsMsg;
            titleField.size = new Vector2(500, 200);
            titleField.position = DisplayObject.V(-titleField.size.X * 0.5f, 30);

            ArrayUtil.shuffle(_capture);
            // The answer is picked from the same array, so it is always one of the three figures
            // shown.
            _rightAnswer = ArrayUtil.getRandomItem(_capture);

            // Spreads the figures over 230 pixels: step = 230 / 2 = 115, so x runs 160, 275, 390
            // in bg coordinates, and the middle one lands at the centre of the 550-wide panel.
            float step = 230f / (_capture.Length - 1);
            float dx = 160;
            float dy = titleField.y + titleField.textHeight + 60;

            foreach (int figNum in _capture)
            {
                CaptureFigure figure = new CaptureFigure();
                figure.figureNum = figNum;
                figure.pressEvent += onButtonPress;
                figure.releaseEvent += onRelease;
                // Leaving the figure is handled like releasing it, so sliding a finger off also
                // ends the hold.
                figure.leaveEvent += onRelease;
                figure.position = DisplayObject.V(dx, dy);
                dx += step;
                figure.parent = bg;
            }

            TextLabel choiceMsg = new TextLabel(AppFont.FONT_35);
            choiceMsg.position = DisplayObject.V(0, dy + 60);
            choiceMsg.text = messages.touchTheMsg;
            choiceMsg.hAlignment = HAlign.CENTER;
            choiceMsg.vAlignment = VAlign.TOP;

            TextLabel titleObjMsg = new TextLabel(AppFont.FONT_35);
            titleObjMsg.position = DisplayObject.V(0, choiceMsg.y + choiceMsg.textHeight + 5);
            // Names the correct figure using the localized string for its key.
            titleObjMsg.text = messages.getMessage(_figuresStrings[_rightAnswer]);
            titleObjMsg.hAlignment = HAlign.CENTER;
            titleObjMsg.vAlignment = VAlign.TOP;
            titleObjMsg.color = FontColor.YELLOW;

            TextLabel counterMsg = new TextLabel(AppFont.FONT_35);
            counterMsg.position = DisplayObject.V(0, titleObjMsg.y + titleObjMsg.textHeight + 5);
            counterMsg.text = messages.for2SecondsMsg;
            counterMsg.hAlignment = HAlign.CENTER;
            counterMsg.vAlignment = VAlign.TOP;

            size = DisplayObject.V(550, counterMsg.position.Y + counterMsg.textHeight + 40);
            bg.size = size;

            bg.parent = this;
            titleField.parent = this;
            choiceMsg.parent = this;
            titleObjMsg.parent = this;
            counterMsg.parent = this;

            LightomaniaIconButton closeButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_no);
            closeButton.clickAction = () =>
            {
                // Closing the dialog counts as failure for the caller, but unlike fail() it is not
                // logged to analytics.
                if (_failAction != null)
                    _failAction.Invoke();
                hide();
            };
            closeButton.scaleXY = LocConstants.UI_BUTTONS_SCALE;
            closeButton.position = DisplayObject.V(
                size.X - CommonBundle.button_back.width * LocConstants.UI_BUTTONS_SCALE + 15,
                -15);
            // Parented to bg, so the x is measured from bg's left edge: 550 minus the scaled
            // button width plus 15.
            closeButton.parent = bg;
        }

        //--------------------------------------

        private void onRelease(CaptureFigure figure)
        {
            // Only a release of the figure being held fails; releases of other figures are
            // ignored.
            if (_counting && figure.figureNum == _currentChoice)
                fail();
        }

        //--------------------------------------

        private void onButtonPress(CaptureFigure figure)
        {
            // A press fails if it is the wrong figure or if a figure was already chosen.
            if (_currentChoice != -1 || figure.figureNum != _rightAnswer)
            {
                fail();
                return;
            }

            _currentChoice = figure.figureNum;
            startCounter();
        }

        //--------------------------------------

        private void fail()
        {
            app.analytics.logEvent("Parents_gate", "task failed");

            // The frame handler is removed before hiding so the counter stops at once.
            enterFrameEvent -= onFrame;
            _counting = false;
            if (_failAction != null)
                _failAction.Invoke();
            hide();
        }

        //--------------------------------------

        private void success()
        {
            app.analytics.logEvent("Parents_gate", "task solved");

            enterFrameEvent -= onFrame;
            _counting = false;

            // Unlike fail, the action goes through EventUtil.dispatch rather than being invoked
            // directly.
            EventUtil.dispatch(_successAction);

            hide();
        }

        //--------------------------------------

        private void startCounter()
        {
            _counting = true;
            enterFrameEvent += onFrame;
        }

        //--------------------------------------

        private void onFrame()
        {
            _pressTime++;

            // Success fires on the first frame the count reaches the converted SUCCESS_TIME.
            if (_pressTime >= _successTime)
                success();
        }
    }
}
