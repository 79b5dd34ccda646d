/*
 * Active car state. On initialize it attaches a new collision listener to the cab, and from then
 * on any cab or arrow contact zeroes the velocities of all car bodies; on dispose it unsubscribes
 * again. Each update it may play the riding sound when the cab moves fast.
 */
using System;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.Car
{
	internal class CarActiveState:CarState
	{
		private CarCollisionListener _cabListener;
		private int _soundTime = -1;
	
		public CarActiveState()
		{
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
			
			carEntity.cabEntity.addComponent(_cabListener = new CarCollisionListener());
			
			addCarHitListeners();
		}

		protected override void onDispose()
		{
			removeCarHitListeners();
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();

			// Because the counter starts at -1, the first update can already play. After a play
			// sets it to 30, the next play is possible 31 updates later, when the counter is back
			// at -1.
			_soundTime--;

			float speed = Math.Abs(carEntity.cabEntity.body.boxBody.LinearVelocity.Length());
			
			// Once played, the sound is blocked for 30 updates. It plays only while the game is in
			// ACTIVE.
			if (speed > 10 && loc.gameState == GameState.ACTIVE && _soundTime < 0)
			{
				SoundHelper.playShort(SoundRes.car_rides);
				_soundTime = 30;
			}
		}
		
		private void addCarHitListeners()
		{
			_cabListener.contactEvent += onHitCar;
			foreach (ArrowPartEntity arrowPart in carEntity.arrowParts)
			{
				arrowPart.arrowListener.contactEvent += onHitCar;
			}
		}

		private void removeCarHitListeners()
		{
			_cabListener.contactEvent -= onHitCar;
			foreach (ArrowPartEntity arrowPart in carEntity.arrowParts)
			{
				arrowPart.arrowListener.contactEvent -= onHitCar;
			}
		}

		private void onHitCar()
		{
			foreach (ArrowPartEntity arrowPart in carEntity.arrowParts)
			{
				// Only linear velocity is cleared; angular velocity is left as it is.
				arrowPart.body.linearVelocity = new Microsoft.Xna.Framework.Vector2();
			}
			
			carEntity.cabEntity.body.linearVelocity = new Microsoft.Xna.Framework.Vector2();
		}
	}
}
