
/*
 * Extends the rope renderer so that, once the location reaches the GOAL game state, the rope line
 * is drawn on to the character that is in its goal state. The flag is set from the location's game
 * state change event. That event is subscribed in onInitialize and removed in onDispose, and the
 * flag is never cleared.
 */
using RallaTo.Display;
using FarseerPhysics.Dynamics.Joints;
using Lightomania.Abstracts;
using Lightomania.Display;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;


namespace Lightomania.Location.Elements.Lamp
{
    public class LampRopeRenderer: RopeRenderer
    {
        private bool _addCharRope;

        public LampRopeRenderer(PhysicsRopeJoint joint, Color ropeColor): base(joint, ropeColor)
        {
        }

        protected override void onInitialize()
        {
            base.onInitialize();
            loc.gameStateChangeEvent += onGameStateChange;
        }

        protected override void onDispose()
        {
            base.onDispose();
            loc.gameStateChangeEvent -= onGameStateChange;
        }

        protected override void onUpdate()
        {
            base.onUpdate();

            if (_addCharRope)
            {
                CharEntity charOnLamp = getCharOnLamp();
                if (charOnLamp == null) return;

                // The base update has just rebuilt path from the joint, so each frame appends the
                // character's position once as an extra end point instead of piling points up.
                path.Add(charOnLamp.position.vector);
            }
        }

        private CharEntity getCharOnLamp()
        {
            // Red is checked before purple, and if neither is in CharGoalState nothing is appended
            // that frame.
            if (loc.charRed != null && loc.charRed.state is CharGoalState)
                return loc.charRed;

            if (loc.charPurple != null && loc.charPurple.state is CharGoalState)
                return loc.charPurple;

            return null;
        }

        private void onGameStateChange()
        {
            if (loc.gameState == GameState.GOAL)
                _addCharRope = true;
        }

        protected static GameLocation loc
        {
            get {return GameLocation.instance;}
        }
    }
}
