/*
 * Scales a text label down uniformly whenever its text is wider than the control, and back to 1
 * when it fits.
 */
using System;
using RallaTo.Display;
using RallaTo.UserInterface.Controls;

namespace Lightomania.UserInterface.Controls
{
    internal class LimitedWidthTextField: ControlBase
    {
        public TextLabel textField;

        public LimitedWidthTextField(AppFont font) 
        { 
            init(font);
        }

        public LimitedWidthTextField(DisplayContainer parent, AppFont font)
            :base(parent)
        {
            init(font);
        }

        private void init(AppFont font)
        {
            textField = new TextLabel(this, font);
        }

        /// <summary>
        /// The check runs only when text is set, so a later change to width has no effect until the
        /// text is assigned again.
        /// </summary>
        protected void validateSize()
        {
            if (textField.textWidth > width)
            {
                // For example, a width of 200 with 250-wide text gives a scale of 0.8.
                textField.scaleXY = width / textField.textWidth;
            }
            else
            {
                textField.scaleXY = 1;
            }
        }

        public String text
        {
            get { return textField.text; }
            set 
            {
                textField.text = value;
                validateSize();
            }
        }
    }
}
