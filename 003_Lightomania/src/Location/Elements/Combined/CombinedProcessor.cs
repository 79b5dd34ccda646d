/*
 * Builds a dynamic physics entity for an element: a wood-material body tagged common, placed on
 * the location's middle layer and drawn with the sprite resource given at construction.
 */
using System;
using Lightomania.Abstracts;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;

namespace Lightomania.Location.Elements.Combined
{
	class CombinedProcessor:ProcessorBase
	{
		private readonly SpriteResource _resource;
		
		/// <summary>
		/// The resource defaults to null and is handed to SpriteRenderer as is.
		/// </summary>
		public CombinedProcessor(SpriteResource resource = null)
		{
			_resource = resource;
		}
		
		public override void process(ElementType data)
		{
			Lightomania.Physics.PhysicsBody body = createBody(data,
				                           AppContext.appData.config.materials["wood"]);
				                           
			PhysicsEntity entity = createPhysicsEntity(data);	
			entity.uid = data.uid;
			entity.layer = loc.middleLayer;
			entity.isDynamic = true;
			entity.body = body;
			body.name = Data.PhysicsTag.COMMON;
			
			entity.renderer = new SpriteRenderer(_resource);
		}
	}
}
