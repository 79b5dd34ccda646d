using System;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
using Lightomania.Utils;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Plays the sound of the surface an entity hits, for contacts of its tag with COMMON bodies;
	/// slow touches make no sound, and one sound allows the next only after a pause.
	/// </summary>
	public class SoundsCollisionController : LocController
	{
		private const float MIN_VELOCITY = 3;
		private const int MIN_SOUND_TIME = 300;

		private readonly string _tag;
		private PhysicsEntity _entity;
		private int _lastSoundTime;

		public SoundsCollisionController(string tag)
		{
			_tag = tag;
		}

		protected override void onInitialize()
		{
			_entity = (PhysicsEntity)parent;
			_lastSoundTime = Environment.TickCount;
			loc.world.getContactListener(_tag, PhysicsTag.COMMON).onContact += onContact;
		}

		protected override void onDispose()
		{
			loc.world.getContactListener(_tag, PhysicsTag.COMMON).onContact -= onContact;
		}

		private void onContact(PhysicsContact contact)
		{
			if (_entity.body == null || (contact.body1 != _entity.body && contact.body2 != _entity.body)) return;
			if (loc.gameState == GameState.LOSE || loc.gameState == GameState.INACTIVE) return;
			if (Environment.TickCount - _lastSoundTime < MIN_SOUND_TIME) return;
			// As the ladder's listener measures it: a moving body hitting a resting one counts.
			float velocity = contact.body1.boxBody.LinearVelocity.Length() + contact.body2.boxBody.LinearVelocity.Length();
			if (tryToPlayCollisionSound(contact, velocity, _entity))
			{
				_lastSoundTime = Environment.TickCount;
			}
		}

		/// <summary>
		/// Plays the sound of the other body's surface (the entity's own when the other has none)
		/// if the hit is fast enough; false when nothing played. Only surfaces with a sound of
		/// their own in SoundRes make one.
		/// </summary>
		public static bool tryToPlayCollisionSound(PhysicsContact contact, float velocity, PhysicsEntity entity)
		{
			if (velocity < MIN_VELOCITY) return false;
			string surface = ((FixtureData)ContactUtil.findContactFixture(entity, contact).UserData).surfaceType
				?? ((FixtureData)ContactUtil.findOwnerContactFixture(entity, contact).UserData).surfaceType;
			SoundResource sound = getSurfaceSound(surface);
			if (sound == null) return false;
			SoundHelper.playShort(sound);
			return true;
		}

		private static SoundResource getSurfaceSound(string surface)
		{
			switch (surface)
			{
				case SurfaceType.STICKY:
					return SoundRes.sticky;
				default:
					return null;
			}
		}
	}
}
