/*
 * Makes a display object drift along a straight line around the position it has on reaching the
 * stage. It sets two anchors one distance away on either side of that position and places the
 * object part-way toward one. Linear tweens then move it from anchor to anchor, each full leg
 * lasting the move period. When the object leaves the stage the tweens stop and both event
 * handlers are removed.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using Microsoft.Xna.Framework;

namespace Lightomania.Display {
	internal class DisplayObjectMover {
		private readonly DisplayObject _displayObject;
		private readonly int _movePeriod;
		private readonly float _distance;
		private readonly float _direction;
		private readonly bool _randomStart;
		private float _startPositionK;

		private Vector2 _startPosition;
		private Vector2 _upAnchor;
		private Vector2 _bottomAnchor;

		public DisplayObjectMover(DisplayObject displayObject, int movePeriod, float distance, float direction, bool randomStart = false, float startPositionK = 0f) {
			_displayObject = displayObject;
			_movePeriod = movePeriod;
			_distance = distance;
			_direction = direction;
			_randomStart = randomStart;
			_startPositionK = startPositionK;

			// An object already on the stage starts moving at once; otherwise moving waits for the
			// added event, which the handler removes so it runs once.
			if (_displayObject.isOnStage) {
				onAddedToStage();
			} else {
				_displayObject.addedToStageEvent += onAddedToStage;
			}
			_displayObject.removedFromStageEvent += onRemovedFromStage;
		}

		protected void onAddedToStage( DisplayObject displayObject = null) {
			_displayObject.addedToStageEvent -= onAddedToStage;

			_startPosition = _displayObject.position;
			// Sine gives X and cosine gives Y, so with direction 0, distance 10 and start (0,0)
			// the anchors are (0,10) and (0,-10).
			_upAnchor = _startPosition + new Vector2(_distance * (float) Math.Sin(_direction), _distance * (float) Math.Cos(_direction));
			_bottomAnchor = _startPosition - new Vector2(_distance * (float) Math.Sin(_direction), _distance * (float) Math.Cos(_direction));

			if (_randomStart) {
				_startPositionK = RandomUtil.randomFloat(0f, 1f);
			}
			float offset = _distance * _startPositionK;
			// In that example, a startPositionK of 0.5 places the object at (0,5).
			Vector2 startPosition = _startPosition + new Vector2(offset * (float) Math.Sin(_direction), offset * (float) Math.Cos(_direction));
			_displayObject.position = new Vector2(startPosition.X, startPosition.Y);

			// The first leg lasts the period times startPositionK, so K 0 gives zero time. After
			// it, moveBack and moveForward keep starting each other.
			TweenUtil.tweenSelf(_displayObject).
				duration((int) (_movePeriod * _startPositionK)).
				easing(Linear.easeNone).
				add(DisplayObject.POSITION, _bottomAnchor).
				onComplete(moveBack);
		}

		private void moveForward() {
			TweenUtil.tweenSelf(_displayObject).
				duration(_movePeriod).
				easing(Linear.easeNone).
				add(DisplayObject.POSITION, _bottomAnchor).
				onComplete(moveBack);
		}

		private void moveBack() {
			TweenUtil.tweenSelf(_displayObject).
				duration(_movePeriod).
				easing(Linear.easeNone).
				add(DisplayObject.POSITION, _upAnchor).
				onComplete(moveForward);
		}

		protected void onRemovedFromStage( DisplayObject displayObject = null) {
			TweenUtil.removeSelfTweens (_displayObject);
			_displayObject.addedToStageEvent -= onAddedToStage;
			_displayObject.removedFromStageEvent -= onRemovedFromStage;
		}

	}
}
