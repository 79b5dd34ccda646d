/*
 * Tweens an integer through the first slot, blending as floats and rounding with
 * MathUtil.roundToInt whenever a value is read back or interpolated.
 */
using System;
using RallaTo.Common.Utils;

namespace RallaTo.Motion.Properties
{
    public class IntProperty<TTarget>: AbstractTweenProperty<TTarget, int> where TTarget:class
    {
        
        public IntProperty(Func<TTarget, int> getter, Action<TTarget, int> setter) : base(getter, setter)
        {
        }
		
		public override void writeValue(float[] array, int value)
		{
			array[0] = value;
        }
        public override int readValue(float[] array)
        {
            return MathUtil.roundToInt(array[0]);
        }
		
        /// <summary>
        /// Start 0, end 3, t = 0.5 blends to 1.5 before rounding, so every step handed to the
        /// setter is a whole number.
        /// </summary>
        public override int interpolate(float[] start, float[] end, float t)
        {
            return MathUtil.roundToInt(start[0] + t * (end[0] - start[0]));
        }
        
    }
}
