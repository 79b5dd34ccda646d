/*
 * Turns a laser sensor element into a metal physics entity on the elements layer, with a body
 * named and tagged LASER_SENSOR and a LaserSensorController state, and adds it to the sensors list
 * of the location's laser controller. No renderer is set here, because the state creates one when
 * it initializes.
 */
using Lightomania.Physics;
using Lightomania.Location.Data;
using Lightomania.Abstracts;


namespace Lightomania.Location.Elements.Laser
{
    class LaserSensorProcessor: ProcessorBase
    {
        public LaserSensorProcessor()
        {
        }

        public override void process(ElementType data)
        {
            Material material = AppContext.appData.config.materials["metal"];

            PhysicsEntity entity = createPhysicsEntity(data);
            entity.uid   = data.uid;
            entity.layer = loc.elementsLayer;
            entity.body  = createBody(data, material);
            entity.body.name = Data.PhysicsTag.LASER_SENSOR;
            entity.body.setFixtureData(Data.PhysicsTag.LASER_SENSOR);
            entity.state = new LaserSensorController();

            SLaserController.getLocInstance(loc).sensors.Add(entity);
        }
    }
}
