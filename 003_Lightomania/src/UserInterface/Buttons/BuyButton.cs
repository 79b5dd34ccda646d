/*
 * Purchase button that shows an item's localised price on a red three-piece button. The button's
 * width follows the price text and stays centred on the control's x = 0. A click on the inner
 * button is forwarded as `clickAction` with this control as the argument.
 */
using System;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Utils;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Action = System.Action;

namespace Lightomania.UserInterface.Buttons
{
    internal class BuyButton : AppControl
    {
        private readonly StuffData _data;

        internal ThreePieceButton button;

        private TextLabel _priceLabel;

        private string _price = string.Empty;
        private bool _active;

        private Action<BuyButton> _clickAction;



        public BuyButton(StuffData data)
        {
            _data = data;

            construct();
        }

        private void construct()
        {
            button = new ThreePieceButton(CommonBundle.btn_buy_red, CommonBundle.btn_buy_red_down);
            button.parent = this;
            // Temporary width; `ThreePieceButton` forces the height to its panel's height, and
            // `validateLayout` replaces the width.
            button.size = V(150, 0);
            button.position = V(-button.size.X*0.5, 0);
            button.clickAction = dispatchBuyEvent;

            _priceLabel = new TextLabel(AppFont.FONT_35);
            _priceLabel.position = V(0, button.size.Y * 0.5f - 5f);
            _priceLabel.color = FontColor.SHOP_YELLOW;
            _priceLabel.hAlignment = HAlign.CENTER;
            _priceLabel.vAlignment = VAlign.MIDDLE;
            _priceLabel.parent = this;

            // Runs with an empty price at first, so the width is just the 40 padding until
            // `refresh` or `price` sets text.
            validateLayout();
        }

        protected void validateLayout()
        {
            _priceLabel.text = _price;

            // Width is the text width plus 40. For example, a text width of 60 gives 100, and the
            // button sits at x = -50, so it is centred on 0.
            size = V(_priceLabel.textWidth + 40, button.height);
            button.size = size;
            button.position = V(-button.size.X * 0.5, 0);

            validateControl();
        }

        public void refresh()
        {
            // Goes through the `price` setter, so the layout updates only when the localised price
            // has changed.
            price = _data.localizedPrice;
        }

        private void dispatchBuyEvent()
        {
            EventUtil.dispatch(_clickAction, this);
        }

        #region Properties
        public bool active
        {
            get { return _active; }
            set
            {
                _active = value;
                // An inactive button is drawn nearly transparent and disabled at the same time.
                alpha = !_active ? 0.2f : 1f;
                button.enabled = value;
            }
        }

        public string price
        {
            get { return _price; }
            set
            {
                // Skips relayout when the text is unchanged.
                if (_price != value)
                {
                    _price = value;

                    validateLayout();
                }
            }
        }

        public StuffData data { get { return _data; } }
        public TextLabel priceLabel { get { return _priceLabel; } }

        public event Action<BuyButton> clickAction
        {
            add { _clickAction += value; }
            remove { _clickAction -= value; }
        }
        #endregion
    }
}
