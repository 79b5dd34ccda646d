/*
 * Builds the room backdrop when processed. Two ceiling sprites and two walls go on the back layer,
 * each pair mirrored with flipHorizontal, and one floor sprite goes on the floor layer. Positions
 * and scales come from the app size, the location's overMargin and device offset, and the two
 * extra heights given to the constructor.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;

namespace Lightomania.Location.Elements
{
	internal class BackgroundProcessor : ProcessorBase
	{
		private const int CEILING_HEIGHT = 44;

		private readonly SpriteResource _wallResource;
		private readonly SpriteResource _floorResource;
		private readonly SpriteResource _ceilingResource;
		private readonly int _additionalFloorHeight;
		private readonly int _additionalCeilingHeight;
		
		public BackgroundProcessor(SpriteResource wallResource, SpriteResource floorResource, SpriteResource ceilingResource, 
		                           int additionalFloorHeight = 0, int additionalCeilingHeight = 0)
		{
			_wallResource = wallResource;
			_floorResource = floorResource;
			_ceilingResource = ceilingResource;
			_additionalFloorHeight = additionalFloorHeight;
			_additionalCeilingHeight = additionalCeilingHeight;
		}

		public override void process(ElementType data)
		{
			loc.backLayer.addChild(getCeiling(false));
			loc.backLayer.addChild(getCeiling(true));

			loc.backLayer.addChild(getWall(false));
			loc.backLayer.addChild(getWall(true));
			
			loc.floorLayer.addChild(getFloor());
		}

		private Sprite getCeiling(bool flip)
		{
			Sprite ceiling = new Sprite(_ceilingResource);
			ceiling.position = new Microsoft.Xna.Framework.Vector2(getFlipConditionX(flip), getCeilingConditionY() - 5);
			ceiling.scaleX = 2;
			// Stretches the ceiling from its offset down to just past CEILING_HEIGHT. With
			// appSize.Y = 1024 and no extra height, the offset is 0, so the sprite sits at y = -5
			// with scaleY = 54 / (height - 5).
			ceiling.scaleY = (CEILING_HEIGHT - getCeilingConditionY() + 10) / (float)(_ceilingResource.height - 5);

			ceiling.flipHorizontal = flip;
			
			return ceiling;
		}

		private Sprite getWall(bool flip)
		{
			Sprite wall = new Sprite(_wallResource);
			// The left wall starts at -overMargin; the mirrored right wall is placed at x = 384.
			int x = flip == false ? -loc.overMargin : 384;
			
			wall.position = new Microsoft.Xna.Framework.Vector2(x, CEILING_HEIGHT);
			wall.scaleXY = 2;
			wall.flipHorizontal = flip;

			return wall;
		}

		private Sprite getFloor()
		{
			Sprite floor = new Sprite(_floorResource);
			floor.position = new Microsoft.Xna.Framework.Vector2(-loc.overMargin, CEILING_HEIGHT + (_wallResource.height * 2));
			// Stretches the floor from below the double-scaled walls to the bottom of the screen,
			// plus getFloorConditionY.
			floor.scaleY = (AppContext.appSize.Y - floor.position.Y + getFloorConditionY()) / _floorResource.height;

			return floor;
		}

		public int getFloorConditionY()
		{
			// Integer division halves the height difference from 1024. For example, appSize.Y =
			// 768 with an extra floor height of 10 gives (256 + 10) / 2 = 133.
			return (1024 - (int)AppContext.appSize.Y + _additionalFloorHeight) / 2;
		}

		public int getCeilingConditionY()
		{
			// Here the extra height is subtracted, so a larger extra ceiling height raises the
			// ceiling and enlarges its scaleY.
			return (1024 - (int)AppContext.appSize.Y - _additionalCeilingHeight) / 2;
		}

		private int getFlipConditionX(bool flip)
		{
			return flip == false ? -loc.overMargin - loc.getDeviceConditionX() : (int)AppContext.appSize.X / 2;
		}
	}
}
