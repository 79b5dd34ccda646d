/*
 * Tracks whether the character's body is at rest. Each frame it tests squared linear and angular
 * speed against fixed tolerances and raises onSleep or onWake when the state changes.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Char.Components
{
	public class BodyStateListener : CharController
	{
		/// <summary>
		/// Both tolerances are compared with squared speeds. 0.05 corresponds to a linear speed of
		/// about 0.22, and PI/45 to an angular speed of about 0.26.
		/// </summary>
		private const float LINEAR_SLEEP_TOLERANCE = 0.05f;
		private const float ANGULAR_SLEEP_TOLERANCE = (float)Math.PI / 45;
		private PhysicsBody _body;
		public BodyState state {get; private set;}

		public BodyStateListener()
		{
		}
		
		public event System.Action onSleep;
		public event System.Action onWake;
		
		protected override void onInitialize()
		{
			// The body is cached here, so the entity must have its body before this component
			// initializes.
			_body = charEntity.body;
			state = BodyState.WAKE;
			isUpdatable = true;
		}
		
		protected override void onUpdate()
		{
			if (state != BodyState.SLEEP) listenToSleep();
			// Both checks can run in the same update, so a body that has just fallen asleep is
			// also tested for waking that frame.
			if (state != BodyState.WAKE) listenToWake();
		}
		
		private void listenToSleep()
		{
			float linearSpeed = _body.linearVelocity.LengthSquared();
			float angularSpeed = _body.angularVelocity * _body.angularVelocity;
			if (linearSpeed > LINEAR_SLEEP_TOLERANCE || angularSpeed > ANGULAR_SLEEP_TOLERANCE)
				return;
			
			state = BodyState.SLEEP;
			EventUtil.dispatch(onSleep);
		}
		
		private void listenToWake()
		{
			float linearSpeed = _body.linearVelocity.LengthSquared();
			float angularSpeed = _body.angularVelocity * _body.angularVelocity;
			if (linearSpeed < LINEAR_SLEEP_TOLERANCE && angularSpeed < ANGULAR_SLEEP_TOLERANCE)
				return;
			
			state = BodyState.WAKE;
			EventUtil.dispatch(onWake);
		}
	}
}
