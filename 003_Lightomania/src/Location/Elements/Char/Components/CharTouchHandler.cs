/*
 * Tracks whether the player's touch is holding the char. A hold starts when a touch begins, or on
 * a later update while a touch is within reach, and it ends when the touch is released. The start
 * and end of a hold raise public events, and while a hold lasts each update reports activity
 * through the char's activity listener.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Common.Utils;
    using Lightomania.Location.Abstracts;
    using Lightomania.Location.Input;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;

    public class CharTouchHandler : CharController
    {
        private const int HOLD_DISTANCE = 70;
        /// <summary>
        /// Only touchOnCharBegin sets this and only touchOnCharEnd clears it, so the begin and end
        /// events always alternate.
        /// </summary>
        private bool _isTouchedOnChar;

        public event Action touchOnCharBeginEvent;

        public event Action touchOnCharEndEvent;

        protected override void onInitialize()
        {
            base.isUpdatable = true;
            base.charEntity.input.touchBeginEvent += new Action<TouchLocation>(this.onTouchBegin);
            base.charEntity.input.touchEndEvent += new Action<TouchLocation>(this.onTouchEnd);
        }

        protected override void onUpdate()
        {
            if (LocController.loc.gameState != GameState.ACTIVE)
            {
                return;
            }
            // This is checked again on each update, so a touch that slides onto the char, or a
            // char that lands under a still finger, starts a hold. The check is skipped while
            // loc.totalRevolutePressed is nonzero.
            if ((!this._isTouchedOnChar && this.touchCondition) && (LocController.loc.totalRevolutePressed == 0))
            {
                this.touchOnCharBegin();
            }
            if (this._isTouchedOnChar)
            {
                base.charEntity.activityListener.dispatchActivity();
            }
        }

        private void onTouchBegin(TouchLocation touch)
        {
            if (LocController.loc.gameState != GameState.ACTIVE)
            {
                return;
            }
            if (!this._isTouchedOnChar && this.touchCondition)
            {
                this.touchOnCharBegin();
            }
        }

        private void onTouchEnd(TouchLocation touch)
        {
            // Ending is not tied to the game state, so a hold that began while the game was ACTIVE
            // still ends after the state changes.
            if (this._isTouchedOnChar)
            {
                this.touchOnCharEnd();
            }
        }

        private void touchOnCharBegin()
        {
            this._isTouchedOnChar = true;
            base.charEntity.input.swallow = true;
            EventUtil.dispatch(this.touchOnCharBeginEvent);
        }

        private void touchOnCharEnd()
        {
            this._isTouchedOnChar = false;
            LocController.loc.activityListener.actionHappened();
            EventUtil.dispatch(this.touchOnCharEndEvent);
        }

        /// <summary>
        /// All three tests must pass: loc.charTouched is false, the touch is within 70 units of the
        /// char, and the char is either in its sticked state or on the floor.
        /// </summary>
        public bool touchCondition =>
            (!LocController.loc.charTouched && (this.isInArea && this.goodState));

        public bool isInArea =>
            (Vector2.Distance(base.charEntity.input.touchPosition, base.charEntity.position.vector) < 70f);

        private bool goodState =>
            ((base.charEntity.state == base.charEntity.stickedState) || base.charEntity.floor.isOnFloor);

        public bool isTouchedOnChar =>
            this._isTouchedOnChar;
    }
}
