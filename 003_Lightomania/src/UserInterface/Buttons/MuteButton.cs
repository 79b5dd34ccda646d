/*
 * Icon button that toggles a boolean through the supplied getter and setter. The icon shows frame
 * 0 for false and frame 1 for true.
 */
using System;
using Lightomania.Bundles;
using Lightomania.Utils;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;
using Action = System.Action;

namespace Lightomania.UserInterface.Buttons
{
    internal class MuteButton : LightomaniaIconButton
    {
        /// <summary>
        /// The state lives with the caller; the button only reads it through `_getter` and writes
        /// it through `_setter`.
        /// </summary>
        private readonly Func<bool> _getter;
        private readonly Action<bool> _setter;



        public MuteButton(SpriteResource iconRes, Func<bool> getter, Action<bool> setter)
            : base(CommonBundle.button_back, iconRes)
        {
            _getter = getter;
            _setter = setter;

            refresh();

            UIUtil.setClickHandler(this, onClick);
        }

        private void refresh()
        {
            icon.currentFrame = !_getter() ? 0 : 1;
        }

        private void onClick()
        {
            // Flips the current value, then re-reads it, so the icon shows whatever the setter
            // actually stored.
            _setter(!_getter());
            refresh();
        }
    }
}
