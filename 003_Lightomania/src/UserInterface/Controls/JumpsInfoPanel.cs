/*
 * Shows a jump counter as "total / max" beside a background and a jump icon. Setting either count
 * rewrites both labels. showJumpEffect pulses the icon, and setFailState turns the total red and
 * renders the background and icon through a grayscale effect; nothing resets the fail state
 * afterward. TOTAL_JUMPS gives tweens access to totalJumps, so an animated count updates its label
 * on every step.
 */
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using Lightomania.Display.Effects;
using RallaTo.Motion.Properties;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Controls
{
    internal class JumpsInfoPanel : AppControl
    {
        private Sprite _jumpBonusIcon;
        private TextLabel _totalJumpsLabel;
        private TextLabel _maxJumpsLabel;

        private int _totalJumps;
        private int _maxJumps;
        private GrayscaleEffect _grayscaleEffect;
        private Sprite _back;
        private bool _isFailState;

        public JumpsInfoPanel()
        {
            construct();
        }

        private void construct()
        {
            _back = new Sprite(CommonBundle.jumps_panel_back)
                {
                    parent = this,
                    scaleXY = 0.495f
                };
            
            
            _jumpBonusIcon = new Sprite(CommonBundle.award_jump)
                {
                    parent = this,
                    position = V(-3,20),
                    scaleXY = 0.5f
                };


            // The slash is centered at pt, the total is right-aligned ending 8 to its left, and
            // the max is left-aligned starting 8 to its right.
            Vector2 pt = V(_back.width * 0.5 + 5, 0);

            _totalJumpsLabel = new TextLabel(AppFont.FONT_30)
                {
                    hAlignment = HAlign.RIGHT,
                    color = FontColor.GREEN,
                    position = V(pt.X - 8,pt.Y),
                    parent = this
                };

            var slashLabel = new TextLabel(this, AppFont.FONT_30)
                {
                    text = "/",
                    hAlignment = HAlign.CENTER,
                    position = pt
                };


            _maxJumpsLabel = new TextLabel(AppFont.FONT_30)
                {
                    hAlignment = HAlign.LEFT,
                    position = V(pt.X + 8,pt.Y),
                    parent = this
                };


            // The effect is created once here and reused by setFailState.
            _grayscaleEffect = new GrayscaleEffect(Stage.graphicsDevice, EffectsBundle.grayscale);
        }

        public void setFailState()
        {
            _totalJumpsLabel.color = FontColor.RED;
            // One DrawOptions object is shared by the background and the icon; the labels stay in
            // color.
            var drawOptions = new DrawOptions { effect = _grayscaleEffect };
            _back.drawOptions = drawOptions;
            _jumpBonusIcon.drawOptions = drawOptions;
            _isFailState = true;
        }

        /// <summary>
        /// Because writes go through the totalJumps setter, each tween step also refreshes the
        /// labels.
        /// </summary>
        public static readonly IntProperty<JumpsInfoPanel> TOTAL_JUMPS =
            new IntProperty<JumpsInfoPanel>(o => o.totalJumps, (o, value) => o.totalJumps = value);

        public void showJumpEffect()
        {
            // Any pulse still running is removed first, so repeated calls restart the pulse
            // instead of stacking.
            TweenUtil.removeSelfTweens(_jumpBonusIcon);
            // The icon scales up to 0.6 over 300 and back to 0.5 over 300; 0.5 matches the scale
            // set in construct.
            TweenUtil.tweenSelf(_jumpBonusIcon, 300)
                .add(DisplayObject.SCALE_XY, 0.6f)
                .tween(300)
                    .add(DisplayObject.SCALE_XY, 0.5f);
        }

        public int totalJumps
        {
            get { return _totalJumps; }
            set
            {
                _totalJumps = value;
                validate();
            }
        }

        public int maxJumps
        {
            get { return _maxJumps; }
            set
            {
                _maxJumps = value;
                validate();
            }
        }

        /// <summary>
        /// Both labels are rewritten on every change, and they stay empty until one of the counts
        /// is set.
        /// </summary>
        private void validate()
        {
            _totalJumpsLabel.text = _totalJumps.ToString();
            _maxJumpsLabel.text = _maxJumps.ToString();
        }

        public bool isFailState
        {
            get { return _isFailState; }
        }
    }
}
