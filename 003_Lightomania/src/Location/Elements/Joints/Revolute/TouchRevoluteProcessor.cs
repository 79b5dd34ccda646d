/*
 * Builds a revolute joint like its base. When the pinned body's element config declares a
 * touchBody, it adds those shapes to that body and attaches a TouchRotateController so the player
 * can turn it. A sticky body also gets the joint position as its rotation point.
 */
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using System;
using RallaTo.Engine.Renderers;
using Lightomania.Abstracts;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Sticky;
using Lightomania.Location.Input;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using FarseerPhysics.Dynamics;

namespace Lightomania.Location.Elements.Joints.Revolute
{
    class TouchRevoluteProcessor : RevoluteProcessor
    {
        public TouchRevoluteProcessor(SpriteResource resource) : base(resource)
        {
        }


        public override void process(ElementType data)
        {
            base.process(data);

            // Direct cast: the pinned body's parent must be an ActorEntity, or an
            // InvalidCastException is thrown.
            var e = (ActorEntity)cachedBody.parent;
            if (e.elementData != null)
                createTouchSystem(e.elementData);
            StickyEntity stickyEntity = cachedBody.parent as StickyEntity;
            if (stickyEntity != null)
                stickyEntity.rotationPoint = jointPosition;
        }


        private void createTouchSystem(ElementType bodyData)
        {
            PhysicsBody touchBody = createTouchBody(bodyData, AppContext.appData.config.materials["wood"]);
            // Without a touchBody entry no controller is added, so the joint cannot be turned by
            // touch.
            if (touchBody == null)
                return;
            entity.addComponent(new TouchRotateController(touchBody, joint, joint.worldAnchorA, (SpriteRenderer)entity.renderer));
        }


        /// <summary>
        /// Returns the pinned body itself with the touchBody shapes added in the given material,
        /// not a new body; returns null when the config has no touchBody element.
        /// </summary>
        protected override PhysicsBody createTouchBody(ElementType data, Material material)
        {
            var cfg = getPhysicsConfigById(data.id);
            var touchBodyCfg = cfg.Element("touchBody");
            if (touchBodyCfg != null)
            {
                var shapes = touchBodyCfg.Element("shapes").Elements();
                addShape(cachedBody,shapes, material);
                return cachedBody;
            }

            return null;
        }
    }
}
