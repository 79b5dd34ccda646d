/*
 * Handles death by laser. It marks the character dead, mutes its sound controller, plays a laser
 * sound and plays the death animation once. When the animation ends, the body becomes a sensor,
 * the display object fades out over 200, an explosion particle for the character's type plays at
 * its position, and the shadows and trail are removed. Unlike camera death, the body is kept.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;

using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States
{
	public class CharDetectedByLaserState : CharState {

        public CharDetectedByLaserState() {
        }

		protected override void onInitialize() {
			base.onInitialize();
			charEntity.isDead = true;
			charEntity.soundsController.enabled = false;
			SoundHelper.playShort(SoundRes.laser_death);
			rendererController.mainAnim = CharAnims.char_an_died;
			rendererController.playToEndAndStop(CharAnims.char_an_died, onRendererComplete);
		}

		private void onRendererComplete() {
			charEntity.body.isSensor = true;
			DisplayObject displayObj = charEntity.renderer.displayObject;
			TweenUtil.tweenSelf(displayObj).duration(200).add(DisplayObject.ALPHA, 0f).onComplete(
				() => {
					charEntity.body.isSensor = true;
				}
			);
			loc.showParticleEffect((ParticleResource)CharAnims.char_explosion.anims[charEntity.typeNum],
				charEntity.position, loc.stickyFrontLayer);
			SoundHelper.playShort(SoundRes.fluff_flies);
			
			charEntity.wallShadow.removeSelf();
			charEntity.floorShadow.removeSelf();
			if (charEntity.trail != null) {
				charEntity.trail.removeSelf();
			}
		}
	}
}
