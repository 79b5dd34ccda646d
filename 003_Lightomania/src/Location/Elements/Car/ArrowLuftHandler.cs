/*
 * Checks the car's arrow parts on each update and raises overLuftLimitEvent when their rotations
 * stay spread out for FRAMES_LIMIT consecutive updates.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using Lightomania.Physics;

namespace Lightomania.Location.Elements.Car
{
	internal class ArrowLuftHandler:Component
	{
		private const float ANGLE_LIMIT = 0.035f;
		private const int FRAMES_LIMIT = 5;

		private Action _overLuftLimitEvent;
		public event Action overLuftLimitEvent
		{
			add { _overLuftLimitEvent += value; }
			remove { _overLuftLimitEvent -= value;}
		}

		private List<ArrowPartEntity> _arrowParts;
		private int _isOverLuftTimer = 0;
		
		public ArrowLuftHandler(List<ArrowPartEntity> arrowParts)
		{
			_arrowParts = arrowParts;
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			// The counter resets whenever all parts are within the limit, and the event fires only
			// when the counter equals FRAMES_LIMIT. One unbroken spell therefore fires once, on
			// its fifth update.
			_isOverLuftTimer = isOverLuft == false ? 0 : _isOverLuftTimer + 1;

			if (_isOverLuftTimer == FRAMES_LIMIT)
			{
				EventUtil.dispatch(_overLuftLimitEvent);
			}
		}

		public bool isOverLuft
		{
			get
			{
				foreach (ArrowPartEntity arrowPart in _arrowParts)
				{
					// A part counts as over when it differs from the mean rotation by more than
					// ANGLE_LIMIT. For rotations 0, 0.02 and 0.1, the mean is 0.04 and the last
					// part differs by 0.06, so this returns true.
					if (Math.Abs(arrowPart.body.boxRotation - middleRotation) > ANGLE_LIMIT)
						return true;
				}

				return false;
			}
		}

		public float geMiddleLuft(int partIndex)
		{
			return Math.Abs(_arrowParts[partIndex].body.boxRotation - middleRotation);
		}

		private float middleRotation
		{
			get
			{
				float result = 0;
				foreach (ArrowPartEntity arrowPart in _arrowParts)
				{
					result += arrowPart.body.boxRotation;
				}
				// Recomputed on every access, including once per part inside isOverLuft.
				return result / _arrowParts.Count;
			}
		}
	}
}
