/*
 * Base for butterfly behaviours: a state ends by raising its completion event with the successor
 * it wants, or with null to let the controller draw one from the entity's pool.
 */
using System;
using RallaTo.Common.Utils;
using Lightomania.Location.Abstracts;

#pragma warning disable 1591

namespace Lightomania.Location.Elements.DecorElemets.Butterfly {
    public class ButterflyState : ActorState {
        public event Action<ButterflyState> butterflyStateCompleteEvent;

        public bool canBeCanceled { get; protected set; }

        public void dispatchButterflyComplete(ButterflyState nextState = null)
        {
            EventUtil.dispatch(butterflyStateCompleteEvent, nextState);
        }

        public ButterflyEntity butterfly { get { return (ButterflyEntity)parent; } }
    }
}
