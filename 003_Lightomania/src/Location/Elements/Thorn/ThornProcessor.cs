/*
 * Builds a thorn entity from level data. The thorn is either fixed onto a connectable body found
 * under its socket or given a dynamic body of its own. process fills the _entity field and
 * createJoint then reads it, so the two must run in that order for each element.
 */
using System;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Thorn
{
	internal class ThornProcessor : ProcessorBase
	{
		private readonly SpriteResource _resource;
		private ThornEntity _entity;

		public ThornProcessor(SpriteResource resource)
		{
			_resource = resource;
		}

		public override void process(ElementType data)
		{
			_entity = createEntity(data);
			_entity.uid = data.uid;
			_entity.layer = loc.elementsLayer;

			var spriteRenderer = new SpriteRenderer(_resource);
			spriteRenderer.layer = _entity.layer;
			_entity.addRenderer(spriteRenderer);

			createJoint(data);

			loc.engine.addComponent(_entity);
		}

		private void createJoint(ElementType data)
		{
			// Rotates the sprite's socket point by the thorn's angle and adds the thorn's position
			// to get the socket in world space; a socket of (10, 0) at angle π/2 becomes (0, 10)
			// before that translation.
			var socket = _resource.points["p_socket"];
			var local = new Vector2(socket.X * (float)Math.Cos(_entity.rotation.angle) - socket.Y * (float)Math.Sin(_entity.rotation.angle),
				socket.Y * (float)Math.Cos(_entity.rotation.angle) + socket.X * (float)Math.Sin(_entity.rotation.angle));
			var global = local + _entity.position.toVector();
			var bodies = loc.world.getBodiesUnderPoint(global);
			PhysicsBody connectionBody = null;
			// When several connectable bodies overlap the point, the last one in enumeration order
			// is chosen.
			foreach (var body in bodies)
			{
				if (body.isConnectable)
				{
					connectionBody = body;
				}
			}
			if (connectionBody != null)
			{
				var physicsConfig = getPhysicsConfigById(data.id);
				var shapes = physicsConfig.Element("shapes").Elements();
				var fixtures = addShapeCustom(connectionBody, shapes, AppContext.appData.config.materials["thorn"], data.x, data.y, data.r, _entity);
				var p = connectionBody.toLocalPoint(new Vector2(data.x, data.y));
				// The start angle is data.r minus the body's current angle, so the controller's
				// first update reproduces the placed angle data.r.
				loc.engine.addComponent(new ThornPosController(connectionBody, _entity, p, data.r - (float)connectionBody.rotation.angle));
				foreach (var fixture in fixtures)
				{
					// Sensor fixtures report contacts without pushing other bodies, so the thorn
					// adds no solid shape to its host body.
					fixture.boxFixture.IsSensor = true;
				}
			}
			else
			{
				_entity.isDynamic = true;
				_entity.body = createBody(data, AppContext.appData.config.materials["thorn"], _entity);
				_entity.body.name = PhysicsTag.THORN;
			}
		}

		private ThornEntity createEntity(ElementType data)
		{
			var entity = new ThornEntity();
			entity.elementData = data;
			entity.position = createPosition(data);
			entity.rotation = createRotation(data);
			return entity;
		}
	}
}
