/*
 * Couples an actor entity with a physics body component, keeping the body's dynamic or static type
 * in step with isDynamic.
 */
using Lightomania.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Lightomania.Utils;
using RallaTo.Engine.Core;
using FarseerPhysics.Dynamics;
using System;
using RallaTo.Display;

namespace Lightomania.Location.Elements
{
	public class PhysicsEntity : ActorEntity
	{
		private PhysicsBody _body;
		private Boolean _isDynamic;

		public PhysicsEntity()
		{
		}

		private void applyPhysicsType()
		{
			if (_body != null)
			{
				_body.type = _isDynamic ? BodyType.Dynamic : BodyType.Static;
			}
		}

		public Boolean isDynamic
		{
			get { return _isDynamic; }
			set
			{
				if (_isDynamic != value)
				{
					_isDynamic = value;
					applyPhysicsType();
				}
			}
		}

		public PhysicsBody body
		{
			get { return _body; }
			// The old body component is removed first. The new body is then moved to the entity's
			// current position and rotation before it is added, and the type is applied, so
			// isDynamic may be set before or after the body.
			set
			{
				if (_body != null)
				{
					removeComponent(_body);
				}
				_body = value;
				_body.position = position;
				_body.rotation = rotation;
				_body.applyPosition();
				_body.applyRotation();
				addComponent(_body);

				applyPhysicsType();
			}
		}
	}
}
