/*
 * Grayscale effect type that passes its load and clone constructors straight to EffectBase and
 * adds no parameters.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display.Effects {
	public class GrayscaleEffect : EffectBase {
		public GrayscaleEffect(GraphicsDevice device, EffectResource effectResource) : base(device, effectResource) {
		}

		protected GrayscaleEffect(SpriteEffect cloneSource) : base(cloneSource) {
		}
	}
}
