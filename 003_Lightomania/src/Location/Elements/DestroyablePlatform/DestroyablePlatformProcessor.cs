/*
 * Builds a destroyable platform entity: a physics body tagged COMMON, plus _type movie-clip
 * renderers stacked 60 units apart. A DestroyablePlatformController is then attached and given
 * that same renderer list.
 */
using System.Collections.Generic;
using Lightomania.Bundles;
using Lightomania.Location.Data;
using Lightomania.Physics;
using RallaTo.Engine.Renderers;
using Microsoft.Xna.Framework;
using Lightomania.Location.Controllers;

namespace Lightomania.Location.Elements.DestroyablePlatform
{
    class DestroyablePlatformProcessor : ProcessorBase
    {
        private readonly int _type;
        
        public DestroyablePlatformProcessor(int type)
        {
            _type = type;
        }

        public override void process(ElementType data)
        {
            var entity = createPhysicsEntity(data);

            entity.uid = data.uid;
            entity.layer = loc.elementsLayer;

            entity.body = createBody(data, new Material(0, 1f, 0, null));
            entity.body.name = PhysicsTag.COMMON;

            entity.body.setFixtureData(PhysicsTag.COMMON);
			
			var renderers = new List<MovieClipRenderer>();

            for (int i = 0; i < _type; i++)
			{
                var renderer = new MovieClipRenderer(LocBundle.destroyable_platform);
				renderer.layer = entity.layer;
				// With _type = 3, renderers 0, 1 and 2 are offset by 120, 60 and 0, which is the
				// same formula the controller uses while shaking.
				renderer.position = entity.position.vector + new Vector2(0.0f, 60 * (_type - i - 1));
				
				entity.addComponent(renderer);
                // The same instances go to the entity and to the controller's list, so the
                // controller moves and animates exactly what the entity draws.
                renderers.Add(renderer);
			}

            entity.addComponent(new DestroyablePlatformController(renderers));
			
        }
    }
}
