/*
 * Declares a location's particle effects as static fields, each built on first use of the class by
 * passing CommonParticles.create an effect name equal to its field name and one LocBundle texture.
 */
namespace Lightomania.Bundles
{
	/// <summary>
	/// Particle effects of a location, drawn with LocBundle textures. Loaded with LocBundle
	/// (AppBundles.locationBundles), after it.
	/// </summary>
	public class LocParticles : RallaTo.Engine.Resources.ContentBundle
	{
		/// <summary>
		/// The beating and explosion effects and their violet variants all draw with
		/// LocBundle.wool.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.ParticleResource char_beating = CommonParticles.create("char_beating", LocBundle.wool);
		public static readonly RallaTo.Engine.Resources.ParticleResource char_beating_violet = CommonParticles.create("char_beating_violet", LocBundle.wool);
		public static readonly RallaTo.Engine.Resources.ParticleResource char_explosion = CommonParticles.create("char_explosion", LocBundle.wool);
		public static readonly RallaTo.Engine.Resources.ParticleResource char_explosion_violet = CommonParticles.create("char_explosion_violet", LocBundle.wool);
		/// <summary>
		/// The trail and the lamp reaction use LocBundle.ball; lamp_flies alone uses
		/// LocBundle.part.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.ParticleResource char_trail1 = CommonParticles.create("char_trail1", LocBundle.ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource lamp_flies = CommonParticles.create("lamp_flies", LocBundle.part);
		public static readonly RallaTo.Engine.Resources.ParticleResource lamp_reaction = CommonParticles.create("lamp_reaction", LocBundle.ball);
	}
}
