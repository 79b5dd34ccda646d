/*
 * Plays this character's hit sound when it strikes a COMMON-tagged body faster than 140, at most
 * once per second. The sound plays only while enabled, on screen and outside the GOAL state, and
 * is chosen by the character's type number.
 */
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Physics.Collision;
using RallaTo.Engine.Resources;
using RallaTo.Common.Utils;
using RallaTo.Display;
using System;

namespace Lightomania.Location.Elements.Char.Components
{
	public class CharSoundsController : CharController
	{
		private const int MIN_SOUND_TIME = 1000;
		
		private int _lastSoundTime;
		
		public bool enabled = true;

		public CharSoundsController()
		{
		}
		
		protected override void onInitialize()
		{
			// Setting the last time 100 ms ahead keeps any hit sound from playing in the first
			// 1100 ms after initialization.
			_lastSoundTime = Environment.TickCount + 100;
			loc.world.getContactListener(charEntity.tag, PhysicsTag.COMMON).onContact += onContact;
		}
		
		protected override void onDispose()
		{
			loc.world.getContactListener(charEntity.tag, PhysicsTag.COMMON).onContact -= onContact;
		}
		
		private void onContact(PhysicsContact contact)
		{
			if(!enabled)
				return;
			int deltaTime = Environment.TickCount - _lastSoundTime;
			float len = charEntity.body.linearVelocity.Length();
			if(deltaTime > MIN_SOUND_TIME
				&& charEntity.screenListener.isInScreenBounds
				&& loc.gameState != GameState.GOAL && len > 140)
			{
				SoundResource res = CharAnims.char_an_hit.sounds[charEntity.typeNum];
				SoundHelper.playShort(res);
				_lastSoundTime = Environment.TickCount;
			}
		}
	}
}
