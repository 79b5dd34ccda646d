/*
 * Gives the char one horizontal push back toward the screen when it is on the floor within 40
 * units of either screen edge. After that single push the controller no longer acts.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using Lightomania.Abstracts;
    using Lightomania.Location.Abstracts;
    using Lightomania.Physics;
    using Microsoft.Xna.Framework;
    using System;
    using AppContext = Lightomania.Abstracts.AppContext;

    internal class EdgeScreenCaseController : CharController
    {
        private const int ACTIVATE_DISTANCE = 40;
        private bool _isInScreenBounds = true;

        protected override void onInitialize()
        {
            base.isUpdatable = true;
        }

        protected override void onUpdate()
        {
            if (this._isInScreenBounds && base.charEntity.floor.isOnFloor)
            {
                // This is the char's screen X: its position offset by the content parent's
                // position. Example: with appSize.X at 800, an X of 770 is past 760, so the char
                // is pushed left at -300.
                Vector2 vector = LocController.loc.content.parent.position + base.charEntity.position.vector;
                if (vector.X < 40f)
                {
                    this.moveOut(300f);
                }
                if (vector.X > (AppContext.appSize.X - 40f))
                {
                    this.moveOut(-300f);
                }
            }
        }

        private void moveOut(float impulsePower)
        {
            // Only the X velocity is replaced; the vertical velocity is kept.
            base.charEntity.body.linearVelocity = new Vector2(impulsePower, base.charEntity.body.linearVelocity.Y);
            this._isInScreenBounds = false;
        }
    }
}
