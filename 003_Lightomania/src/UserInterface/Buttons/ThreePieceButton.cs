/*
 * Horizontally stretchable button built from two three-slice panels, one for the up state and one
 * for the down state. The height always follows the up panel, and only the width can be set. Press
 * shows the down panel and plays the optional click sound. Release restores the up panel and runs
 * the click action, while leave only restores the up panel.
 */
using Lightomania.Bundles;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using RallaTo.UserInterface.Controls;
using Microsoft.Xna.Framework;
using Action = System.Action;

namespace Lightomania.UserInterface.Buttons
{
    internal class ThreePieceButton : ControlBase, IButton
    {
        private Slice3HPanel _upState;
        private Slice3HPanel _downState;

        private SoundResource _clickSound;

        private Action _clickAction;

        public ThreePieceButton(DisplayContainer parent, SpriteResource upRes, SpriteResource downRes)
            : this(upRes, downRes)
        {
            this.parent = parent;
        }

        public ThreePieceButton(SpriteResource upRes, SpriteResource downRes)
        {
            // The panels must exist before any size is assigned, because the `size` setter reads
            // `_upState.height`.
            _upState = new Slice3HPanel(upRes) { parent = this };
            _downState = new Slice3HPanel(downRes) { parent = this };

            setReleasedState();
        }

        public Rectangle hitArea { get; private set; }



        protected override void onEnabledChange()
        {
            alpha = !enabled ? 0.5f : 1f;
        }

        /// <summary>
        /// The sound plays on press; the click action waits for release.
        /// </summary>
        public void onButtonPress()
        {
            setPressedState();

            if (_clickSound != null)
            {
                SoundHelper.playUi(_clickSound);
            }
        }

        public void onButtonRelease()
        {
            setReleasedState();

            if (_clickAction != null)
            {
                _clickAction();
            }
        }

        /// <summary>
        /// Leaving restores the look without running the click action, so dragging off cancels the
        /// click.
        /// </summary>
        public void onButtonLeave()
        {
            setReleasedState();
        }

        private void setReleasedState()
        {
            _upState.visible = true;
            _downState.visible = false;
        }

        private void setPressedState()
        {
            _upState.visible = false;
            _downState.visible = true;
        }

        public void validate()
        {
            _upState.size = this.size;
            _downState.size = this.size;
            // Hit area matches the current size.
            this.hitArea = GeomUtil.toRect(this.size);
        }

        #region Properties
        public override Vector2 size
        {
            get { return base.size; }
            set
            {
                // The requested height is ignored; the height is always the up panel's height.
                base.size = V(value.X, _upState.height);
                validate();
            }
        }

        /// <summary>
        /// Write-only; assigning replaces the previous action rather than adding to it.
        /// </summary>
        public Action clickAction { set { _clickAction = value; } }

        public SoundResource clickSound { set { _clickSound = value; } }
        #endregion
    }
}
