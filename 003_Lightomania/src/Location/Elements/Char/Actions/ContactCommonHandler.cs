/*
 * Handles COMMON-tagged contacts for one character. A sticked character touching a non-sensor
 * fixture switches to flyState and nothing else happens. Otherwise a flying character gets
 * post-hit as its main animation, the hit animation plays to its end, and beating particles appear
 * at performance level 1 or higher.
 */
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Location.Elements.Char;
using Lightomania.Physics.Collision;

namespace Lightomania.Location.Elements.Char.Actions {
    class ContactCommonHandler : CharContactHandler {

        #region Constructor
        // constructor
        // ---------------------------------------------------

        public ContactCommonHandler(CharEntity entity) : base(entity, PhysicsTag.COMMON) {}

        #endregion

        // protected / private
        // ---------------------------------------------------

        protected override void onContact(PhysicsContact contact) {
            if (charEntity.state is CharStickedState) {
                onContactStickedState(contact); return;
            }

            if (charEntity.state is CharFlyState) {
                charEntity.charState.rendererController.mainAnim = CharAnims.char_an_post_hit;
            }

            charEntity.charState.rendererController.playToEnd(CharAnims.char_an_hit);

            if (LocController.app.performanceLevel.level >= 1) {
                // The particle resource is picked by typeNum: 0 for red, 1 for purple.
                LocController.loc.showParticleEffect((ParticleResource) CharAnims.char_beating.anims[charEntity.typeNum], entity.position, LocController.loc.stickyFrontLayer);
            }
        }

        // private
        // ---------------------------------------------------
        private void onContactStickedState(PhysicsContact contact) {
            // Touching a sensor leaves the sticked state unchanged.
            if (!findContactFixture(contact).IsSensor) {
                charEntity.state = charEntity.flyState;
            }
        }

    }
}
