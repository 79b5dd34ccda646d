/*
 * Builds a slider element: a tiled track graphic, a prismatic joint that lets the first body found
 * along the track slide over its length, and a sprite marking the joint anchor. process creates
 * the track renderer, the entity and the joint in that order, then adds the entity to the engine.
 * entity and joint stay in protected fields so subclasses can extend them right after calling
 * base.process.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Lightomania.Location.Elements;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Joints.Prismatic
{
    class PrismaticProcessor : ProcessorBase
    {
        private SpriteResource _resource1;
        private SpriteResource _resource2;
        private SpriteResource _resource3;
        /// <summary>
        /// Overwritten by every process call; subclasses read them right after base.process
        /// returns.
        /// </summary>
        protected ActorEntity entity;
        protected PhysicsPrismaticJoint joint;

        public PrismaticProcessor(SpriteResource resource1, SpriteResource resource2, SpriteResource resource3)
        {
            _resource1 = resource1;
            _resource2 = resource2;
            _resource3 = resource3;
        }

        public override void process(ElementType data)
        {
            DisplayContainerRenderer renderer = createSlider(data);
            renderer.layer = loc.backLayer;

            entity = new ActorEntity();
            entity.uid = data.uid;
            entity.position = createPosition(data);
            entity.renderer = renderer;
            joint = createJoint(data);
            entity.addComponent(joint);

            PrismaticAnchorRenderer anchor = new PrismaticAnchorRenderer(_resource1, joint);
            anchor.layer = loc.middleLayer;
            entity.addComponent(anchor);

            loc.engine.addComponent(entity);
        }


        // создание тела (слайдер)
        private DisplayContainerRenderer createSlider(ElementType data)
        {
            var container = new DisplayContainer();

            container.rotation = data.r;

            // The end-cap sprite (_resource2) sets the vertical centering and the margin at both
            // ends; the chunk sprite (_resource3) is tiled between the caps.
            int yOffset = -_resource2.height / 2;
            int xOffset = _resource2.width;

            int chunkWidth = _resource3.width;
            // Chunk count is the whole chunks that fit plus one, and align scales them so the
            // chunks and both caps span data.w; w 200, chunk 30 and cap 10 give 7 chunks, align
            // 200 / 230 ≈ 0.87, and chunk 6 starting near x 166.5.
            int chunkAmount = (int)(data.w / chunkWidth) + 1;
            float align = data.w / (chunkAmount * chunkWidth + xOffset * 2);

            for (int i = 0; i < chunkAmount; i++)
            {
                float x = xOffset + chunkWidth * i * align;
                Sprite chunk = new Sprite(_resource3);
                chunk.position = new Vector2(x, yOffset);
                chunk.scaleX = align;
                container.addChild(chunk);
            }

            Sprite pElement = new Sprite(_resource2);
            pElement.position = new Vector2(0, yOffset);

            Sprite pElementFlip = new Sprite(_resource2);
            // The mirrored cap sits flush with the right end of the track, at data.w minus the cap
            // width.
            pElementFlip.position = new Vector2(data.w - xOffset, yOffset);
            pElementFlip.flipHorizontal = true;

            container.addChild(pElement);
            container.addChild(pElementFlip);

            return new DisplayContainerRenderer(container);
        }


        // создание сустава
        private PhysicsPrismaticJoint createJoint(ElementType data)
        {
            List<PhysicsBody> bodies = null;

            Vector2 bodyPoint = new Vector2();
            Vector2 direction = new Vector2();

            int distance;
            // Walks from the element's start point along its rotation in steps of 5 and stops at
            // the first point with a body under it; distance keeps the offset of that hit.
            for (distance = 0; distance < data.w; distance += 5)
            {
                // data.r is taken as radians by Math.Cos and Math.Sin.
                direction = new Vector2((float)Math.Cos(data.r), (float)Math.Sin(data.r));
                bodyPoint = new Vector2(data.x, data.y) + direction * distance;
                bodies = loc.world.getBodiesUnderPoint(bodyPoint);
                if (bodies.Count != 0) break;
            }
            PhysicsBody body = bodies[0];

            // A radius-1 sensor circle at the hit point acts as the joint's second body.
            PhysicsBody stick = PhysicsBodyFactory.CreateCircle(loc.world, 1, bodyPoint, new Material(0, 0, 0));

            stick.isSensor = true;

            var joint = new PhysicsPrismaticJoint(loc.world, body, stick, body.toLocalPoint(body.worldCenter), new Vector2(), direction, false);
            joint.limitEnabled = true;
            // The limits span exactly data.w around the hit point; w 200 with a hit at distance 35
            // gives upper 35 and lower -165.
            joint.upperLimit = distance;
            joint.lowerLimit = distance - data.w;

            return joint;

        }
    }
}
