/*
 * Shows what is still needed to unlock a pack: a decorated panel holding three centred text fields
 * and a wings-count icon with the number of wings still missing. construct builds the children
 * once and calls refresh, which fills in the texts and stacks them top to bottom, each placed from
 * the one above: the first message at y 80, the icon under its text, the second message 45 below
 * the icon, and the tip below that. Clicking the icon raises wingsClickEvent.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.UserInterface.Controls;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
    class LockedPackInfoPanel : AppControl
    {
        /// <summary>
        /// Added together with a further 20 as the gap between the unlock message and the tip.
        /// </summary>
        const int FIELDS_OFFSET = 5;

        readonly PackData _packData;
        
        TextField _missingMessage;
        TextField _toUnlockMessage;
        TextField _getMoreMessage;
        WingsCountIcon _wingsIcon;

        public LockedPackInfoPanel(Vector2 size, PackData packData) 
        {
            _packData = packData;
            this.size = size;
            construct();
        }

        void construct()
        {
            DecoratedNinePiecePanel panel = new DecoratedNinePiecePanel(CommonBundle.blue_panel_bg, CommonBundle.locked_pack_info_panel_decor);
            panel.parent = this;
            panel.size = size;

            _missingMessage = new TextField(AppFont.FONT_30);
            _missingMessage.parent = this;
            _missingMessage.hAlignment = HAlign.CENTER;
            // Fields are 60 narrower than the panel and are centred in refresh; a 600-wide panel
            // gives 540-wide fields at x 30.
            _missingMessage.size = new Vector2(size.X - 60, 200);
            _missingMessage.shadowColor = FontColor.BLUE_SHADOW;
            _missingMessage.shadowOffset = DisplayObject.V(3, 3);
            
            _toUnlockMessage = new TextField(AppFont.FONT_30);
            _toUnlockMessage.parent = this;
            _toUnlockMessage.hAlignment = HAlign.CENTER;
            _toUnlockMessage.size = new Vector2(size.X - 60, 200);
            _toUnlockMessage.shadowColor = FontColor.BLUE_SHADOW;
            _toUnlockMessage.shadowOffset = DisplayObject.V(3, 3);
            
            _getMoreMessage = new TextField(AppFont.FONT_30);
            _getMoreMessage.parent = this;
            _getMoreMessage.hAlignment = HAlign.CENTER;
            _getMoreMessage.size = new Vector2(size.X - 60, 200);
            _getMoreMessage.shadowColor = FontColor.BLUE_SHADOW;
            _getMoreMessage.shadowOffset = DisplayObject.V(3, 3);

            // Its count is filled in by refresh.
            _wingsIcon = new WingsCountIcon(0.7f, null, string.Empty);
            _wingsIcon.parent = this;
            _wingsIcon.hAlignment = HAlign.CENTER;

            _wingsIcon.clickAction += delegate { EventUtil.dispatch(wingsClickEvent); };

            refresh();
        }

        public event Action wingsClickEvent;

        public void refresh()
        {
            _missingMessage.text = messages.missingMessage;
            // Wings still missing: a cost of 30 with 12 collected shows 18; the difference is
            // shown as is.
            _wingsIcon.count = _packData.wingsCost - appData.totalWings;
            
            _toUnlockMessage.text = messages.toUnlockMessage;
            _getMoreMessage.text = messages.formulaTip;

            _missingMessage.position = DisplayObject.V((size.X - _missingMessage.size.X) * 0.5, 80);

            _wingsIcon.position = DisplayObject.V(size.X * 0.5, _missingMessage.position.Y + _missingMessage.textHeight);

            _toUnlockMessage.position = DisplayObject.V((size.X - _toUnlockMessage.size.X) * 0.5, _wingsIcon.position.Y + 45);
            
            _getMoreMessage.position = DisplayObject.V((size.X - _getMoreMessage.size.X) * 0.5, _toUnlockMessage.y + _toUnlockMessage.textHeight + FIELDS_OFFSET + 20);

            // Shrinks the tip by 0.01 scale per pass until its bottom fits the panel height,
            // setting the text again before each recheck; the scale is not reset at the start of
            // refresh, so a smaller scale carries over to later calls.
            while (_getMoreMessage.position.Y + _getMoreMessage.textHeight > this.size.Y)
            {
                _getMoreMessage.fontScale -= 0.01f;
                _getMoreMessage.text = messages.formulaTip;
            }
        }
    }
}
