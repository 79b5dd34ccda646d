/*
 * Decides whether the char counts as on the floor, with a grace period. A qualifying contact sets
 * the flag at once, but the flag clears only after more than ten updates in a row without one. A
 * contact qualifies when it is touching, the other body has a COMMON-tagged fixture, and the
 * char's vertical speed is below 10.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Engine.Core;
    using Lightomania.Location.Abstracts;
    using Lightomania.Location.Data;
    using Lightomania.Physics;
    using Lightomania.Physics.Collision;
    using System;
    using System.Collections.Generic;

    public class FloorListener : CharController
    {
        private int _timer;
        /// <summary>
        /// Starts true, so the char counts as on the floor before any contact has been seen.
        /// </summary>
        private bool _isOnFloor = true;
        private PhysicsBody _body;

        protected override void onInitialize()
        {
            this._body = base.charEntity.body;
            base.isUpdatable = true;
        }

        protected override void onUpdate()
        {
            if (!this.isContact)
            {
                // Example: when contacts stop, the timer reaches 11 on the eleventh update, and
                // only then does the flag turn false.
                this._timer++;
                if (this._timer > 10)
                {
                    this._isOnFloor = false;
                }
            }
            else
            {
                this._isOnFloor = true;
                this._timer = 0;
            }
        }

        private bool isContact
        {
            get
            {
                List<PhysicsContact> contactList = this._body.getContactList(false);
                foreach (PhysicsContact contact in contactList)
                {
                    if (contact.isTouching && (this.checkForCorrectTag(contact) && this.checkForCorrectSpeed()))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool checkForCorrectTag(PhysicsContact contact)
        {
            // Picks whichever body of the contact is not the char's own.
            PhysicsBody body = !ReferenceEquals(this._body, contact.body1) ? contact.body1 : contact.body2;
            foreach (FarseerPhysics.Dynamics.Fixture fixture in body.boxBody.FixtureList)
            {
                // Each fixture's UserData is cast to FixtureData. One COMMON-tagged fixture on the
                // other body is enough.
                if (((FixtureData) fixture.UserData).tag == PhysicsTag.COMMON)
                {
                    return true;
                }
            }
            return false;
        }

        private bool checkForCorrectSpeed()
        {
            // Contacts made while the char moves fast vertically do not count, so brushing a
            // surface mid-jump keeps the timer running.
            return (Math.Abs(this._body.linearVelocity.Y) < 10.0);
        }

        public bool isOnFloor =>
            this._isOnFloor;
    }
}
