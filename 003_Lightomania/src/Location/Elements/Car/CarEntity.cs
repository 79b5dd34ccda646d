/*
 * Holds one car's pieces: the cab, three arrow parts, their joints, touch and lift handlers, and
 * lamp clips. CarProcessorBase fills all of these in. On initialization the entity enters
 * activeState; brokenState is created but not selected here.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using RallaTo.Engine.Core;

namespace Lightomania.Location.Elements.Car
{
    class CarEntity : ActorEntity
    {
        public PhysicsEntity cabEntity;
        /// <summary>
        /// The processor adds exactly three parts, in the order index 1, index 2, index 3.
        /// </summary>
        public List<ArrowPartEntity> arrowParts = new List<ArrowPartEntity>(3);
        public List<PhysicsJoint> joints = new List<PhysicsJoint>();
        public ArrowTouchController touchController;
        public ArrowLuftHandler luftHandler;
        public List<MovieClip> lamps = new List<MovieClip>();
        public CarActiveState activeState = new CarActiveState();
        public CarBrokenState brokenState = new CarBrokenState();

        protected override void onInitialize()
        {
            state = activeState;
        }

    }
}
