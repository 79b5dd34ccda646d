/*
 * Tweens a plain float through the first slot of the start and end arrays only, blending it
 * linearly without rounding.
 */
using System;

namespace RallaTo.Motion.Properties
{
	/// <summary>
    /// A <see cref="Tween"/> property class to manage plain number properties
    /// </summary>
	public class FloatProperty<TTarget>: AbstractTweenProperty<TTarget, float> where TTarget:class
    {
        public FloatProperty(Func<TTarget, float> getter, Action<TTarget, float> setter) : base(getter, setter)
        {
        }
		
		public override void writeValue(float[] array, float value)
		{
			array[0] = value;
        }
        public override float readValue(float[] array)
        {
            return array[0];
        }
		
        /// <summary>
        /// Gives start at t = 0 and end at t = 1, so start 10, end 20, t = 0.25 gives 12.5; a t
        /// outside 0–1 moves past the end points.
        /// </summary>
        public override float interpolate(float[] start, float[] end, float t)
        {
            return start[0] + t * (end[0] - start[0]);
        }
	}
}
