/*
 * Sets up a tin element as a dynamic physics entity on the middle layer, with its own sprite, a
 * TinState for collision handling and a collision sound controller.
 */
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Tin
{
	internal class TinProcessor : ProcessorBase
	{
		private readonly SpriteResource _resource;
		private readonly Material _material;

		public TinProcessor(SpriteResource resource, Material material)
		{
			_resource = resource;
			_material = material;
		}

		public override void process(ElementType data)
		{
			var entity = createPhysicsEntity(data);
			entity.uid = data.uid;
			entity.layer = loc.middleLayer;
			entity.isDynamic = true;

			entity.body = createBody(data, _material, null);
			// The body name and the fixture data both carry the COMMON tag, which is the same tag
			// passed to the sound controller below.
			entity.body.setFixtureData(PhysicsTag.COMMON, null);
			entity.body.name = PhysicsTag.COMMON;

			entity.renderer = new SpriteRenderer(_resource);
			entity.state = new TinState();

			entity.addComponent(new SoundsCollisionController(PhysicsTag.COMMON));
		}
	}
}
