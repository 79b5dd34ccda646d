/*
 * Draws a stretchable tongue from two sprites, both centered horizontally. The second sprite is
 * scaled vertically to the requested length less 50, and the first is moved to sit at its end.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;

using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.Renderers {

	public class CharTongue : DisplayContainer {
		private float _textureHeight;
		private Sprite _sprite1;
		private Sprite _sprite2;
		
		public CharTongue(SpriteResource resource1, SpriteResource resource2) {
			_sprite1 = new Sprite(resource1);
			_sprite2 = new Sprite(resource2);
			_sprite1.anchor.X = _sprite1.size.X / 2;
			_sprite2.anchor.X = _sprite2.size.X / 2;
			_sprite1.position = new Vector2(0, _sprite2.size.Y);
			_textureHeight = _sprite2.size.Y;
			addChild(_sprite1);
			addChild(_sprite2);
		}
		
		public float length {
			set {
				// Lengths up to 50 give zero. A length of 70 gives 20, so with a 10-pixel texture
				// the second sprite is scaled by 2.
				float result = (value - 50) > 0 ? value - 50 : 0;
				_sprite1.position = new Vector2(0, result - 2);
				_sprite2.scaleY = result / _textureHeight;
			}
		}
	}
}
