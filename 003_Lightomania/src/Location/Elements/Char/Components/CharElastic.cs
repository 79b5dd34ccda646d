/*
 * Gives the character a squash-and-stretch wobble after it hits a body named COMMON. The hit sets
 * an amplitude from the impact speed. Each frame the phase advances, the amplitude decays, and the
 * renderer's X and Y scales oscillate out of step until the amplitude reaches zero.
 */
using RallaTo.Display;
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
using System;
using Lightomania.Utils;

namespace Lightomania.Location.Elements.Char.Components
{
	class CharElastic : CharController
	{
		private float _phase;
		private float _amplitude;

		public CharElastic()
		{
		}
		
		protected override void onInitialize()
		{
			isUpdatable = true;
			entity.body.onCollision += onCollision;
		}
		
		protected override void onDispose()
		{
			entity.body.onCollision -= onCollision;
		}
		
		private void onCollision(PhysicsContact contact)
		{
			if(checkForCorrectTag(contact))
				_amplitude = appData.config.amplitude * entity.body.linearVelocity.Length();
		}
		
		protected override void onUpdate()
		{
			_phase += appData.config.frequency;
			_amplitude -= appData.config.decay;
			if(_amplitude > 0)
			{
				// The clamp is written back, so decay continues from 0.2. An impact worth 0.5
				// shows 0.2 on the next frame, then shrinks by decay each frame after that.
				_amplitude = (_amplitude > 0.2f) ? 0.2f : _amplitude;
				entity.renderer.scaleX = 1f + _amplitude * (float)Math.Cos(_phase);
				entity.renderer.scaleY = 1f + _amplitude * (float)Math.Sin(_phase);
			}
			else
			{
				entity.renderer.scaleXY = 1;
			}
		}
		
		private bool checkForCorrectTag(PhysicsContact contact)
		{
			// Picks whichever contact body is not this character's, so the COMMON check applies to
			// the body that was hit.
			PhysicsBody charBody = (charEntity.body != contact.body1) ? contact.body1 : contact.body2;
			bool result = false;
			if(charBody.name != null)
				result = charBody.name.Equals(PhysicsTag.COMMON);
			return result;
		}

		private CharEntity entity
		{
			get
			{
				return (CharEntity)parent;
			}
		}
	}
}
