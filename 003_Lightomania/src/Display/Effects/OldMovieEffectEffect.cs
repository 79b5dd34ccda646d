/*
 * Wraps an old-movie shader with six parameters of its own. cacheEffectParameters looks each one
 * up by name, then sets defaults through the properties so the shader receives them; global alpha
 * gets no default there. Every setter writes straight to its cached parameter, so no property can
 * be set before the parameters are cached.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Location;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Lightomania.Display.Effects {
	public class OldMovieEffectEffect : EffectBase {
		private EffectParameter _globalAlphaParam;
		private EffectParameter _desaturationParam;
		private EffectParameter _toningParam;
		private float _globalAlpha;
		private float _desaturation;
		private float _toning;
		private EffectParameter _imageToneParam;
		private Vector3 _imageTone;
		private EffectParameter _darkToneParam;
		private Vector3 _darkTone;
		private EffectParameter _greyTransferParam;
		private Vector3 _greyTransfer;


		public OldMovieEffectEffect(GraphicsDevice device, EffectResource effectResource) : base(device, effectResource) {
		}

		protected OldMovieEffectEffect(SpriteEffect cloneSource) : base(cloneSource) {
		}

		override protected void cacheEffectParameters() {
			base.cacheEffectParameters();
			_globalAlphaParam = Parameters["GlobalAlpha"];
			_desaturationParam = Parameters["Desaturation"];
			_toningParam = Parameters["Toning"];
			_imageToneParam = Parameters["ImageTone"];
			_darkToneParam = Parameters["DarkTone"];
			_greyTransferParam = Parameters["GreyTransfer"];

			imageTone = new Vector3(0.815f, 0.666f, 0f);
			darkTone = new Vector3(0.313f, 0.258f, 0f);
			// These weights add up to 1 and are the common luma factors for red, green and blue.
			greyTransfer = new Vector3(0.3f, 0.59f, 0.11f);

			desaturation = 0.7f;
			toning = 0.5f;
		}


		public float globalAlpha {
			get { return _globalAlpha; }
			set {
				// A change within LocConstants.ZERO_EPSILON of the stored value is skipped. Since
				// the field starts at 0, a first assignment of 0 sends nothing to the shader.
				if (Math.Abs(_globalAlpha - value) > LocConstants.ZERO_EPSILON) {
					_globalAlpha = value;
					_globalAlphaParam.SetValue(_globalAlpha);
				}
			}
		}

		public float desaturation {
			get { return _desaturation; }
			set {
				_desaturation = value;
				_desaturationParam.SetValue(_desaturation);
			}
		}

		public float toning {
			get { return _toning; }
			set {
				_toning = value;
				_toningParam.SetValue(_toning);
			}
		}

		public Vector3 imageTone {
			get { return _imageTone; }
			set {
				_imageTone = value;
				_imageToneParam.SetValue(_imageTone);
			}
		}

		public Vector3 darkTone {
			get { return _darkTone; }
			set {
				_darkTone = value;
				_darkToneParam.SetValue(_darkTone);
			}
		}

		public Vector3 greyTransfer {
			get { return _greyTransfer; }
			set {
				_greyTransfer = value;
				_greyTransferParam.SetValue(_greyTransfer);
			}
		}
	}
}
