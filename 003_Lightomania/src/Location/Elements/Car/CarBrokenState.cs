/*
 * Broken car state. On initialize it plays the failure sound, removes every joint and the touch
 * controller, and scatters the arrow parts with random velocities before possibly failing the
 * level.
 */
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Actions;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Car
{
	internal class CarBrokenState:CarState
	{
		public CarBrokenState()
		{
		}

		protected override void onInitialize()
		{
			SoundHelper.playShort(SoundRes.car_failed);
			foreach (PhysicsJoint joint in carEntity.joints)
			{
				joint.removeSelf();
			}

			foreach (ArrowPartEntity arrowPart in carEntity.arrowParts)
			{
				// Damping is cleared so the random push, drawn from -1000 to 1000 on each axis,
				// keeps its speed.
				arrowPart.body.linearDamping = 0;
				arrowPart.body.linearVelocity = new Vector2(getRandomAxis(), getRandomAxis());
				arrowPart.renderer.renderPosition = arrowPart.position;
			}

			carEntity.touchController.removeSelf();
			
			// A break counts as a level failure only while the game is ACTIVE.
			if (loc.gameState == GameState.ACTIVE)
			{
				LevelFailAction.execute();
			}
		}

		private float getRandomAxis()
		{
			return RandomUtil.randomFloat(-1000, 1000);
		}
	}
}
