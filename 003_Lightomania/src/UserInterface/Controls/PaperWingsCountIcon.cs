/*
 * Shows a number between two paper-wing sprites, with an invisible button over them that raises
 * clickAction. Setting count or hAlignment reruns validate, which places the wings and label for
 * the chosen alignment. It then sizes the button to the local bounds of the graphics container and
 * moves it to the left wing's position. The wings and label are created in construct but are only
 * laid out on the first count or hAlignment assignment.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Controls
{
    class PaperWingsCountIcon : AppControl
    {
        public const float COMMON_WINGS_SCALE = 1f;
        public const float PACK_COMPLETE_WINGS_SCALE = 1f;

        public event Action clickAction;
        /// <summary>
        /// RIGHT_OFFSET is also the vertical offset of both wings.
        /// </summary>
        private const int RIGHT_OFFSET = 5;
        private const int LEFT_OFFSET = 8;
        private readonly float _wingsScale;
        private AppFont _font;
        private TextLabel _label;
        private Sprite _leftWing;
        private Sprite _rightWing;
        private HAlign _hAlignment = HAlign.CENTER;
        private SpriteButton _clickButton;
        private DisplayContainer _graphicsContainer;

        public PaperWingsCountIcon(float wingsScale = COMMON_WINGS_SCALE, AppFont font = null)
        {
            _font = font ?? AppFont.FONT_35;
            _wingsScale = wingsScale;
            construct();
        }

        private void construct()
        {
            _graphicsContainer = new DisplayContainer();
            _graphicsContainer.parent = this;

            _leftWing = new Sprite(CommonBundle.paper_wing);
            _leftWing.parent = _graphicsContainer;
            // The left wing uses the same texture mirrored, so the pair is symmetric.
            _leftWing.flipHorizontal = true;
            _leftWing.scaleXY = _wingsScale;
            _rightWing = new Sprite(CommonBundle.paper_wing);
            _rightWing.parent = _graphicsContainer;
            _rightWing.scaleXY = _wingsScale;
            _label = new TextLabel(_font);
            _label.parent = _graphicsContainer;
            _label.hAlignment = HAlign.CENTER;
            _label.vAlignment = VAlign.TOP;
            _label.color = FontColor.PAPER_WING_COUNT;

            _clickButton = new SpriteButton(CommonBundle.pixel);
            _clickButton.parent = this;
            // With alpha 0 the button stays unseen and serves only as the hit area over the icon.
            _clickButton.alpha = 0;
            UIUtil.setClickHandler(_clickButton, onClick);
        }

        private void onClick()
        {
            EventUtil.dispatch(clickAction);
        }

        public HAlign hAlignment
        {
            get { return _hAlignment; }
            set
            {
                _hAlignment = value;
                _label.hAlignment = _hAlignment;
                validate();
            }
        }

        /// <summary>
        /// Write-only; the shown value is kept only as label text.
        /// </summary>
        public int count
        {
            set
            {
                _label.text = value.ToString();
                validate();
            }
        }

        private void validate()
        {
            // The label width is read after the text has been set, because each layout case
            // depends on it.
            float labelWidth = _label.textWidth;
            _label.hAlignment = _hAlignment;
            switch (_hAlignment)
            {
                case HAlign.CENTER:
                    // Center: the label keeps its current position and the wings spread around it;
                    // e.g. label 40 wide and wing 30 wide put the left wing at -30 - 20 - 8 = -58
                    // and the right wing at 20 + 5 = 25.
                    _leftWing.position = DisplayObject.V(-_leftWing.width - labelWidth * 0.5 - LEFT_OFFSET, RIGHT_OFFSET);
                    _rightWing.position = DisplayObject.V(labelWidth * 0.5 + RIGHT_OFFSET, RIGHT_OFFSET);
                    break;
                case HAlign.RIGHT:
                    // Right: everything sits to the left of x = 0; with a 30-wide wing and a
                    // 40-wide label, the label is at -35 and the left wing at -30 - 40 - 8 - 35 =
                    // -113.
                    _rightWing.position = DisplayObject.V(-_rightWing.width, RIGHT_OFFSET);
                    _label.position = DisplayObject.V(-_rightWing.width - RIGHT_OFFSET, 0);
                    _leftWing.position = DisplayObject.V(-_leftWing.width - labelWidth - LEFT_OFFSET + _label.position.X, RIGHT_OFFSET);
                    break;
                case HAlign.LEFT:
                    // Left: elements are placed from x = 0 rightward: wing, gap, label, gap, wing.
                    _leftWing.position = DisplayObject.V(0, RIGHT_OFFSET);
                    _label.position = DisplayObject.V(_leftWing.width + RIGHT_OFFSET, 0);
                    _rightWing.position = DisplayObject.V(_label.position.X + labelWidth + RIGHT_OFFSET, RIGHT_OFFSET);
                    break;
            }
            _clickButton.size = GeomUtil.sizeVector(_graphicsContainer.getLocalBounds());
            // In all three layouts the left wing is the leftmost element, so the button's origin
            // lines up with the left edge of the graphics.
            _clickButton.position = _leftWing.position;
        }
    }
}
