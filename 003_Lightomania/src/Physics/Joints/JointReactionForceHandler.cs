/*
 * Turns a joint break into an event. On initialize it sets the wrapped engine joint's breakpoint
 * to the threshold and subscribes to its Broke event, and each break is forwarded to
 * overThresholdEvent subscribers. Disposing detaches the handler again, so initialize and dispose
 * belong in pairs around the joint's use.
 */
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using System;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
namespace Lightomania.Physics.Joints
{
    class JointReactionForceHandler : Component
    {
        #region Fields
        /*=======================================================================================
        * PRIVATE VARIABLES
        * ====================================================================================*/
        private Action __overThresholdEvent;
        private readonly int _thresholdForce;
        private readonly PhysicsJoint _joint;
        #endregion Fields

        #region Constructors
        /*=======================================================================================
        * CONSTRUCTORS
        * ====================================================================================*/
        public JointReactionForceHandler(int thresholdForce, PhysicsJoint joint)
        {
            _thresholdForce = thresholdForce; //N
            _joint = joint;
        }
        #endregion Constructors

        #region Public Events
        /*=======================================================================================
        * PUBLIC EVENTS
        * ====================================================================================*/
        public event Action overThresholdEvent
        {
            add { __overThresholdEvent += value; }
            remove { __overThresholdEvent -= value; }
        }
        #endregion Public Events

        #region Protected methods
        protected override void onInitialize()
        {
            // Set here rather than in the constructor, so the limit applies only once the
            // component is initialized. The int is widened to float and reaches the joint with no
            // world unit conversion, unlike the force setters of the joint wrappers.
            _joint.baseBoxJoint.Breakpoint = _thresholdForce; //N
            _joint.baseBoxJoint.Broke += onJointBroke;
        }
        protected override void onDispose()
        {
            _joint.baseBoxJoint.Broke -= onJointBroke;
        }
        #endregion Protected Methods

        #region Public Accessor/Mutators methods
        /*=======================================================================================
        * PUBLIC ACCESSOR/MUTATORS METHODS
        * ====================================================================================*/
        public bool isOverThreshold { get; private set; }
        #endregion Public Accessor/Mutators methods

        #region Private methods
        private void onJointBroke(Joint joint, float f)
        {

            // The joint and the float passed by the Broke event are not used; subscribers get no
            // arguments.
            EventUtil.dispatch(__overThresholdEvent);
        }
        #endregion Private methods
    }
}
