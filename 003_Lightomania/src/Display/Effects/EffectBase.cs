using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display.Effects {
	/// <summary>
	/// Base of the shader effects. The shaders cannot be compiled for this build, so an effect is a
	/// plain SpriteEffect: it draws its sprites unchanged, and Parameters holds only the sprite
	/// transform (a shader parameter looked up by name is null).
	/// </summary>
	public class EffectBase : SpriteEffect {
		public EffectBase(GraphicsDevice device, EffectResource effectResource) : base(device) {
			cacheEffectParameters();
		}

		protected EffectBase(SpriteEffect cloneSource) : base(cloneSource) {
			cacheEffectParameters();
		}

		protected virtual void cacheEffectParameters() {
		}
	}
}
