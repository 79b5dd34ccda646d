/*
 * Handles death after being spotted by a camera. It marks the character dead, mutes its sounds,
 * lights an alarm effect on the fore layer and plays the death animation once without returning to
 * another. When the animation ends, the body, shadows and trail are removed and the renderer
 * pulses without end.
 */
using RallaTo.Display;
using RallaTo.Motion;

using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Effects;

namespace Lightomania.Location.Elements.Char.States
{
	public class CharDetectedByCameraState : CharState {

        public CharDetectedByCameraState() {
        }

		protected override void onInitialize() {
			base.onInitialize();
			charEntity.isDead = true;
			charEntity.soundsController.enabled = false;
			rendererController.mainAnim = CharAnims.char_an_died;

			//light up camera light
			AlarmEffect alarm = new AlarmEffect(LocBundle.mcAlarmLight, loc.foreLayer, AppContext.appSize);
			loc.engine.addComponent(alarm);

			rendererController.playToEndAndStop(CharAnims.char_an_died, onRendererComplete);
		}

		private void onRendererComplete() {
			scaleInOut();
			charEntity.body.removeSelf();
			charEntity.wallShadow.removeSelf();
			charEntity.floorShadow.removeSelf();
			if (charEntity.trail != null) {
				charEntity.trail.removeSelf();
			}
		}

		private void scaleInOut() {
			// Shrinks to .85, then grows to 1.15, over 300 each, then restarts itself on
			// completion, so the pulse never stops.
			TweenUtil
			.tween(loc.engine, charEntity.renderer.displayObject, 300, DisplayObject.SCALE_XY, .85f)
			.tween(300, DisplayObject.SCALE_XY, 1.15f)
			.onComplete(scaleInOut);
		}
	}
}
