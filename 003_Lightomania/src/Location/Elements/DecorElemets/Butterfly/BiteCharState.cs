/*
 * Sends the butterfly after one of the two characters and steers it at the character's current
 * position every frame, speeding it up as it closes in. Within 40 units it bites through the
 * controller's touchChar. It then reverses its velocity and drops its target, so the controller
 * stops steering, and it coasts until a countdown runs out. The state ends early, with no chosen
 * successor, if the character leaves its stay, sleep or wake-up states while the butterfly is
 * still approaching.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Char.States;
using Microsoft.Xna.Framework;
namespace Lightomania.Location.Elements.DecorElemets.Butterfly
{
    public class BiteCharState : ButterflyState
    {
        private const float ACCELERATION = .09f;
        private int _getOutTime;
        private CharEntity _char;
        private bool _getOut;

        public BiteCharState()
        {
        }

        override protected void onInitialize()
        {
            _char = getCharTarget();
            // Unsubscribed when the char leaves stay, sleep or wake-up, or when the bite ends
            // through getOut.
            _char.statePostChangeEvent += onCharStateChange;

            canBeCanceled = true;
            isUpdatable = true;

            _getOut = false;

            AnimationUtil.play(butterfly.renderer);
            butterfly.rendererRotationSpeed = 0;
            butterfly.rotation.angle = 0;

            butterfly.haveTarget = true;
            butterfly.speed = 2.5f;
            butterfly.targetPoint = _char.position.vector;
        }

        private void onCharStateChange(ActorState obj)
        {
            if (_char.state is CharStayState || _char.state is CharSleepState || _char.state is CharWakeUpState)
            {
                return;
            }

            _char.statePostChangeEvent -= onCharStateChange;
            dispatchButterflyComplete();
        }

        override protected void onUpdate()
        {
            if (_getOut)
            {
                _getOutTime--;

                butterfly.speed *= .98f;

                if (_getOutTime < 0)
                {
                    dispatchButterflyComplete();
                }
            }
            else
            {
                butterfly.targetPoint = _char.position.vector;

                checkTargetHitting();
            }
        }

        private void checkTargetHitting()
        {
            var distance = Vector2.Distance(actor.position.vector, butterfly.targetPoint);
            // Each frame inside 250 units adds 0.09 while speed is below 4: from 2.5 that takes 17
            // frames and stops at 4.03.
            if (distance < 250 && butterfly.speed < 4)
            {
                butterfly.speed += ACCELERATION;
            }

            if (Math.Abs(distance) < 40)
            {
                butterfly.controller.touchChar(_char);
                getOut();
            }
        }

        /// <summary>
        /// Returns the only existing character when one is null; with both present the choice is
        /// left to randomInt(0, 1).
        /// </summary>
        private CharEntity getCharTarget()
        {
            var loc = LocController.loc;

            if (loc.charRed == null)
            {
                return loc.charPurple;
            }

            if (loc.charPurple == null)
            {
                return loc.charRed;
            }

            return RallaTo.Common.Utils.RandomUtil.randomInt(0, 1) == 0 ? loc.charRed : loc.charPurple;
        }

        private void getOut()
        {
            // Unsubscribing here means character state changes during the retreat can no longer
            // end the state before its countdown.
            _char.statePostChangeEvent -= onCharStateChange;
            // With haveTarget cleared, the controller keeps applying this reversed vector
            // unchanged, so the butterfly flies straight back the way it came.
            butterfly.speedVector *= -1;
            butterfly.haveTarget = false;
            _getOut = true;
            _getOutTime = Stage.timeToFrames(300);
        }
    }
}
