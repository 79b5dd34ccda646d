/*
 * Plays the wake-up animation with a sleep sound chosen by the character's type. It returns the
 * character to its stay state when the animation ends, or at once if the character is touched
 * first.
 */
using System;
using Lightomania.Location.Data;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;

namespace Lightomania.Location.Elements.Char.States
{
	public class CharWakeUpState:CharState
	{
		private SoundResource[] _sleepSounds;
		public CharWakeUpState()
		{
			_sleepSounds = new SoundResource[]{
				SoundRes.char_an_sleep3,
				SoundRes.char_an_sleep3_purple,
			};
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			rendererController.playToEnd(CharAnims.char_an_slip3, onPlayCompleted);
			
			// typeNum indexes the two-entry sound array, so only types 0 and 1 have a sound.
			SoundResource sound = _sleepSounds[charEntity.typeNum];
			SoundHelper.playShort(sound);
		}
		
		private void onPlayCompleted()
		{
			charEntity.state = charEntity.stayState;
		}
		
		internal override void onTouchOnCharBegin()
		{
			charEntity.state = charEntity.stayState;
		}
	}
}
