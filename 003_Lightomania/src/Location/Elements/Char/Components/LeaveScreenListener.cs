/*
 * Checks on each update whether the char's screen X is within the app width plus a 10-unit margin
 * on each side. leaveScreenEvent is raised on every update the char is outside, not only once.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Common.Utils;
    using Lightomania.Abstracts;
    using Lightomania.Location.Abstracts;
    using Microsoft.Xna.Framework;
    using System;
    using AppContext = Lightomania.Abstracts.AppContext;

    public class LeaveScreenListener : CharController
    {
        private const int OFFSET = 10;
        public bool isInScreenBounds;

        public LeaveScreenListener()
        {
            base.isUpdatable = true;
            this.isInScreenBounds = true;
        }

        public event Action leaveScreenEvent;

        protected override void onUpdate()
        {
            Vector2 vector = LocController.loc.content.parent.position + base.charEntity.position.vector;
            // Example: with appSize.X at 800, X must be above -10 and below 810.
            this.isInScreenBounds = (vector.X > -10f) && (vector.X < (AppContext.appSize.X + 10f));
            if (!this.isInScreenBounds)
            {
                EventUtil.dispatch(this.leaveScreenEvent);
            }
        }
    }
}
