/*
 * Physics entity for one character, red or purple. It creates one instance of each state class up
 * front, and handlers switch state by assigning one of these fields. The constructor adds only the
 * activity listener and the dream tips controller; onInitialize fetches the location's
 * CHAR-priority input listener, adds the remaining listeners and controllers, and then sets
 * stayState as the first state. Setting type also updates typeNum, which indexes per-colour
 * animation, particle and sound lists. The tag property turns type into the physics tag used for
 * contacts.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using FarseerPhysics.Dynamics;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Controllers;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Components;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Location.Input;
using Lightomania.Physics;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char {
    public class CharEntity : PhysicsEntity {
        // События
        // -------------------------------------------
        public event Action<bool> sightActivateEvent;
        public event Action forceChangedTransformEvent;
        public event Action<CharEntity> onDetectByLaserEvent;
        public event Action<CharEntity> onDetectByCameraEvent;

        // public
        // -------------------------------------------
        public bool                      isDead;
        /// <summary>
        /// Set true when the sight is activated and false when it is deactivated.
        /// </summary>
        public bool                      sightWasActive;

        public CharEventHandler eventHandler;
        public BodyStateListener         bodyState;
        public FloorListener             floor;
        public LeaveScreenListener       screenListener;
        public ActorWallShadowController wallShadow;
        public CharFloorShadow           floorShadow;
        public CharTrailController       trail;
        public DreamTipsController       dreamTipsController;

        public ActivityListener          activityListener;

        public LocInputListener          input;
        public CharTouchHandler          touchHandler;
        
        public SpeedThresholdHandler     speedHandler;
        public CharSoundsController      soundsController;
        
        // states
        public CharStayState             stayState;
        public CharFlyState              flyState;
        public CharGoalState             goalState;
        public CharThornedState          thornedState;
        public CharDetectedByLaserState  detectedByLaserState;
        public CharDetectedByCameraState detectedByCameraState;
        public CharStickedState          stickedState;
        public CharSleepState            sleepState;
        public CharWakeUpState           wakeUpState;

        /// <summary>
        /// Every state exists before initialization; setting type here also fills typeNum.
        /// </summary>
        public CharEntity(CharType charType) {
            stayState = new CharStayState();
            flyState = new CharFlyState();
            goalState = new CharGoalState();
            thornedState = new CharThornedState();
            detectedByLaserState = new CharDetectedByLaserState();
            detectedByCameraState = new CharDetectedByCameraState();
            stickedState = new CharStickedState();
            sleepState = new CharSleepState();
            wakeUpState = new CharWakeUpState();
            type = charType;

            addComponent(activityListener = new ActivityListener());
           
            addComponent(dreamTipsController = new DreamTipsController());
        }


        // dispatchers
        public void dispatchSightActivateEvent(bool active) {
            EventUtil.dispatch(sightActivateEvent, active);
        }

        public void dispatchForceChangedTransformEvent() {
            EventUtil.dispatch(forceChangedTransformEvent);
        }

        public void dispatchDetectedByLaserEvent() {
            EventUtil.dispatch(onDetectByLaserEvent, this);
        }

        public void dispatchDetectedByCameraEvent() {
            EventUtil.dispatch(onDetectByCameraEvent, this);
        }

        // handlers
        protected override void onInitialize() {
            // The location's input must already exist here, because the CHAR-priority listener is
            // fetched from it.
            input = GameLocation.instance.input.getListener(Joints.LocTouchPriority.CHAR);

            addComponent(touchHandler = new CharTouchHandler());
            addComponent(bodyState = new BodyStateListener());
            addComponent(speedHandler = new SpeedThresholdHandler());
            addComponent(screenListener = new LeaveScreenListener());
            addComponent(floor = new FloorListener());
            addComponent(eventHandler = new CharEventHandler());

            addComponent(new CharElastic());
            addComponent(new EdgeScreenCaseController());
            addComponent(new SoundsCollisionController(tag));
            addComponent(soundsController = new CharSoundsController());

            // Set last, after every component has been added.
            state = stayState; // set Initial State
        }

        // managers
        public string tag {
            // Derived from type on every read: RED gives CHAR_RED, anything else gives
            // CHAR_PURPLE.
            get { return type == CharType.RED ? PhysicsTag.CHAR_RED : PhysicsTag.CHAR_PURPLE; }
        }

        CharType _type;
        public CharType type {
            get { return _type; }
            set {
                _type = value;
                // typeNum is 0 for RED and 1 for any other type; it is the index into per-colour
                // arrays such as CharAnims.char_beating.anims.
                _typeNum = (_type == CharType.RED) ? 0 : 1;
            }
        }

        int _typeNum;
        public int typeNum {
            get { return _typeNum; }
        }

        public CharState charState {
            // An explicit cast, which throws InvalidCastException if state holds an object that is
            // not a CharState.
            get { return (CharState) state; }
        }
    }
}
