/*
 * Builds a fixed table of character animation sets in the static constructor, one CharAnims
 * instance per public static field. Each set pairs two resources by index: slot 0 is the plain
 * variant and slot 1 the member suffixed _purple or _violet, and sounds, when present, follow the
 * same index. Callers pick a set through a static field and an entry by variant index. The table
 * is filled once, before the first access to any static member. The fields are public and mutable,
 * so assigning one later replaces that shared entry for every user.
 */
using RallaTo.Engine.Resources;
using Lightomania.Bundles;

namespace Lightomania.Location.Data
{
	public class CharAnims
	{
		public static CharAnims char_beating;
		public static CharAnims char_explosion;
		public static CharAnims char_an_pull;
		public static CharAnims char_an_fly;
		public static CharAnims char_an_fly_rebound;
		public static CharAnims char_an_hit;
		public static CharAnims char_an_post_hit;
		public static CharAnims char_an_grabslamp;
		public static CharAnims char_an_died;
		public static CharAnims char_an_electric;
		public static CharAnims char_an_electric_lamp;
		public static CharAnims char_an_sad;
		public static CharAnims char_an_happy2;
		public static CharAnims char_an_happy3;
		public static CharAnims char_an_impossible_pull;
		public static CharAnims char_an_impatient;
		public static CharAnims char_an_breathe;
		public static CharAnims char_an_fly_from_lamp;
		public static CharAnims char_an_fly_to_lamp;
		public static CharAnims char_an_push;
		public static CharAnims char_an_slip;
		public static CharAnims char_an_slip2;
		public static CharAnims char_an_slip3;
		public static CharAnims char_an_scratching;
		public static CharAnims char_an_cough;

		/// <summary>
		/// Two entries per set, indexed by variant. Entries may be particle resources or bundle
		/// animations, which is why the base type is used.
		/// </summary>
		public ResourceBase[] anims;
		/// <summary>
		/// Stays null for sets built without sounds, so readers must handle a null array, not only
		/// null entries.
		/// </summary>
		public SoundResource[] sounds;
		/// <summary>
		/// Defaults to true; the static constructor clears it only for char_an_fly and char_an_hit.
		/// </summary>
		public bool autoplay = true;

		/// <summary>
		/// The local is reassigned to a new instance at the start of every block, so each static
		/// field gets its own object even though one variable is reused.
		/// </summary>
		static CharAnims()
		{
			var anims = new CharAnims();
			// The array is created as ParticleResource[] and stored in a ResourceBase[] field
			// through array covariance. Writing a non-particle resource into anims for
			// char_beating or char_explosion would therefore throw ArrayTypeMismatchException at
			// runtime.
			anims.anims = new ParticleResource[] {LocParticles.char_beating, LocParticles.char_beating_violet};
			char_beating = anims;

			anims = new CharAnims();
			anims.anims = new ParticleResource[] {LocParticles.char_explosion, LocParticles.char_explosion_violet};
			char_explosion = anims;
			
			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_pull, LocBundle.char_an_pull_purple};
			char_an_pull = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_fly, LocBundle.char_an_fly_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_fly, SoundRes.char_an_fly_purple};
			anims.autoplay = false;
			char_an_fly = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_fly_rebound, LocBundle.char_an_fly_rebound_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_fly_rebound, SoundRes.char_an_fly_rebound_purple};
			char_an_fly_rebound = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_hit, LocBundle.char_an_hit_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_hit, SoundRes.char_an_hit_purple};
			anims.autoplay = false;
			char_an_hit = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_post_hit, LocBundle.char_an_post_hit_purple};
			char_an_post_hit = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_grabslamp, LocBundle.char_an_grabslamp_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_grabslamp, SoundRes.char_an_grabslamp_purple};
			char_an_grabslamp = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_died, LocBundle.char_an_died_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_died, SoundRes.char_an_died_purple};
			char_an_died = anims;

			anims = new CharAnims();
			// Both slots reference the same resource, so the variant index makes no difference for
			// this set; char_an_electric_lamp below is built the same way.
			anims.anims = new ResourceBase[] {LocBundle.char_an_electric, LocBundle.char_an_electric};
			char_an_electric = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_electric_lamp, LocBundle.char_an_electric_lamp};
			char_an_electric_lamp = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_sad, LocBundle.char_an_sad_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_sad, SoundRes.char_an_sad_purple};
			char_an_sad = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_happy2, LocBundle.char_an_happy2_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_happy2, SoundRes.char_an_happy2_purple};
			char_an_happy2 = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_happy3, LocBundle.char_an_happy3_purple};
			char_an_happy3 = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_impossible_pull, LocBundle.char_an_impossible_pull_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_impossible_pull, SoundRes.char_an_impossible_pull_purple};
			char_an_impossible_pull = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_impatient, LocBundle.char_an_impatient_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_impatient, SoundRes.char_an_impatient_purple};
			char_an_impatient = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_breathe, LocBundle.char_an_breathe_purple};
			char_an_breathe = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_fly_from_lamp, LocBundle.char_an_fly_from_lamp_purple};
			anims.sounds = new SoundResource[] {SoundRes.char_an_fly_from_lamp, SoundRes.char_an_fly_from_lamp_purple};
			char_an_fly_from_lamp = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_fly_to_lamp, LocBundle.char_an_fly_to_lamp_purple};
			char_an_fly_to_lamp = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_push, LocBundle.char_an_push_purple};
			char_an_push = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_slip, LocBundle.char_an_slip_purple};
			char_an_slip = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_slip2, LocBundle.char_an_slip2_purple};
			char_an_slip2 = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_slip3, LocBundle.char_an_slip3_purple};
			char_an_slip3 = anims;

			anims = new CharAnims();
			anims.anims = new ResourceBase[] {LocBundle.char_an_scratching, LocBundle.char_an_scratching_purple};
			// Only the animation differs by variant here; both sound slots hold the same resource.
			anims.sounds = new SoundResource[] {SoundRes.char_an_scratching, SoundRes.char_an_scratching};
			char_an_scratching = anims;

			anims = new CharAnims();
			// Slot 0 is null in both arrays, so only index 1 yields a resource for this set and an
			// index-0 lookup gets null.
			anims.anims = new ResourceBase[] {null, LocBundle.char_an_cough_purple};
			anims.sounds = new SoundResource[] {null, SoundRes.char_an_cough};
			char_an_cough = anims;
		}


	}
}
