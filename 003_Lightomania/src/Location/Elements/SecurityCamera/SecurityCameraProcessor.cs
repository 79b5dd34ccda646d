/*
 * Turns a camera element into a camera entity and its controller. It reads the initial on flag and
 * the two switching delays from the element's custom properties, and picks the left or right clip
 * by whether the id contains "_l". It builds a metal body whose name, CAMERA_VIEW, is what
 * SecurityCameraController's contact handlers look for, and marks the body not connectable. The
 * controller is added to the engine with the off delay before the on delay, matching its
 * constructor.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Bundles;
using Lightomania.Abstracts;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Elements.Char.States;
using RallaTo.Common.Utils;

namespace Lightomania.Location.Elements.SecurityCamera
{
    class SecurityCameraProcessor : ProcessorBase
    {
        public SecurityCameraProcessor()
        {
        }

        override public void process(ElementType data)
        {
            base.process(data);

            // Only the exact string "true" turns the camera on at start; any other value leaves it
            // off.
            bool turned = data.customProperties["turned"] == "true";
            var material = AppContext.appData.config.materials["metal"];

            MovieClipResource resource = data.id.Contains("_l") ? LocBundle.mcSecurityCameraL : LocBundle.mcSecurityCameraR;
            MovieClipRenderer renderer = new MovieClipRenderer(resource);

            PhysicsEntity camera = createPhysicsEntity(data);
            camera.uid = data.uid;
            camera.layer = loc.backElementsLayer;
            camera.body = createBody(data, material);
            
            camera.body.name = PhysicsTag.CAMERA_VIEW;
            // The state must be set before the controller initializes, because the controller
            // reads it to choose its first delay.
            camera.state = new SecurityCameraState(turned);
            camera.renderer = renderer;
            // StickyProcessor only attaches stickers to bodies that are connectable, so nothing
            // can be stuck onto a camera.
            camera.body.isConnectable = false;

            loc.engine.addComponent(new SecurityCameraController(camera,
                                                                 StringUtil.toInt(data.customProperties["turn_Off_delay"]),
                                                                 StringUtil.toInt(data.customProperties["turn_On_delay"])));
        }
    }
}
