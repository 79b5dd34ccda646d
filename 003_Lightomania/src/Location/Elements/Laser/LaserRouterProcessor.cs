/*
 * Turns a laser router element into a metal physics entity on the fore layer, with a router movie
 * clip renderer and a body named and tagged LASER_ROUTER. The entity is added to the routers list
 * of the location's laser controller. Its LaserRouterController state forwards every router press
 * to that controller's handleRouterPress.
 */
using RallaTo.Engine.Renderers;
using Lightomania.Physics;
using Lightomania.Bundles;
using Lightomania.Abstracts;


namespace Lightomania.Location.Elements.Laser
{
    class LaserRouterProcessor: ProcessorBase
    {
        public LaserRouterProcessor()
        {
        }

        public override void process(ElementType data)
        {
            Material material = AppContext.appData.config.materials["metal"];
            MovieClipRenderer renderer = new MovieClipRenderer(LocBundle.mcLaserRouter);

            PhysicsEntity entity = createPhysicsEntity(data);
            entity.uid = data.uid;
            entity.layer = loc.foreLayer;
            entity.body  = createBody(data, material);
            entity.body.name = Data.PhysicsTag.LASER_ROUTER;
            entity.body.setFixtureData(Data.PhysicsTag.LASER_ROUTER);
            entity.renderer = renderer;

            var laserController = SLaserController.getLocInstance(loc);
            laserController.routers.Add(entity);

            var state = new LaserRouterController(data);
            state.routerPressEvent += it => laserController.handleRouterPress(it);
            entity.state = state;
        }
    }
}
