/*
 * Drives a character's sleep. On entry it plays the falling-asleep animation and sound, then loops
 * a sleep sound once that animation ends. Two timers share one random start: the first shows the
 * dream tips, and the second, 10 seconds later, dispatches an activity on the character. When an
 * activity happens, the tips are hidden and the character moves to its wake-up state. A flash
 * contact moves it straight to the stay state. Thorn, laser, camera and sticky events are handed
 * to CharActions.
 */
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using Lightomania.Location.Data;
using Lightomania.Physics.Collision;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Bundles;
using System;


namespace Lightomania.Location.Elements.Char.States
{
	public class CharSleepState : CharState
	{
		 
		private TimerActivity _showDreamTimer;
		private TimerActivity _hideDreamTimer;
		private SoundResource[] _fallSleepSounds;
		private SoundResource[] _sleepSounds;

		public CharSleepState() 
		{
			// Both sound arrays are indexed by charEntity.typeNum, so they hold one entry per type
			// value in use.
			_fallSleepSounds = new SoundResource[]{SoundRes.char_an_sleep2,SoundRes.char_an_sleep2_purple};
			_sleepSounds = new SoundResource[]{SoundRes.char_an_sleep,SoundRes.char_an_sleep_purple};
		}

		protected override void onInitialize()
		{
			base.onInitialize ();
			setTimers();
			isUpdatable = true;
			rendererController.mainAnim = CharAnims.char_an_slip2;
			// mainAnim is set before playToEnd; onFallSleepAnimationComplete starts the looping
			// sound when the clip finishes.
			rendererController.playToEnd(CharAnims.char_an_slip, onFallSleepAnimationComplete);

			var sleepSound = _fallSleepSounds[charEntity.typeNum];
			SoundHelper.playShort(sleepSound, false);
		}

		protected override void onDispose()
		{
			base.onDispose ();
			var sleepSound = _sleepSounds[charEntity.typeNum];
			// Fades out the looping sleep sound begun in onFallSleepAnimationComplete.
			SoundHelper.fadeOutAndStop(sleepSound, 100);
		}

		private void onFallSleepAnimationComplete()
		{
			var sleepSound = _sleepSounds[charEntity.typeNum];
			SoundHelper.playLong(sleepSound, true);
		}

		protected override void onUpdate ()
		{
			if(_showDreamTimer.tick)
			{
				charEntity.dreamTipsController.show();
			}
			if(_hideDreamTimer.tick)
			{
				charEntity.activityListener.dispatchActivity();
			}
		}

		private void setTimers()
		{
			// One random offset feeds both timers. For example, 12000 shows the tips at 12000 and
			// dispatches the activity at 22000.
			var time = RandomUtil.randomInt(5 * 1000, 25 * 1000);
			_showDreamTimer = new TimerActivity(time, 5);
			_hideDreamTimer = new TimerActivity(time + 10 * 1000, 5);
		}

		internal override void onActivityHappened ()
		{
			charEntity.dreamTipsController.hide();
			// Hides the dream tips before the state switch so they do not outlive the sleep state.
			charEntity.state = charEntity.wakeUpState;
		}

		internal override void onContactThorn (PhysicsContact contact)
		{
			CharActions.contactThorn(charEntity, contact);
		}

		internal override void onCharDetectedByLaser ()
		{
			CharActions.setDetectedByLaser(charEntity);
		}
		
		internal override void onCharDetectedByCamera ()
		{
			CharActions.setDetectedByCamera(charEntity);
		}
		
		internal override void onContactFlash (PhysicsContact contact)
		{
			CharActions.contactFlash(charEntity, contact);
			// After the flash is handled, the character returns to stayState directly rather than
			// going through wake-up.
			charEntity.state = charEntity.stayState;
		}

		internal override void onContactSticky (PhysicsContact contact)
		{
			CharActions.contactSticky(charEntity, contact);
		}
	}
}
