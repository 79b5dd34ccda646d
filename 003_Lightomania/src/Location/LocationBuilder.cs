/*
 * Assembles a playable GameLocation from a pack and level number, in the fixed order set by
 * createLocation. First it stacks the display layers, creates the engine and adds input, timing,
 * scrolling, sound, shadow and decor components. Next it creates the physics world and fills three
 * dictionaries that map element ids to processors. It then feeds the level's elements through
 * those dictionaries in three passes, collects decorations along the way, and adds a wide static
 * floor body last. Every step after the first works through loc, which initLocation creates, so
 * the steps cannot be reordered freely.
 */
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Platforms;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location.Components;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Location.Elements;
using Lightomania.Location.Elements.Car;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Combined;
using Lightomania.Location.Elements.DecorElemets;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Location.Elements.DecorElemets.Cockroach;
using Lightomania.Location.Elements.DestroyablePlatform;
using Lightomania.Location.Elements.Flash;
using Lightomania.Location.Elements.Joints.Prismatic;
using Lightomania.Location.Elements.Joints.Revolute;
using Lightomania.Location.Elements.Lamp;
using Lightomania.Location.Elements.Laser;
using Lightomania.Location.Elements.SecurityCamera;
using Lightomania.Location.Elements.Saucepan;
using Lightomania.Location.Elements.Sticky;
using Lightomania.Location.Elements.Thorn;
using Lightomania.Location.Elements.Tin;
using Lightomania.Location.Input;
using Lightomania.Location.Shadow;
using Lightomania.Location.Tips;

namespace Lightomania.Location
{
    /// <summary>
    /// Deriving from AppContext gives the builder the app and appData members used for the
    /// performance level, device type, config, materials and walkthrough data.
    /// </summary>
    internal class LocationBuilder : AppContext
    {
        /// <summary>
        /// Replaced with a new GameLocation on each createLocation call.
        /// </summary>
        public GameLocation loc { get; private set; }

        /// <summary>
        /// Start, normal and final tables, each mapping an element id to the processor that builds
        /// it; they are run in that order, so the table an id sits in decides when its element is
        /// created.
        /// </summary>
        private Dictionary<string, ProcessorBase> _startProcessors;
        private Dictionary<string, ProcessorBase> _processors;
        private Dictionary<string, ProcessorBase> _finalProcessors;
        /// <summary>
        /// Checked before any table for every element, and its collected decorations are handed to
        /// a DecorationBuilder once all passes end.
        /// </summary>
        private DecorationProcessor _decorationProcessor;

        public LocationBuilder()
        {
        }

        /// <summary>
        /// Each step needs the one before it: the engine must exist before the physics world is
        /// added to it, and processors need both the world and the layers. The floor is added after
        /// all level elements.
        /// </summary>
        public GameLocation createLocation(int packNum, int levelNum, DisplayContainer container, LocationBehaviour behaviour)
        {
            initLocation(packNum, levelNum, container, behaviour);
            initPhysicsWorld();
            initProcessors();
            processElements();
            createFloor();
            return loc;
        }

        /// <summary>
        /// Layers are added to content in the order below, from backLayer first to tipsLayer last,
        /// so any stacking between them follows this list.
        /// </summary>
        private void initLocation(int packNum, int levelNum, DisplayContainer container, LocationBehaviour behaviour)
        {
            loc = new GameLocation();
            loc.behaviour = behaviour;
            loc.setLevel(packNum, levelNum);
            var objectContainer = container;
            loc.content = objectContainer;
            objectContainer.addChild(loc.backLayer = new DisplayContainer());
            objectContainer.addChild(loc.wallShadowLayer = new DisplayContainer());
            objectContainer.addChild(loc.floorLayer = new DisplayContainer());
            objectContainer.addChild(loc.bugsLayer = new DisplayContainer());
            objectContainer.addChild(loc.trajectoryLayer = new DisplayContainer());
            objectContainer.addChild(loc.backElementsLayer = new DisplayContainer());
            objectContainer.addChild(loc.saucepanLayer = new DisplayContainer());
            objectContainer.addChild(loc.middleLayer = new DisplayContainer());
            objectContainer.addChild(loc.stickyFrontLayer = new DisplayContainer());
            objectContainer.addChild(loc.elementsLayer = new DisplayContainer());
            objectContainer.addChild(loc.jointsLayer = new DisplayContainer());
            objectContainer.addChild(loc.frontElementsLayer = new DisplayContainer());
            objectContainer.addChild(loc.foreLayer = new DisplayContainer());
            objectContainer.addChild(loc.locParticlesLayer = new DisplayContainer());
            objectContainer.addChild(loc.shadowsLayer = new DisplayContainer());
            objectContainer.addChild(loc.tipsLayer = new DisplayContainer());
            // initInput adds its components to loc.engine, so it has to run after the engine is
            // assigned here.
            var engine = new Engine(loc);
            loc.engine = engine;
            initInput();
            engine.addComponent(
                loc.timeCounter = new LocationTimeCounter()
            );
            engine.addComponent(
                new TipsController()
            );
            // Only GAME_PLAY gets a scroll controller; for the tutorial behaviours loc.scroll is
            // not assigned here.
            if (loc.behaviour == LocationBehaviour.GAME_PLAY)
            {
                engine.addComponent(
                    loc.scroll = new LocScrollController(loc.content)
                );
            }
            engine.addComponent(
                loc.saucepanController = new SaucepanController()
            );
            engine.addComponent(
                loc.backSoundsController = new BackSoundsController(true)
            );
            engine.addComponent(
                loc.activityListener = new LocationActivityListener()
            );
            // Маркер производительности уровень 1+
            if (app.performanceLevel.level >= 1)
            {
                engine.addComponent(
                    new LocDustController(
                        new Microsoft.Xna.Framework.Vector2(LocConstants.LOC_WIDTH, LocConstants.LOC_HEIGHT),
                        loc.frontElementsLayer, LocBundle.dust_particle1, 30));
                // The lambda reads loc.lamp when the controller calls it, not now, since no level
                // element has been processed yet and the lamp is built during the later processing
                // passes.
                engine.addComponent(
                    loc.globalShadowController = new GlobalShadowController(() => loc.lamp,
                        loc.shadowsLayer)
                );
                loc.globalShadowEnabled = true;
                // The lighting controller takes the shadow controller, so it has to be created
                // after it, inside the same branch.
                engine.addComponent(
                    loc.lightingController = new LocLightingController(loc.globalShadowController)
                );
            }

            // The butterfly count comes from RandomUtil.randomInt(1, 2); each butterfly is stored
            // in loc.butterflies and also added to the engine so it updates.
            int bCount = RandomUtil.randomInt(1, 2);
            for (int i = 0; i < bCount; i++)
            {
                var bEntity = ButterflyEntity.createButterfly(loc);
                loc.butterflies.Add(bEntity);
                engine.addComponent(bEntity);
            }
            // One cockroach is created per location and, like the butterflies, is both stored on
            // loc and added to the engine.
            var cEntity = CockroachEntity.createCockroach(loc);
            loc.cockroaches.Add(cEntity);
            engine.addComponent(cEntity);

            // Packs with no particle factory get no ambient particles; otherwise three separate
            // particle objects are added to locParticlesLayer.
            PackData packData = PackList.getPackByNum(loc.packNum);
            if (packData.createParticlesMethod != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    loc.locParticlesLayer.addChild(packData.createParticlesMethod());
                }
            }
        }

        /// <summary>
        /// Picks the input source by behaviour: live input for play, a recorder when writing a
        /// tutorial, and a player that replays recorded data when reading one.
        /// </summary>
        private void initInput()
        {
            // The walkthrough is read for every behaviour, but in this method only TUTORIAL_READ
            // uses its data; the pack number is first passed through PackList.patchVersionPackNum.
            loc.walkthroughConfig = appData.walkthroughRepo.readWalkthrough(PackList.patchVersionPackNum(loc.packNum, loc.levelNum), loc.levelNum);
            switch (loc.behaviour)
            {
                case LocationBehaviour.GAME_PLAY:
                    loc.inputWrapper = new LocInputWrapper();
                    break;
                case LocationBehaviour.TUTORIAL_WRITE:
                    loc.inputWrapper = new LocInputRecorder();
                    break;
                case LocationBehaviour.TUTORIAL_READ:
                    loc.inputWrapper = new LocInputPlayer(loc.walkthroughConfig.data);
                    break;
            }
            // The wrapper is added to the engine before LocInputController, and inputListener is
            // taken from the controller only after it is added.
            loc.engine.addComponent(loc.inputWrapper);
            loc.engine.addComponent(loc.input = new LocInputController());
            loc.inputListener = loc.input.getListener(40);
        }

        /// <summary>
        /// Materials are looked up by name, so a name missing from config.materials throws while
        /// the tables are built. Dictionary.Add throws on a repeated key, so each id may appear
        /// only once per table.
        /// </summary>
        private void initProcessors()
        {
            var materials = appData.config.materials;
            _startProcessors = new Dictionary<string, ProcessorBase>();
            _processors = new Dictionary<string, ProcessorBase>();
            _finalProcessors = new Dictionary<string, ProcessorBase>();
            // Создаем процессор для декораций
            _decorationProcessor = new DecorationProcessor();
            // Сообщяем гэйм локейшн
            _decorationProcessor.loc = loc;

            //
            // Препятствия
            //
            _startProcessors.Add("base_wooden_1", new StaticObjectProcessor(LocBundle.base_wooden_1, materials["wood"]));
            _startProcessors.Add("base_wooden_2", new StaticObjectProcessor(LocBundle.base_wooden_2, materials["wood"]));
            _startProcessors.Add("base_wooden_3", new StaticObjectProcessor(LocBundle.base_wooden_3, materials["wood"]));
            _startProcessors.Add("base_wooden_4", new StaticObjectProcessor(LocBundle.base_wooden_4, materials["wood"]));

            _startProcessors.Add("tin_1", new TinProcessor(LocBundle.tin_1, materials["tin"]));
            _startProcessors.Add("tin_2", new TinProcessor(LocBundle.tin_2, materials["tin"]));
            _startProcessors.Add("tin_3", new TinProcessor(LocBundle.tin_3, materials["tin"]));

            // Thorns sit in the final table, so they are built after every element of the start
            // and normal passes.
            _finalProcessors.Add("thorn_1", new ThornProcessor(LocBundle.thorn_1));
            _finalProcessors.Add("thorn_2", new ThornProcessor(LocBundle.thorn_2));
            _finalProcessors.Add("thorn_3", new ThornProcessor(LocBundle.thorn_3));
            _finalProcessors.Add("thorn_4", new ThornProcessor(LocBundle.thorn_4));

            // The two flat sticky pieces run in the normal pass, while the round sticky and most
            // combined pieces run in the start pass.
            _processors.Add("sticky_1", new StickyProcessor(false, LocBundle.sticky_1, LocBundle.sticky_1_front, null));
            _processors.Add("sticky_2", new StickyProcessor(false, LocBundle.sticky_2, LocBundle.sticky_2_front, null));
            _startProcessors.Add("sticky_round", new RoundStickyProcessor(false, LocBundle.sticky_round_back, LocBundle.sticky_round_front, null));
            // The combined pieces reuse the round sticky art, with the flag set to true and an
            // extra combined texture; combined_3 instead uses CombinedProcessor.
            _startProcessors.Add("combined_1", new RoundStickyProcessor(true, LocBundle.sticky_round_back, LocBundle.sticky_round_front, LocBundle.combined_1));
            _startProcessors.Add("combined_2", new RoundStickyProcessor(true, LocBundle.sticky_round_back, LocBundle.sticky_round_front, LocBundle.combined_2));
            _startProcessors.Add("combined_3", new CombinedProcessor(LocBundle.combined_3));
            _startProcessors.Add("combined_4", new RoundStickyProcessor(true, LocBundle.sticky_round_back, LocBundle.sticky_round_front, LocBundle.combined_4));
            _startProcessors.Add("combined_5", new RoundStickyProcessor(true, LocBundle.sticky_round_back, LocBundle.sticky_round_front, LocBundle.combined_5));

            _startProcessors.Add("saucepan", new SaucepanProcessor());


            //
            // Соединения
            //
            _processors.Add("joint_revolute_motor", new MotorRevoluteProcessor(LocBundle.joint_revolute_motor));
            _processors.Add("joint_revolute_touch", new TouchRevoluteProcessor(LocBundle.joint_revolute_touch));

            _processors.Add("joint_prismatic_motor", new MotorPrismaticProcessor(LocBundle.joint_prismatic_motor,
                LocBundle.slider_el_1, LocBundle.slider_el_2));
            _processors.Add("joint_prismatic_touch", new PrismaticProcessor(LocBundle.joint_prismatic_touch, LocBundle.slider_el_1, LocBundle.slider_el_2));

            //
            // Лампы
            //
            _startProcessors.Add("lamp", new LampProcessor(appData.packNum != 2 ? LocBundle.lamp : LocBundle.kitchen_lamp));

            //
            // Огонь и огнетушитель
            //
            _startProcessors.Add("flash", new FlashProcessor());

            //
            // Новые персонажи
            //
            _startProcessors.Add("char1", new CharProcessor(CharType.RED));
            _startProcessors.Add("char2", new CharProcessor(CharType.PURPLE));

            //
            // Пак 1, Уровень 1-30
            // бекграунды
            //
            int addWallLeft = app.platform.deviceType == DeviceType.IPHONE4 ? 100 : 0;
            int addFloorUp = app.platform.deviceType == DeviceType.IPHONE4 ? 98 : 0;
            _startProcessors.Add("back_01", new BackgroundProcessor(LocBundle.back01_wall, LocBundle.back01_floor, LocBundle.back01_ceiling, addWallLeft, addFloorUp));
            //
            // коробки
            //
            _startProcessors.Add("box_paint_can", new DynamicObjectProcessor(LocBundle.box_paint_can, materials["metal"]));
            _startProcessors.Add("box_paper", new DynamicObjectProcessor(LocBundle.box_paper, materials["wood"]));
            _startProcessors.Add("box_wood", new StaticObjectProcessor(LocBundle.box_wood, materials["wood"]));

            //
            // Пак 1, Уровень 31-60
            // бекграунды
            //
            _startProcessors.Add("back_02", new BackgroundProcessor(LocBundle.back02_wall, LocBundle.back02_floor, LocBundle.back02_ceiling, addWallLeft, 0));
            //
            // Кухонный шкаф
            //
            _startProcessors.Add("kitchen_cabinet1", new StaticObjectProcessor(LocBundle.kitchen_cabinet1, materials["wood"]));
            _startProcessors.Add("kitchen_cabinet2", new StaticObjectProcessor(LocBundle.kitchen_cabinet2, materials["wood"]));
            _startProcessors.Add("kitchen_cabinet3", new StaticObjectProcessor(LocBundle.kitchen_cabinet3, materials["wood"]));
            //
            // Лампа и дефлектор
            //
            _startProcessors.Add("lamp_2", new KitchenLampProcessor(LocBundle.kitchen_lamp));

            //
            // Пак 1, Уровень 61-90
            // бекграунды
            //
            _startProcessors.Add("back_03", new BackgroundProcessor(LocBundle.back03_wall, LocBundle.back03_floor, LocBundle.back03_ceiling, addWallLeft, 0));
            //
            // Этажерка
            //
            _startProcessors.Add("children_cabinet", new StaticObjectProcessor(LocBundle.children_cabinet, materials["wood"]));
            //
            // Коробки
            //
            _startProcessors.Add("box_paper2", new StaticObjectProcessor(LocBundle.box_paper2, materials["wood"]));
            _startProcessors.Add("box_paper3", new StaticObjectProcessor(LocBundle.box_paper3, materials["wood"]));
            //
            // Кубики
            //
            _startProcessors.Add("cube_green", new DynamicObjectProcessor(LocBundle.cube_green, materials["wood"]));
            _startProcessors.Add("cube_red", new DynamicObjectProcessor(LocBundle.cube_red, materials["wood"]));
            _startProcessors.Add("cube_yellow", new DynamicObjectProcessor(LocBundle.cube_yellow, materials["wood"]));

            //
            // Пак 1, Уровень 151+
            //

            _startProcessors.Add("fire_car", new CarProcessorA());
            _startProcessors.Add("fire_car_2", new CarProcessorB());

            // The three destroyable platforms share a processor type and differ only by the number
            // passed in.
            _startProcessors.Add("destroyable_platform_1", new DestroyablePlatformProcessor(1));
            _startProcessors.Add("destroyable_platform_2", new DestroyablePlatformProcessor(2));
            _startProcessors.Add("destroyable_platform_3", new DestroyablePlatformProcessor(3));

            //
            // Пак 1, Вторая часть
            //

            _startProcessors.Add("back_04", new BackgroundProcessor(LocBundle.back04_wall, LocBundle.back04_floor, LocBundle.back04_ceiling, addWallLeft, 0));

            _startProcessors.Add("box_bank1", new DynamicObjectProcessor(LocBundle.box_bank1, materials["metal"]));
            _startProcessors.Add("box_bank2", new StaticObjectProcessor(LocBundle.box_bank2, materials["metal"]));
            _startProcessors.Add("base_metal_1", new StaticObjectProcessor(LocBundle.base_metal_1, materials["wood"]));
            _startProcessors.Add("base_metal_2", new StaticObjectProcessor(LocBundle.base_metal_2, materials["wood"]));
            _startProcessors.Add("base_metal_3", new StaticObjectProcessor(LocBundle.base_metal_3, materials["wood"]));
            _startProcessors.Add("gold_brick", new DynamicObjectProcessor(LocBundle.gold_brick, materials["metal"]));
            _startProcessors.Add("security_laser", new SLaserProcessor());
            _startProcessors.Add("laser_router", new LaserRouterProcessor());
            _startProcessors.Add("laser_sensor", new LaserSensorProcessor());
            // Both camera ids map to separate SecurityCameraProcessor instances built the same
            // way.
            _startProcessors.Add("security_camera_l", new SecurityCameraProcessor());
            _startProcessors.Add("security_camera_r", new SecurityCameraProcessor());
        }

        /// <summary>
        /// Runs the three tables in order, then builds the decoration list; the DecorationBuilder
        /// is added last so it receives the decorations gathered in all passes.
        /// </summary>
        private void processElements()
        {
            process(_startProcessors);
            process(_processors);
            process(_finalProcessors);
            // Строитель декораций
            loc.engine.addComponent(new DecorationBuilder(_decorationProcessor.decorations));
        }

        /// <summary>
        /// Walks every level element in each pass. Decoration ids take precedence over the table,
        /// and ids the table does not contain are skipped silently. For example, "thorn_1" is
        /// ignored in the start and normal passes and built in the final pass. The processor's loc
        /// is set right before each call because processors are shared table entries.
        /// </summary>
        private void process(Dictionary<string, ProcessorBase> processors)
        {
            foreach (var element in loc.levelConfig.elements)
            {
                if (_decorationProcessor.haveDecoration(element.id))
                {
                    _decorationProcessor.process(element);
                    continue;
                }
                if (!processors.ContainsKey(element.id))
                {
                    continue;
                }
                var processor = processors[element.id];
                processor.loc = loc;
                processor.process(element);
            }
        }

        /// <summary>
        /// Gravity, time step and world scale all come from appData.config, and the world runs as
        /// an engine component, so it must be created after initLocation.
        /// </summary>
        private void initPhysicsWorld()
        {
            loc.world = new Physics.PhysicsWorld();
            loc.world.gravity = appData.config.gravity;
            loc.world.timeStep = appData.config.timeStep;
            loc.world.worldScale = appData.config.worldScale;
            loc.engine.addComponent(loc.world);
        }

        /// <summary>
        /// Adds a static-sized 4000 by 50 rectangle at (386, 944) with the wood material, after all
        /// level elements are built, and tags both the fixture data and the body name as COMMON
        /// with the fixture data name "floor".
        /// </summary>
        private void createFloor()
        {
            var body = Physics.PhysicsBodyFactory.CreateRectangle(loc.world, 4000, 50,
                        new Microsoft.Xna.Framework.Vector2(386, 944), appData.config.materials["wood"]);
            body.setFixtureData(PhysicsTag.COMMON, "floor");
            body.name = PhysicsTag.COMMON;
        }
    }
}
