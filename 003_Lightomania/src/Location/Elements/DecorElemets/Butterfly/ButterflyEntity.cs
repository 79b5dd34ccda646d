/*
 * Holds a butterfly's motion data and its behaviour states, and builds a ready-to-run butterfly.
 * Each state is a single instance per butterfly, reused every time it becomes current, so states
 * reset the fields they need when they initialize. The weighted statesPool supplies the next state
 * when one finishes without naming a successor. Fall is absent from both pools and is reached only
 * from GotoLampState after a lamp hit.
 */
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display.Utils;
using RallaTo.Engine.Components;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
#pragma warning disable 1591

namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class ButterflyEntity : PhysicsEntity
    {
        /// <summary>
        /// The controller adds this to position every frame; it is rebuilt from speed and direction
        /// only while haveTarget is set.
        /// </summary>
        public Microsoft.Xna.Framework.Vector2 speedVector;
        public float speed;
        /// <summary>
        /// Heading in radians, used with Math.Cos and Math.Sin; the controller turns it toward
        /// targetPoint.
        /// </summary>
        public double direction;
        //target point
        public bool haveTarget;
        public Microsoft.Xna.Framework.Vector2 targetPoint;
        public float rendererRotationSpeed;

        public ButterflyController controller;

        public WeightPool<ButterflyState> statesPool;
        public RandomFlightState randomFlight = new RandomFlightState();
        public GotoLampState goToLamp = new GotoLampState();
        public FallState fall = new FallState();
        public FlyAroundLampState flyAroundLamp = new FlyAroundLampState();
        public ButterflyFollowState butterflyFollow = new ButterflyFollowState();
        public BiteCharState biteChar = new BiteCharState();
        public BiteBugState biteBug = new BiteBugState();

        public ButterflyEntity(LocationBehaviour behaviour)
        {
            // Only GAME_PLAY includes goToLamp in the random pool. In GAME_PLAY the weights total 70, so
            // biteChar has 15/70. Otherwise the total is 60.
            if (behaviour == LocationBehaviour.GAME_PLAY)
            {
                statesPool = new WeightPool<ButterflyState>(
                    new Dictionary<ButterflyState, int>
                    {
                        { randomFlight, 10 },
                        { goToLamp, 10 },
                        { flyAroundLamp, 15 },
                        { butterflyFollow, 10 },
                        { biteChar, 15 },
                        { biteBug, 10 },
                    });
            }
            else
            {
                statesPool = new WeightPool<ButterflyState>(
                    new Dictionary<ButterflyState, int>
                    {
                        { randomFlight, 10 },
                        { flyAroundLamp, 15 },
                        { butterflyFollow, 10 },
                        { biteChar, 15 },
                        { biteBug, 10 },
                    });
            }
        }

        public static ButterflyEntity createButterfly(GameLocation loc)
        {
            var butterfly = new ButterflyEntity(loc.behaviour);
            // Starts at a random point anywhere in the location, not limited to flightBounds.
            butterfly.position = new Position(RandomUtil.randomInt(0, LocConstants.LOC_WIDTH), RandomUtil.randomInt(0, LocConstants.LOC_HEIGHT));

            var butterflyRenderer = new SpriteRenderer(LocBundle.butterfly, loc.frontElementsLayer);
            AnimationUtil.play(butterflyRenderer);
            butterfly.renderer = butterflyRenderer;

            // The controller is kept in a field so states can call touchLamp and touchChar on it.
            butterfly.addComponent(butterfly.controller = new ButterflyController());
            return butterfly;
        }
    }
}
