/*
 * Builds a physics entity for a laser element from level data, gives it a body of the configured
 * metal material tagged COMMON, and adds it to the emitters of the location's shared
 * SLaserController.
 */
using Lightomania.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Laser
{
	class SLaserProcessor : ProcessorBase
	{
		public override void process(ElementType data)
		{
			Material material = AppContext.appData.config.materials["metal"];
			PhysicsEntity entity = createPhysicsEntity(data);
			entity.uid = data.uid;
			entity.layer = loc.foreLayer;
			entity.body = createBody(data, material);
			entity.body.name = PhysicsTag.COMMON;
			entity.body.setFixtureData(PhysicsTag.COMMON, null);
			SLaserController.getLocInstance(loc).lasers.Add(entity);
		}
	}
}
