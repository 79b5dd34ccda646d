/*
 * On reaching the goal, plays the lamp-grab animation once and holds its last frame. It removes
 * the shadows and moves the lamp rope to the fore layer; only flash contacts are still handled.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Physics.Collision;

namespace Lightomania.Location.Elements.Char.States
{
	public class CharGoalState : CharState {

        public CharGoalState() {
        }

		protected override void onInitialize() {
			base.onInitialize();
			rendererController.playToEndAndStop(CharAnims.char_an_grabslamp);
			rendererController.mainAnim = CharAnims.char_an_grabslamp;
			charEntity.wallShadow.removeSelf();
			charEntity.floorShadow.removeSelf();
			loc.lamp.ropeRenderer.layer = loc.foreLayer;
		}

		internal override void onContactFlash(PhysicsContact contact) {
			CharActions.contactFlash(charEntity, contact);
		}
	}
}
