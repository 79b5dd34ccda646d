/*
 * Turns one ElementType into a working car. It shifts the data, builds the cab with wheels and
 * lamps, builds three ladder-like arrow parts linked by slide joints, adds the lift handler, and
 * registers the car with the engine. Subclasses decide part placement, the anchor joint, the slide
 * joint and which parts are connectable. Controllers built here receive carEntity.arrowParts as a
 * list and index it later, in onInitialize and onUpdate, expecting all three entries.
 */
using System.Collections.Generic;
using FarseerPhysics.Factories;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Car
{
    internal abstract class CarProcessorBase : ProcessorBase
    {
        /// <summary>
        /// process builds into this one entity.
        /// </summary>
        protected CarEntity carEntity = new CarEntity();

        public override void process(ElementType data)
        {
            // The caller's ElementType itself is shifted, and every part keeps it as elementData.
            data.x += 100f;
            data.y -= 7f;
            // The cab must exist before part 1 is created, because the subclass anchor joint reads
            // carEntity.cabEntity.body.
            createCabEntity(data);
            var partA = createArrowPart(data, 1);
            var partB = createArrowPart(data, 3);
            var partC = createArrowPart(data, 2);
            // Parts are created in the order 1, 3, 2 but stored as 1, 2, 3. Index [0] is the
            // anchored part, [1] is the middle part, and [2] is the part with the touch area. The
            // joints, the midpoint controller and the rotation controller all rely on this order.
            carEntity.arrowParts.Add(partA);
            carEntity.arrowParts.Add(partC);
            carEntity.arrowParts.Add(partB);
            // Adjacent pairs 0-1 and 1-2 get limited slide joints; the outer pair 0-2 is left
            // unlimited.
            createArrowPrismaticJoint(carEntity.arrowParts[0], carEntity.arrowParts[1]);
            createArrowPrismaticJoint(carEntity.arrowParts[1], carEntity.arrowParts[2]);
            createArrowPrismaticJoint(carEntity.arrowParts[0], carEntity.arrowParts[2], false);
            carEntity.luftHandler = new ArrowLuftHandler(carEntity.arrowParts);
            carEntity.addComponent(carEntity.luftHandler);
            // The car is registered with the engine only after all its components are attached.
            loc.engine.addComponent(carEntity);
        }

        private void createCabEntity(ElementType data)
        {
            //create phisics entity
            var cab = new PhysicsEntity();
            // The cab is placed 100 units along y from the already shifted data.y.
            cab.position = new RallaTo.Engine.Data.Position(data.x, data.y + 100);
            cab.rotation = createRotation(data);
            cab.elementData = data;
            cab.uid = data.uid;
            cab.layer = loc.frontElementsLayer;
            cab.isDynamic = true;
            // A 200 by 80 rectangle using the "carfire" material from the app config.
            cab.body = Lightomania.Physics.PhysicsBodyFactory.CreateRectangle(loc.world, 200f, 80f, cab.position.vector, Lightomania.Abstracts.AppContext.appData.config.materials["carfire"]);
            cab.body.applyPosition();
            cab.body.applyRotation();
            cab.body.isConnectable = false;
            // An extra circle fixture with radius 0.5 and density 1, at body-local offset (-2.1,
            // -1.25).
            FixtureFactory.AttachCircle(0.5f, 1f, cab.body.boxBody, new Microsoft.Xna.Framework.Vector2(-2.1f, -1.25f));
            cab.body.setFixtureData(PhysicsTag.COMMON, "metal");
            var bodyRenderer = new RallaTo.Engine.Renderers.DisplayContainerRenderer();
            cab.renderer = bodyRenderer;
            cab.body.name = "car_cab";


            var bodyImage = new RallaTo.Display.Sprite(Bundles.LocBundle.fire_car_base);
            bodyImage.setAnchorRelative(0.5f, 0.4f);
            bodyRenderer.container.addChild(bodyImage);

            var cabJointImage = new RallaTo.Display.Sprite(Bundles.LocBundle.joint_prismatic_carfire1);
            cabJointImage.setAnchorRelative(0.4f, 0.6f);
            bodyRenderer.container.addChild(cabJointImage);

            // The cab joint is built before the wheels, because each wheel controller turns by
            // this joint's translation.
            var cabJoint = createCabJoint(cab);
            cab.addComponent(cabJoint);
            // Cab dragging uses a max force of 30000 and no touch sound.
            cab.addComponent(new CabTouchController(carEntity, 30000, null));

            createWheel(cab, bodyRenderer.container, cabJoint, new Microsoft.Xna.Framework.Vector2(-55, 35));
            createWheel(cab, bodyRenderer.container, cabJoint, new Microsoft.Xna.Framework.Vector2(20, 35));
            createWheel(cab, bodyRenderer.container, cabJoint, new Microsoft.Xna.Framework.Vector2(60, 35));
            createLamp(0, bodyRenderer.container, new Microsoft.Xna.Framework.Vector2(0, -54));
            createLamp(1, bodyRenderer.container, new Microsoft.Xna.Framework.Vector2(90, 13));
            createLamp(2, bodyRenderer.container, new Microsoft.Xna.Framework.Vector2(-100, 0));

            // The assignment inside the call sets cabEntity and registers the cab in one step.
            carEntity.addComponent(carEntity.cabEntity = cab);

        }

        private PhysicsPrismaticJoint createCabJoint(PhysicsEntity cab)
        {
            // A sensor circle of radius 1 with an all-zero material sits at the cab's world
            // center. The joint lets the cab slide along x relative to it, and that translation
            // drives the wheels.
            var sensoredBlock = PhysicsBodyFactory.CreateCircle(loc.world, 1, cab.body.worldCenter, new Lightomania.Physics.Material(0, 0, 0));
            sensoredBlock.isSensor = true;
            return new PhysicsPrismaticJoint(loc.world, cab.body, sensoredBlock, new Microsoft.Xna.Framework.Vector2(), new Microsoft.Xna.Framework.Vector2(), new Microsoft.Xna.Framework.Vector2(1, 0), false);
        }

        private void createWheel(PhysicsEntity entity, RallaTo.Display.DisplayContainer container, PhysicsPrismaticJoint joint, Microsoft.Xna.Framework.Vector2 position)
        {
            var wheel = new RallaTo.Display.Sprite(Bundles.LocBundle.fire_car_wheel);
            wheel.setAnchorAtCenter();
            wheel.position = position;
            container.addChild(wheel);
            entity.addComponent(new CarWheelController(wheel, joint));
        }

        private void createLamp(int type, RallaTo.Display.DisplayContainer container, Microsoft.Xna.Framework.Vector2 position)
        {
            // type picks car_lamp1, car_lamp2 or car_lamp3, so only 0, 1 and 2 are valid; anything
            // else makes the list indexer throw.
            var arr = new List<RallaTo.Engine.Resources.MovieClipResource>();
            arr.Add(Bundles.LocBundle.car_lamp1);
            arr.Add(Bundles.LocBundle.car_lamp2);
            arr.Add(Bundles.LocBundle.car_lamp3);
            var lamp = new RallaTo.Display.MovieClip(arr[type]);
            lamp.position = position;
            container.addChild(lamp);
            carEntity.lamps.Add(lamp);

        }

        private ArrowPartEntity createArrowPart(ElementType data, int index)
        {
            //create phisics entity
            var arrowPart = new ArrowPartEntity();
            addTransformToArrowPart(arrowPart, data, index);
            arrowPart.elementData = data;
            arrowPart.uid = data.uid;
            // Parts 1 and 2 go on the sticky front layer, and part 3 goes on the elements layer.
            arrowPart.layer = index != 3 ? loc.stickyFrontLayer : loc.elementsLayer;
            arrowPart.isDynamic = true;
            arrowPart.body = Lightomania.Physics.PhysicsBodyFactory.CreateRectangle(loc.world, 160f, 27f, arrowPart.position.vector, Lightomania.Abstracts.AppContext.appData.config.materials["carfire"]);
            arrowPart.body.name = "car_arrow";
            arrowPart.body.isBullet = true;
            // Connectability is decided per index by the subclass.
            arrowPart.body.isConnectable = isConnectable(index);

            // Only the middle part has its drawn position forced to the midpoint of the outer
            // parts.
            if (index == 2)
            {
                arrowPart.addComponent(new MiddleArrowPositionController(carEntity.arrowParts));
            }


            // Each part adds its own rotation controller to the car, giving three in total. All
            // three compute the same angle from parts [0] and [2].
            carEntity.addComponent(new CommonRotationArrowController(carEntity.arrowParts, arrowPart));


            var bodyRenderer = new RallaTo.Engine.Renderers.DisplayContainerRenderer();
            arrowPart.renderer = bodyRenderer;


            var image = new RallaTo.Display.Sprite(Bundles.LocBundle.car_fire_ladder);
            image.setAnchorRelative(0.5f, 0.5f);
            bodyRenderer.container.addChild(image);

            // Only part 1 is anchored to the cab.
            if (index == 1)
            {
                createArrowAnchorJoint(arrowPart);
            }
            arrowPart.body.setFixtureData(PhysicsTag.COMMON, "metal");
            // Part 3 gets a sensor touch circle of radius 1.5 at (-2.1, 0) tagged TOUCH_AREA, an
            // extra joint sprite, and the car's ArrowTouchController with force 25000 and the
            // pull_ladder sound.
            if (index == 3)
            {
                var touchAreaFixtureData = new Lightomania.Physics.FixtureData();
                touchAreaFixtureData.tag = PhysicsTag.TOUCH_AREA;
                var touchArea = FixtureFactory.AttachCircle(1.5f, 1f, arrowPart.body.boxBody, new Microsoft.Xna.Framework.Vector2(-2.1f, 0), touchAreaFixtureData);
                touchArea.IsSensor = true;

                var jointImage = new RallaTo.Display.Sprite(Bundles.LocBundle.joint_prismatic_carfire2);
                jointImage.setAnchorRelative(0.5f, 0.5f);
                jointImage.position = new Microsoft.Xna.Framework.Vector2(-60f, 0f);
                bodyRenderer.container.addChild(jointImage);
                arrowPart.addComponent(carEntity.touchController = new ArrowTouchController(carEntity, 25000, Bundles.SoundRes.pull_ladder));
            }

            // Every part gets a collision listener, kept in arrowListener.
            arrowPart.addComponent(arrowPart.arrowListener = new CarCollisionListener());

            carEntity.addComponent(arrowPart);

            return arrowPart;
        }

        protected abstract void addTransformToArrowPart(PhysicsEntity part, ElementType data, int index);

        protected abstract void createArrowAnchorJoint(PhysicsEntity part);

        protected abstract void createArrowPrismaticJoint(PhysicsEntity partA, PhysicsEntity partB, bool limitEnabled = true);

        protected abstract bool isConnectable(int index);
    }
}
