/*
 * Teleports characters between a pair of saucepans. When the red or purple character touches one
 * saucepan, it is moved next to the other one and, a few updates later, sent off along that
 * saucepan's facing direction. onInitialize subscribes contact handlers for saucepan-versus-red,
 * saucepan-versus-purple and saucepan-versus-common pairs, and onDispose removes those three.
 * SaucepanProcessor fills the saucepans list, and this controller reads only entries 0 and 1. A
 * character contact stores a pending launch in _transportation, and onUpdate counts it down and
 * applies it; a common object that touches a saucepan is removed instead, and every contact plays
 * a teleport animation at both saucepans.
 */
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using FarseerPhysics.Dynamics;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char;
using Lightomania.Physics.Collision;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using RallaTo.Display.Utils;
using Lightomania.Abstracts;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Physics;
using RallaTo.Display;

namespace Lightomania.Location.Elements.Saucepan
{
    public class SaucepanController : LocController
    {
        /// <summary>
        /// Length of the launch vector: it multiplies a unit direction, and the result is written
        /// as linear velocity, not applied as an impulse.
        /// </summary>
        private const int IMPULSE = 1300;

        /// <summary>
        /// Filled by SaucepanProcessor in processing order. getTargetSaucepan and
        /// addTeleportEffects read indexes 0 and 1, so two entries must exist before any saucepan
        /// contact.
        /// </summary>
        public List<PhysicsEntity> saucepans = new List<PhysicsEntity>();

        /// <summary>
        /// Pending launch written by portChar; onUpdate applies nothing while its body is null.
        /// </summary>
        private TransportationData _transportation = default(TransportationData);

        public SaucepanController()
        {
        }

        override protected void onInitialize()
        {
            isUpdatable = true;
            // Each tag pair has its own listener, so every handler already knows which kinds of
            // body met and only has to work out which side of the contact is which.
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.CHAR_RED).onContact += onContactCharRed;
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.CHAR_PURPLE).onContact += onContactCharPurple;
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.COMMON).onContact += onContactCommon;
            loc.gameStateChangeEvent += onGameStateChange;
        }

        override protected void onDispose()
        {
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.CHAR_RED).onContact -= onContactCharRed;
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.CHAR_PURPLE).onContact -= onContactCharPurple;
            loc.world.getContactListener(PhysicsTag.SAUCEPAN, PhysicsTag.COMMON).onContact -= onContactCommon;
        }

        override protected void onUpdate()
        {
            // With timeToExecute set to 2, the first update sees 2 and the second sees 1. The
            // third sees 0 and writes the velocity, exactly once per portChar call.
            if ((_transportation.timeToExecute == 0) && (_transportation.body != null))
            {
                _transportation.body.boxBody.ResetDynamics();
                _transportation.body.linearVelocity = _transportation.impulse;
            }

            // Decrements on every update, so after the launch the counter goes negative and the
            // zero test stays false until portChar sets it again.
            --_transportation.timeToExecute;
        }

        private void onGameStateChange()
        {
            if (loc.gameState == GameState.GOAL)
            {
                // Once the level reaches GOAL the controller takes itself out, so saucepans stop
                // teleporting.
                removeSelf();
            }
        }

        private void onContactCharPurple(PhysicsContact contact)
        {
            portChar(loc.charPurple, getTargetSaucepan(loc.charPurple, contact));
            addTeleportEffects();
        }

        private void onContactCharRed(PhysicsContact contact)
        {
            portChar(loc.charRed, getTargetSaucepan(loc.charRed, contact));
            addTeleportEffects();
        }

        private void onContactCommon(PhysicsContact contact)
        {
            PhysicsEntity common = getCommonContactEntity(contact);
            // Common objects are not carried through; touching either saucepan just removes them
            // from the location.
            common.removeSelf();
            addTeleportEffects();
        }

        private void addTeleportEffects()
        {
            addTeleportEffect(saucepans[0].position, saucepans[0].rotation);
            addTeleportEffect(saucepans[1].position, saucepans[1].rotation);
        }

        private void portChar(CharEntity character, PhysicsEntity saucepan)
        {
            // A character in CharThornedState is left where it is, but its caller still plays the
            // teleport effects.
            if (character.state is CharThornedState)
            {
                return;
            }

            // preparing
            var angle = saucepan.rotation.angle - Math.PI / 2;
            // Direction is the saucepan's rotation turned back by π/2. For example, rotation 0
            // gives angle −π/2 and direction (0, −1), and rotation π/2 gives (1, 0).
            Vector2 impulseTransport = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            var impulse = impulseTransport*IMPULSE;

            // Places the character 60 units out from the target saucepan's world center along that
            // direction, so it appears at the saucepan's mouth, not inside its body.
            character.position.vector = saucepan.body.worldCenter + impulseTransport * 60;
            character.body.applyPosition();
            character.rotation.angle = 0;
            character.body.applyRotation();
            // Clears the motion the character carried in, so it waits at rest until onUpdate gives
            // it the new velocity.
            character.body.boxBody.ResetDynamics();

            // Replaces any launch still pending, so a second contact within two updates cancels
            // the first one's velocity.
            _transportation = new TransportationData();
            _transportation.body = character.body;
            _transportation.impulse = impulse;
            // A countdown of update calls, not milliseconds; see onUpdate for the trace.
            _transportation.timeToExecute = 2;

            SoundHelper.playShort(SoundRes.portal);
        }

        private void addTeleportEffect(Position position, Rotation rotation)
        {
            MovieClipRenderer tpClip = new MovieClipRenderer(LocBundle.teleport_profile_hit);
            tpClip.renderPosition = position;
            tpClip.renderRotation = rotation;
            // Offsets the animation from the saucepan's origin; the rotation turns that offset
            // with the saucepan.
            tpClip.clip.anchor = new Vector2(0, -35);
            tpClip.layer = loc.middleLayer;
            AnimationUtil.playToEnd(tpClip);
            // The clip plays once and then removes itself, so repeated contacts do not pile up
            // finished renderers.
            tpClip.playCompleteHandler = obj => obj.removeSelf();
            addComponent(tpClip);
        }

        private PhysicsEntity getTargetSaucepan(PhysicsEntity character, PhysicsContact contact)
        {
            // The body that is not the character's belongs to the touched saucepan.
            var contactSaucepan = (PhysicsEntity)(contact.body1 != character.body ? contact.body1.parent : contact.body2.parent);
            // Returns the other saucepan: touching entry 0 yields entry 1, and touching anything
            // else yields entry 0.
            return saucepans[0] != contactSaucepan ? saucepans[0] : saucepans[1];
        }

        private PhysicsEntity getCommonContactEntity(PhysicsContact contact)
        {
            // The side whose body is named COMMON is the object to remove; otherwise the other
            // body's parent is used.
            return (PhysicsEntity)(contact.body1.name == PhysicsTag.COMMON ? contact.body1.parent : contact.body2.parent);
        }
    }
}
