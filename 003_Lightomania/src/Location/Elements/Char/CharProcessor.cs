/*
 * Turns one level element record into a live character. It builds a CharEntity of the type given
 * at construction, places it and gives it a circular physics body. It then attaches shadow
 * components and an optional trail, registers the entity with the engine and the location, and
 * sets its collision filter.
 */
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Data;
using Lightomania.Location.Controllers;
using Lightomania.Analytics;
using Lightomania.Location.Elements.Char.Components;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.Char
{
	internal class CharProcessor : ProcessorBase
	{
		private readonly CharType _type;

		public CharProcessor(CharType type)
		{
			_type = type;
		}

		public override void process(ElementType data)
		{
			CharEntity entity = new CharEntity(_type);
			entity.uid = data.uid;
			entity.position = createPosition(data);
			entity.rotation = createRotation(data);
			entity.layer = loc.middleLayer;
			entity.body = createBody(data, AppContext.appData.config.materials["character"]) as PhysicsBody;
			// Tagging the fixtures and the body with entity.tag is what lets tag-keyed contact
			// listeners and fixture-tag checks recognise this character.
			entity.body.setFixtureData(entity.tag);
			entity.body.name = entity.tag;
			entity.isDynamic = true;
			entity.addComponent(entity.wallShadow = new ActorWallShadowController(LocBundle.char_wall_shadow, 20f, 200f));
			entity.addComponent(entity.floorShadow = new CharFloorShadow());
			// The trail is added only when the performance check passes for level 1; otherwise
			// entity.trail stays unset.
			if(AppContext.app.performanceLevel.isLevelEnought(1))
				entity.addComponent(entity.trail = new CharTrailController());
			loc.engine.addComponent(entity);
			
			// Any type other than RED is stored as the purple character.
			if(_type == CharType.RED)
				loc.charRed = entity;
			else
				loc.charPurple = entity;
			
			entity.body.boxBody.CollisionCategories = LocConstants.CHAR_COLLISION_CATEGORY;
			entity.body.boxBody.CollidesWith = LocConstants.CHAR_COLLIDE_WITH_CATEGORY;
		}
		
		/// <summary>
		/// Ignores the element data and the fixture user data: every character gets a circle of
		/// radius 45 at the body origin.
		/// </summary>
		protected override PhysicsBody createBody(ElementType data, Material material, object fixtureUserData = null)
		{
			PhysicsBody body = new PhysicsBody(loc.world);
			body.addCircle(new Vector2(), 45, material);
			body.collideDetection = true;
			body.angularDamping = AppContext.appData.config.angularDamping;
			body.isBullet = true;
			return body;
		}
	}
}
