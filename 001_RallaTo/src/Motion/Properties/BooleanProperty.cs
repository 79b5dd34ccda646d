using System;

namespace RallaTo.Motion.Properties
{
    /**
 * A TweenProperty class for boolean values. Boolean interpolation will establish a step which
 * will result in a discrete value change. For example: If the value of the property is initially
 * false and the target value in the tweening process is true, the value will not change as
 * long as the position is < 0.5 and immediately changes to true, when the position hits 0.5.
 */
    /// <summary>
    /// A TweenProperty class for boolean values. Boolean interpolation will establish a step which
    /// will result in a discrete value change. For example: If the value of the property is initially
    /// false and the target value in the tweening process is true, the value will not change as
    /// long as the position is &lt; 0.5 and immediately changes to true, when the position hits 0.5.
    /// </summary>
	public class BooleanProperty<TTarget>: AbstractTweenProperty<TTarget, bool> where TTarget:class
    {
        public BooleanProperty(Func<TTarget, bool> getter, Action<TTarget, bool> setter) : base(getter, setter)
        {
        }
		
		/// <summary>
		/// Encoding is inverted: true is stored as 0 and false as 1. readValue and interpolate both
		/// test for 0, so all three must change together.
		/// </summary>
		public override void writeValue(float[] array, bool value)
		{
			array[0] = value ? 0 : 1;
        }
        public override bool readValue(float[] array)
        {
            return array[0] == 0;
        }
        /// <summary>
        /// Step at 0.5. For t below 0.5 the start value holds; from 0.5 on, including t = 0.5
        /// exactly, the end value holds. No intermediate value exists.
        /// </summary>
        public override bool interpolate(float[] start, float[] end, float t)
        {
			return t < 0.5f ? start[0] == 0 : end[0] == 0;
        }
		
	}
}
