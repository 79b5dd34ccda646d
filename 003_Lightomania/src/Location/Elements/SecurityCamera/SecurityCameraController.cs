/*
 * Drives one security camera: it switches the camera on and off on a repeating timer and passes
 * characters entering or leaving its view to SecurityCameraState. One controller exists per
 * camera, but all of them subscribe to the same shared CAMERA_VIEW contact listeners, so each
 * handler first checks that the contact involves its own _camera. A tween of offDuration or
 * onDuration, picked from the current state, ends in switchState, which flips the state and starts
 * the next tween. At GOAL, onUpdate stops everything once and turns the camera off, and onDispose
 * repeats the stop only if that has not happened.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Physics.Collision;
using Lightomania.Location.Elements.Saucepan;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char;
using RallaTo.Common.Utils;

namespace Lightomania.Location.Elements.SecurityCamera
{
    class SecurityCameraController : LocController
    {
        private PhysicsEntity _camera;
        /// <summary>
        /// Set once the GOAL shutdown has run; keeps onUpdate from repeating it and tells onDispose
        /// that listeners and tweens are already gone.
        /// </summary>
        private bool _disabled = false;

        /// <summary>
        /// Starting values that the constructor always overwrites.
        /// </summary>
        private int _offDurration = 1000;
        private int _onDurration = 1000;

        public SecurityCameraController(PhysicsEntity camera, int offDuration, int onDuration)
        {
            _camera = camera;
            _offDurration = offDuration;
            _onDurration = onDuration;
            isUpdatable = true;
        }

        override protected void onInitialize()
        {
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_RED).onContact += onContactWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_RED).onSeparation += onSeparationWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_PURPLE).onContact += onContactWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_PURPLE).onSeparation += onSeparationWithChar;
            // Starts the on/off cycle from the state's current turnedOn value, so the state must
            // already be assigned to the camera.
            createNextStateTween();
        }

        override protected void onUpdate()
        {
            if ((loc.gameState == GameState.GOAL) && (!_disabled))
            {
                _disabled = true;
                stopAllActivity();
                SecurityCameraState secState = (SecurityCameraState) _camera.state;
                // Turning the camera off at GOAL means a character that wanders into view
                // afterwards no longer raises the alarm.
                secState.turnedOn = false;
            }
        }

        private void createNextStateTween()
        {
            SecurityCameraState secState = (SecurityCameraState)_camera.state;
            // For example, a camera that is on with onDuration 3000 stays on for 3000, then
            // switches off and waits offDuration before switching back on.
            int duration = secState.turnedOn ? _onDurration :_offDurration;
            engine.tweenManager.tween(this).duration(duration).onComplete(() => switchState());
        }

        /// <summary>
        /// Listeners and tweens are removed here unless GOAL already removed them.
        /// </summary>
        override protected void onDispose()
        {
            if (!_disabled)
            {
                stopAllActivity();
            }
        }

        private void stopAllActivity()
        {
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_RED).onContact -= onContactWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_RED).onSeparation -= onSeparationWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_PURPLE).onContact -= onContactWithChar;
            loc.world.getContactListener(PhysicsTag.CAMERA_VIEW, PhysicsTag.CHAR_PURPLE).onSeparation -= onSeparationWithChar;
            engine.tweenManager.removeTweensOf(this);
        }

        private void onContactWithChar(PhysicsContact contact)
        {
            PhysicsEntity cameraEntity = getCameraEntity(contact);
            CharEntity charEntity = getCharEntity(contact);

            // The listener is shared by every camera, so contacts belonging to other cameras are
            // ignored here.
            if ((cameraEntity == _camera) && (charEntity != null))
            {
                SecurityCameraState state = (SecurityCameraState) cameraEntity.state;
                state.onCharEnterDangerZone(charEntity);
            }
        }

        private void onSeparationWithChar(PhysicsContact contact)
        {
            PhysicsEntity cameraEntity = getCameraEntity(contact);

            // The character is not checked, and the state keeps only one waiting character, so any
            // character leaving this camera's view clears it.
            if (cameraEntity == _camera)
            {
                SecurityCameraState state = (SecurityCameraState) cameraEntity.state;
                state.onCharExitDangerZone();
            }
        }

        private void switchState()
        {
            SecurityCameraState state = (SecurityCameraState)_camera.state;
            // The setter plays the switch sound and refreshes, which can raise the alarm at once
            // if a character is already waiting in view.
            state.turnedOn = !state.turnedOn;
            createNextStateTween();
        }

        private PhysicsEntity getCameraEntity(PhysicsContact contact)
        {
            // The side whose body is named CAMERA_VIEW is the camera; otherwise the other body's
            // parent is taken.
            return (PhysicsEntity)(contact.body1.name == PhysicsTag.CAMERA_VIEW ? contact.body1.parent : contact.body2.parent);
        }

        private CharEntity getCharEntity(PhysicsContact contact)
        {
            bool isRedChar = (contact.body1.name == PhysicsTag.CHAR_RED) || (contact.body2.name == PhysicsTag.CHAR_RED);
            bool isPurpleChar = (contact.body1.name == PhysicsTag.CHAR_PURPLE) || (contact.body2.name == PhysicsTag.CHAR_PURPLE);

            // Red is checked first, so a contact naming both characters resolves to the red one;
            // null means neither body is a character.
            if (isRedChar) return loc.charRed;
            if (isPurpleChar) return loc.charPurple;
            return null;
        }
    }
}
