/*
 * Turns a flash element into a physics entity with an animated clip, a circular sensor body, an
 * EntityMover and a wall-shadow controller, then adds it to the location's world. process drives
 * the construction and calls the two overrides below for the body and the entity position.
 */
using RallaTo.Display.Utils;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using Lightomania.Bundles;
using Lightomania.Location.Components;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Flash
{
    class FlashProcessor : ProcessorBase
    {
        public FlashProcessor()
        {
        }


        public override void process(ElementType data)
        {
            MovieClipRenderer renderer = new MovieClipRenderer(LocBundle.flash_effect_static);
            renderer.clip.anchor = new Vector2(-15, -15);
            AnimationUtil.play(renderer);

            PhysicsEntity flash = new PhysicsEntity();
            flash.uid = data.uid;
            flash.position = createPosition(data);
            // All three material values are zero, and the body is made a sensor below, so it
            // detects overlaps without colliding.
            flash.body = createBody(data, new Material(0, 0, 0));
            flash.body.setFixtureData(PhysicsTag.FLASH);
            flash.layer = loc.backElementsLayer;
            flash.renderer = renderer;
            flash.addComponent(new EntityMover(flash, 1000, 5, 0, true));
            flash.addComponent(new ActorWallShadowController(LocBundle.flash_wall_shadow, 20, 10));
            loc.world.addComponent(flash);
        }


        protected override PhysicsBody createBody(ElementType data, Material material, object fixtureUserData = null)
        {
            // Circle of radius 30 centered on the raw element coordinates, while createPosition
            // shifts the entity by 18 on each axis; element (100, 50) gives body center (100, 50)
            // and entity position (118, 68).
            PhysicsBody flashBody = PhysicsBodyFactory.CreateCircle(loc.world, 30, new Vector2(data.x, data.y), material);

            flashBody.isSensor = true;
            flashBody.isBullet = true;

            return flashBody;
        }


        protected override Position createPosition(ElementType data)
        {
            return new Position(data.x + 18,data.y + 18);
        }
    }
}
