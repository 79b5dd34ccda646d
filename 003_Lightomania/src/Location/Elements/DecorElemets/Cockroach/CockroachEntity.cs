/*
 * Holds a cockroach's motion data and its three state instances, and builds a cockroach with a
 * random sprite and a mustache overlay. The pool that picks the next state holds only stay and
 * go-to-random-point, with equal weights. Escape is therefore entered only through the
 * controller's touch handling.
 */
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display.Utils;
using RallaTo.Engine.Components;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.DecorElemets.Cockroach
{
    public class CockroachEntity : PhysicsEntity
    {
        public Microsoft.Xna.Framework.Vector2 speedVector;
        public float speed;
        public double direction;
        //target point
        public bool haveTarget;
        public Microsoft.Xna.Framework.Vector2 targetPoint;

        public SpriteRenderer mustacheRenderer;

        public CockroachController controller;

        public WeightPool<CockroachState> statesPool;
        public CockroachStayState stayState = new CockroachStayState();
        public CockroachGotoRandomPointState gotoRandomPointState = new CockroachGotoRandomPointState();
        public CockroachEscapeState escapeState = new CockroachEscapeState();

        public CockroachEntity()
        {
            statesPool = new WeightPool<CockroachState>(
                new Dictionary<CockroachState, int>
                {
                    { stayState, 10 },
                    { gotoRandomPointState, 10 },
                });
        }

        public static CockroachEntity createCockroach(GameLocation loc)
        {
            var cockroach = new CockroachEntity();
            // Width and Height act as upper limits here, so X falls between 0 and LOC_WIDTH and Y
            // between 100 and 700.
            cockroach.position = new Position(
                RandomUtil.randomInt(CockroachController.walkBounds.X, CockroachController.walkBounds.Width),
                RandomUtil.randomInt(CockroachController.walkBounds.Y, CockroachController.walkBounds.Height));

            var resource = RandomUtil.randomSign() > 0 ? LocBundle.cockroach_1 : LocBundle.cockroach_2;
            var cockroachRenderer = new SpriteRenderer(resource, loc.bugsLayer);
            AnimationUtil.play(cockroachRenderer);
            cockroach.renderer = cockroachRenderer;

            // The mustache gets its own renderer, added alongside the main one rather than
            // replacing it.
            cockroach.mustacheRenderer = new SpriteRenderer(LocBundle.cockroach_mustache);
            cockroach.addRenderer(cockroach.mustacheRenderer);

            cockroach.addComponent(cockroach.controller = new CockroachController());
            return cockroach;
        }
    }
}
