/*
 * Declares two static resource catalogues. One holds particle resources stored under particles/,
 * each paired with a texture sprite from CommonBundle. The other holds shader effect resources
 * whose paths come from a format string. Each catalogue's create helper only builds a path and
 * wraps it in a resource object. The static readonly fields call it once each during type
 * initialization.
 */
namespace Lightomania.Bundles
{
	public class CommonParticles : RallaTo.Engine.Resources.ContentBundle
	{
		/// <summary>
		/// Prefixes the name with particles/, so create("main_dust", CommonBundle.ball) gives the
		/// path particles/main_dust with the ball texture.
		/// </summary>
		public static RallaTo.Engine.Resources.ParticleResource create(string name, RallaTo.Engine.Resources.SpriteResource textureRes) {
			return new RallaTo.Engine.Resources.ParticleResource(
			    "particles/" + name,
			    textureRes
			);
		}

		/// <summary>
		/// Textures are shared across fields: ball serves five of them, star three, and ball_star
		/// and lamp_shine_ball one each.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.ParticleResource level_complete_lamp_flies = create("level_complete_lamp_flies", CommonBundle.ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource main_dust = create("main_dust", CommonBundle.ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource main_lamp_appear = create("main_lamp_appear", CommonBundle.ball_star);
		public static readonly RallaTo.Engine.Resources.ParticleResource main_name_appear = create("main_name_appear", CommonBundle.ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource word_appear = create("word_appear", CommonBundle.star);
		public static readonly RallaTo.Engine.Resources.ParticleResource star_appear = create("star_appear", CommonBundle.star);
		public static readonly RallaTo.Engine.Resources.ParticleResource flash_appear = create("flash_appear", CommonBundle.ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource jump_bonus_appear = create("jump_bonus_appear", CommonBundle.star);
		public static readonly RallaTo.Engine.Resources.ParticleResource lamp_shine = create("lamp_shine", CommonBundle.lamp_shine_ball);
		public static readonly RallaTo.Engine.Resources.ParticleResource level_button_select = create("level_button_select", CommonBundle.ball);
	}
}

namespace Lightomania.Bundles
{
	internal class EffectsBundle : RallaTo.Engine.Resources.ContentBundle
	{
		public static RallaTo.Engine.Resources.EffectResource create(string name) {
			string bundleExt = "ogl.mgfxo";
			// With bundleExt fixed, create("sepia") yields shaders/sepia.ogl.mgfxo. Every effect
			// in this class gets the same extension.
			string path = string.Format("shaders/{0}.{1}", name, bundleExt);
			return new RallaTo.Engine.Resources.EffectResource(path);
		}
		
		public static readonly RallaTo.Engine.Resources.EffectResource grayscale = create("grayscale");
		public static readonly RallaTo.Engine.Resources.EffectResource old_movie = create("old_movie");
		public static readonly RallaTo.Engine.Resources.EffectResource saturate = create("saturate");
		public static readonly RallaTo.Engine.Resources.EffectResource sepia = create("sepia");
	}
}
