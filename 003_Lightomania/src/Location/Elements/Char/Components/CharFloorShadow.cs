/*
 * Draws the character's shadow on the floor layer, kept at the floor's height and moved sideways
 * to where the line from the lamp through the character meets the floor. The shadow grows and
 * fades as the character rises above the floor.
 */
using Microsoft.Xna.Framework;
using Lightomania.Location.Abstracts;
using RallaTo.Display;
using Lightomania.Bundles;
using System;

namespace Lightomania.Location.Elements.Char.Components
{
	public class CharFloorShadow : LocController
	{
		private Sprite _shadowRenderer;
		private CharEntity _char;
		private Vector2 _light;
		private Vector2 _shadowPosition = new Vector2();
		
		private const float MIN_ALPHA = 0.05f;
		private const float MAX_ALPHA = 0.4f;
		private const float MIN_SCALE = 1.1f;
		private const float MAX_SCALE = 1.5f;

		public CharFloorShadow()
		{
			_shadowRenderer = new Sprite(LocBundle.char_floor_shadow);
		}
		protected override void onInitialize()
		{
			isUpdatable = true;
			_char = (CharEntity)parent;
			loc.floorLayer.addChild(_shadowRenderer);
			_shadowPosition.Y = LocConstants.FLOOR_POSITION;
		}
		
		protected override void onDispose()
		{
			_shadowRenderer.detachFromContainer();
		}

		protected override void onUpdate()
		{
			_light = GameLocation.instance.lamp.position.vector;
			double distanceToFloor = LocConstants.FLOOR_POSITION - _char.position.y;
			// Height is measured against 300. At the floor the scale is 1.1 and alpha 0.45; at 300
			// above it, the scale is 2.6 and alpha 0.05.
			float distScale = (float)distanceToFloor / 300;
			
			_shadowRenderer.scaleX = MIN_SCALE + MAX_SCALE * distScale;
			_shadowRenderer.scaleY = 0.8f * _shadowRenderer.scaleX;
			_shadowRenderer.alpha  = MIN_ALPHA + MAX_ALPHA * (1 - distScale);
			
			// The line runs from the lamp through a point 20 below the character's y. With the
			// lamp at (0,0), the character at (100,180) and the floor at 400, k is 2 and the
			// shadow x is 200.
			float k = ( (_char.position.vector.Y + 20) - _light.Y ) / ( _char.position.vector.X - _light.X );
			float deltX = (LocConstants.FLOOR_POSITION - _light.Y) / k;
			_shadowPosition.X = deltX + _light.X;
			_shadowRenderer.position = _shadowPosition;
			
			// Shown only when the character is within 300 of the floor, inside SHADOW_LOC_BOUNDS,
			// and either below the lamp or the lamp is above y 0.
			_shadowRenderer.visible = (_char.position.y > _light.Y || _light.Y < 0) &&
				distScale < 1 &&
				LocConstants.SHADOW_LOC_BOUNDS.Contains((int)_char.position.x, (int)_char.position.y);
		}
	}
}
