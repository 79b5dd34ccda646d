/*
 * Saturation shader wrapper with one float, cached from the "saturation" parameter after the base
 * caches its own. The setter writes to the shader only when the value moves by more than
 * LocConstants.ZERO_EPSILON, so a first assignment of 0 sends nothing.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Location;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display.Effects {
	public class SaturateEffect : EffectBase {
		private EffectParameter _saturationParam;
		private float _saturation;

		public SaturateEffect(GraphicsDevice device, EffectResource effectResource) : base(device, effectResource) {
		}

		protected SaturateEffect(SpriteEffect cloneSource) : base(cloneSource) {
		}

		override protected void cacheEffectParameters() {
			base.cacheEffectParameters();
			_saturationParam = Parameters["saturation"];
		}

		public float saturation {
			get {
				return _saturation;
			}
			set {
				if (Math.Abs(_saturation - value) > LocConstants.ZERO_EPSILON) {
					_saturation = value;
					_saturationParam.SetValue(_saturation);
				}
			}
		}
	}
}
