/*
 * Runs a character's death by thorns. On initialization it marks the character dead, mutes its
 * sound controller and plays the death animation once. When that animation ends, it fades the
 * display object to zero alpha over 200, spawns the explosion particle effect for the character's
 * type, plays a sound and detaches both shadows and any trail.
 */
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using System;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Bundles;

namespace Lightomania.Location.Elements.Char.States
{
	public class CharThornedState:CharState
	{
		public CharThornedState()
		{
			
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			charEntity.isDead = true;
			charEntity.soundsController.enabled = false;
			rendererController.mainAnim = CharAnims.char_an_died;
			
			rendererController.playToEndAndStop(CharAnims.char_an_died, onRendererComplete);
		}
		
		private void onRendererComplete()
		{
			DisplayObject displayObject = charEntity.renderer.displayObject;
			
			TweenUtil.tweenSelf(displayObject).duration(200).add(DisplayObject.ALPHA, 
					           0f);
					           
			// The explosion resource is picked by the character's typeNum, so typeNum must be a
			// valid index into that animation list.
			LocController.loc.showParticleEffect((ParticleResource)(object)CharAnims.char_explosion.anims[charEntity.typeNum],
					                                charEntity.position,
					                                LocController.loc.stickyFrontLayer);
					                                
			SoundHelper.playShort(SoundRes.fluff_flies);
			
			charEntity.wallShadow.removeSelf();
			charEntity.floorShadow.removeSelf();
			// Only the trail is checked for null; both shadows are removed unconditionally.
			if (charEntity.trail != null)charEntity.trail.removeSelf();
		}
	}
}
