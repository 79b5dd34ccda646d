/*
 * Draws the character's two pupil sprites in a container renderer that is given the character's
 * position and rotation, and moves them. The pupils either rest at fixed user-facing positions,
 * which can be tweened through the eye-position properties, or track the target point of the
 * FollowTargetController assigned to targetFollower, clamped to a radius around each eye. onUpdate
 * runs only while isActive is true. onRendererChange and onSightActivateEvent show or hide the
 * pupils and toggle that flag. Switching from the user pose to a target tweens the pupils first
 * and hands control to per-frame tracking only when the tween completes.
 */
using System;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Core;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using RallaTo.Engine.Renderers;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;

namespace Lightomania.Location.Elements.Char.States.Idle
{
	public class CharEyesController:CharStateContext
	{
		private CharEntity _charEntity;
		
		/// <summary>
		/// Tween accessors: TweenUtil animates these through the getter and setter lambdas, which
		/// read and write the public current* fields.
		/// </summary>
		public static readonly VectorProperty<CharEyesController> TARGET_POSITION = new VectorProperty<CharEyesController>(
				o => o.currentTargetPosition,
				(o,value) => o.currentTargetPosition = value
			);
			
		public static readonly VectorProperty<CharEyesController> LEFT_EYE_POSITION = new VectorProperty<CharEyesController>(
				o => o.currentLeftEyePosition,
				(o,value) => o.currentLeftEyePosition = value
			);
			
		public static readonly VectorProperty<CharEyesController> RIGHT_EYE_POSITION = new VectorProperty<CharEyesController>(
				o => o.currentRightEyePosition,
				(o,value) => o.currentRightEyePosition = value
			);
			
		private const int LOOK_CHANGE_DURATION = 300;
		private const int LOOK_AT_USER_TWEEN_DURATION = 300;
		
		/// <summary>
		/// Resting pupil positions used while looking at the user, in the pupils container's
		/// coordinates.
		/// </summary>
		public Vector2 leftStartPosition = new Vector2(-3,-19);
		public Vector2 rightStartPosition = new Vector2(8,-23);
		
		/// <summary>
		/// Eye centres used while tracking; each pupil's reach is the distance from its offset to
		/// its start position.
		/// </summary>
		private Vector2 _leftStartOffset = new Vector2(-16,-18);
		private Vector2 _rightStartOffset = new Vector2(16,-17);
		
		public Vector2 currentTargetPosition;
		
		public Vector2 currentLeftEyePosition;
		public Vector2 currentRightEyePosition;
		
		
		/// <summary>
		/// _lookAtUser pins the pupils to the current eye positions and skips tracking;
		/// _followTarget makes onUpdate read the follower's target each frame.
		/// </summary>
		private bool _followTarget;
		private bool _lookAtUser;
		private FollowTargetController _targetFollower;
		
		private float _leftRadius;
		private float _rightRadius;
		
		private Sprite _leftPupil;
		private Sprite _rightPupil;
		
		public DisplayContainerRenderer pupilsContainer;
		
		public CharEyesController()
		{
			_leftPupil = new Sprite(LocBundle.char_pupil);
			_rightPupil = new Sprite(LocBundle.char_pupil);
			
			// Worked values: left is |(-16,-18) - (-3,-19)| = |(-13,1)| ≈ 13.04, and right is
			// |(16,-17) - (8,-23)| = |(8,6)| = 10.
			_leftRadius = (_leftStartOffset - leftStartPosition).Length();
			_rightRadius = (_rightStartOffset - rightStartPosition).Length();
			
			currentRightEyePosition = rightStartPosition;
			currentLeftEyePosition = leftStartPosition;
		}
		
		protected override void onInitialize()
		{
			base.onInitialize();
			
			// The parent is expected to be a CharState; the cast throws otherwise.
			_charEntity = ((CharState)parent).charEntity;
			
			pupilsContainer = new DisplayContainerRenderer();
			pupilsContainer.renderPosition = _charEntity.position;
			pupilsContainer.renderRotation = _charEntity.rotation;
			pupilsContainer.layer = LocController.loc.tipsLayer;
			
			addComponent(pupilsContainer);
			_lookAtUser = true;
		}
		
		public void onSightActivateEvent(bool isSightActive)
		{
			// The pupils are shown while sight is inactive and hidden while it is active.
			if (!isSightActive)
			{
				addPupils();
				isActive = true;
			}
			else
			{
				removePupils();
				isActive = false;
			}
		}
		
		protected override void onDispose()
		{
			base.onDispose();
			_followTarget = false;
			removePupils();
		}
		
		protected override void onUpdate()
		{
			base.onUpdate();
			
			// If following is flagged but no follower is set, the controller falls back to the
			// user pose rather than reading a null follower.
			if (_targetFollower == null && _followTarget)
			{
				_lookAtUser = true;
			}
			
			// In user mode the pupils copy the current eye positions, which the look tweens may be
			// animating.
			if (_lookAtUser)
			{
				_leftPupil.position = currentLeftEyePosition;
				_rightPupil.position = currentRightEyePosition;
				
				return;
			}
			
			if (_followTarget)
			{
				currentTargetPosition = _targetFollower.targetPosition;
			}
			
			// The target and the character position are both rotated by minus the character's
			// angle, so their difference is measured along the character's own axes.
			double angle = _charEntity.rotation.angle;
			
			currentTargetPosition = LocController.V(currentTargetPosition.X * Math.Cos(angle) + 
												currentTargetPosition.Y * Math.Sin(angle), 
												-currentTargetPosition.X * Math.Sin(angle) + 
												currentTargetPosition.Y * Math.Cos(angle));
												
			Vector2 charPosition = _charEntity.position.vector;
			
			charPosition = LocController.V(charPosition.X * Math.Cos(angle) + 
										       charPosition.Y * Math.Sin(angle), 
												-charPosition.X * Math.Sin(angle) + 
												charPosition.Y * Math.Cos(angle));
			
			Vector2 targetLocalPosition = currentTargetPosition - charPosition;
			
			Vector2 tempPosition = targetLocalPosition - _leftStartOffset;
				
			float targetRadius = tempPosition.Length();
			
			// Atan2 takes X first here, so Sin gives the X part and Cos the Y part below, and the
			// offset points along tempPosition.
			double tempAngle = Math.Atan2(tempPosition.X, tempPosition.Y);
			
			// The pupil follows the target but stops at the eye radius: a target 5 units from the
			// left offset gives a 5-unit offset, while one 50 units away is capped at about 13.04.
			float leftPupilRadius = targetRadius < _leftRadius ?targetRadius:_leftRadius;

			Vector2 leftPupilOffset = LocController.V(leftPupilRadius * Math.Sin(tempAngle), 
				                                   leftPupilRadius * Math.Cos(tempAngle));
				                                   
			_leftPupil.position = _leftStartOffset + leftPupilOffset;
		
			tempPosition = targetLocalPosition - rightStartPosition;
			
			
			float targetRadius2 = tempPosition.Length();
			
			// The right pupil is capped at its radius of 10.
			float rightPupilRadius = targetRadius2 < _rightRadius ?targetRadius2:_rightRadius;
			
			tempAngle = Math.Atan2(tempPosition.X, tempPosition.Y);
			
			Vector2 rightPupilOffset = LocController.V(rightPupilRadius * Math.Sin(tempAngle), 
				                                     rightPupilRadius * Math.Cos(tempAngle));
				                                     
			_rightPupil.position = _rightStartOffset + rightPupilOffset;
		}
		
		public void onRendererChange()
		{
			// Pupils are shown only while the breathe animation is current; any other animation
			// stops the eye tweens, hides the pupils and stops updates.
			if (_charEntity.charState.rendererController.currentAnim == CharAnims.char_an_breathe) 
			{
				addPupils();
				isActive = true;
				// Snapping to the resting pose makes the pupils reappear centred rather than where
				// they were last drawn.
				lookAtUserImmediately();
			}
			else 
			{ 
				TweenUtil.removeSelfTweens(this);
				removePupils();
				isActive = false;
			}
		}
		
		private void removePupils()
		{
			_leftPupil.parent = null;
			_rightPupil.parent = null;
		}
		private void addPupils()
		{
			_leftPupil.parent = pupilsContainer.container;
			_rightPupil.parent = pupilsContainer.container;
			
			pupilsContainer.layer.setChildIndex(pupilsContainer.displayObject, 
			                                   pupilsContainer.layer.numChildren);
		}
		
		/// <summary>
		/// Tracking is suspended while currentTargetPosition is tweened to the new target, and
		/// onUpdate aims at the tweened point until completion sets _followTarget again.
		/// </summary>
		private void changeLook(Vector2 to)
		{
			_lookAtUser = false;
			_followTarget = false;
			
			TweenUtil.removeSelfTweens(this);
			TweenUtil.tweenSelf(this, LOOK_CHANGE_DURATION).add(TARGET_POSITION, to).onComplete(()=>
			{
				_followTarget = true;
			});
		}
		
		/// <summary>
		/// Stays in user mode while both eye positions are tweened to the spots tracking would
		/// choose, using the same math as onUpdate. When the right-eye tween completes, the
		/// controller switches to tracking.
		/// </summary>
		private void changeLookFromUserToTarget()
		{
			// Cancels earlier look tweens so they don't fight over the same properties.
			TweenUtil.removeSelfTweens(this);
			
			_lookAtUser = true;
			_followTarget = false;
			
			double angle = _charEntity.rotation.angle;
			
			Vector2 tempTarget = _targetFollower.targetPosition;
			
			tempTarget = LocController.V(tempTarget.X * Math.Cos(angle) + 
												tempTarget.Y * Math.Sin(angle), 
												-tempTarget.X * Math.Sin(angle) + 
												tempTarget.Y * Math.Cos(angle));
												
			Vector2 charPosition = _charEntity.position.vector;
			
			charPosition = LocController.V(charPosition.X * Math.Cos(angle) + 
										       charPosition.Y * Math.Sin(angle), 
												-charPosition.X * Math.Sin(angle) + 
												charPosition.Y * Math.Cos(angle));
			
			Vector2 targetLocalPosition = tempTarget - charPosition;
			
			Vector2 tempPosition = targetLocalPosition - _leftStartOffset;
				
			float targetRadius = tempPosition.Length();
			
			double tempAngle = Math.Atan2(tempPosition.X, tempPosition.Y);
			
			float leftPupilRadius = targetRadius < _leftRadius ?targetRadius:_leftRadius;
			
			Vector2 leftPupilOffset = LocController.V(leftPupilRadius * Math.Sin(tempAngle), 
				                                   leftPupilRadius * Math.Cos(tempAngle));
				                                   
			TweenUtil.tweenSelf(this, LOOK_CHANGE_DURATION).add(LEFT_EYE_POSITION, _leftStartOffset + leftPupilOffset);
		
			tempPosition = targetLocalPosition - rightStartPosition;
			
			float targetRadius2 = tempPosition.Length();
			
			float rightPupilRadius = targetRadius2 < _rightRadius ?targetRadius2:_rightRadius;
			
			tempAngle = Math.Atan2(tempPosition.X, tempPosition.Y);
			
			Vector2 rightPupilOffset = LocController.V(rightPupilRadius * Math.Sin(tempAngle), 
				                                     rightPupilRadius * Math.Cos(tempAngle));
				                                     
			TweenUtil.tweenSelf(this, LOOK_CHANGE_DURATION).add(RIGHT_EYE_POSITION, _rightStartOffset + rightPupilOffset).onComplete(()=>
			{
				_lookAtUser = false;
				_followTarget = true;
			});
		}
		
		public void lookAtUserSlowly()
		{
			TweenUtil.removeSelfTweens(this);
			_lookAtUser = true;
			_followTarget = false;
			
			// The tweens start from where the pupils are now, so a tracking pupil eases back
			// instead of jumping.
			currentLeftEyePosition = _leftPupil.position;
			currentRightEyePosition = _rightPupil.position;
			
			TweenUtil.tweenSelf(this, LOOK_AT_USER_TWEEN_DURATION).add(LEFT_EYE_POSITION, leftStartPosition);
			TweenUtil.tweenSelf(this, LOOK_AT_USER_TWEEN_DURATION).add(RIGHT_EYE_POSITION, rightStartPosition);
		}
		
		public void lookAtUserImmediately()
		{
			TweenUtil.removeSelfTweens(this);
			_lookAtUser = true;
			_followTarget = false;
			
			currentLeftEyePosition = leftStartPosition;
			_leftPupil.position = currentLeftEyePosition;
			
			currentRightEyePosition = rightStartPosition;
			_rightPupil.position = currentRightEyePosition;
		}
		
		/// <summary>
		/// Assigning a follower starts tracking, with a transition that depends on whether the eyes
		/// face the user. Assigning null only clears the follower and the follow flag.
		/// </summary>
		public FollowTargetController targetFollower
		{
			get{ return _targetFollower; }
			set
			{
				_targetFollower = value;
				_followTarget = _targetFollower != null;
				
				if (value != null) 
				{
					if (_lookAtUser == true)
					{
						changeLookFromUserToTarget();
					}
					else
					{
						changeLook(value.targetPosition);
					}
				}
			}
		}
		
		private bool _isActive;
		/// <summary>
		/// Setting isActive also switches per-frame updating on or off; setting the same value
		/// again does nothing.
		/// </summary>
		public bool isActive
		{
			set
			{
				if (_isActive != value)
				{
					_isActive = value;
					isUpdatable = value;
				}
			}
			
			get{return _isActive;}
		}
	}
}
