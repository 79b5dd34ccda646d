/*
 * While the other character is in its stay state within 120 units, this sets this character's
 * velocity every frame to a 50-unit vector aimed by the angle between them. It replaces the
 * current velocity rather than adding to it.
 */
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using System;

namespace Lightomania.Location.Elements.Char.Components
{
	class CharNearestController : LocController
	{
		private CharEntity _otherChar;
		
		public CharNearestController()
		{
		}
		
		protected override void onInitialize()
		{
			_otherChar = loc.findOtherChar(charEntity);
			if(_otherChar != null)
			{
				isUpdatable = true;
			}
		}
		
		protected override void onUpdate()
		{
			float distance = Vector2.Distance(_otherChar.position.vector, charEntity.position.vector);
			if(distance < 120 && _otherChar.state is CharStayState)
			{
				double impulseAngle = 3 * Math.PI / 2 - Geom.getAngle(_otherChar.position.vector, charEntity.position.vector);
				Vector2 smoothedImpulse = new Vector2((float)Math.Cos(impulseAngle), (float)Math.Sin(impulseAngle)) * 50;
				charEntity.body.linearVelocity = (smoothedImpulse);
			}
		}

		/// <summary>
		/// Reads parent.parent, so this component sits one level below the CharEntity, not directly
		/// on it.
		/// </summary>
		private CharEntity charEntity
		{
			get
			{
				return (CharEntity)parent.parent;
			}
		}
	}
}
