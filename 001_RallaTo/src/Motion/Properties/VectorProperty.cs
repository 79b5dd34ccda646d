/*
 * Tweens a Vector2 by storing X and Y in the first two slots and blending each coordinate
 * linearly, so the value moves along a straight line from start to end.
 */
using System;
using Microsoft.Xna.Framework;

namespace RallaTo.Motion.Properties
{
    /// <summary>
    /// A <see cref="Tween"/> property class to manage vector properties
    /// </summary>
	public class VectorProperty<TTarget>: AbstractTweenProperty<TTarget, Vector2> where TTarget:class
    {
		
        public VectorProperty(Func<TTarget, Vector2> getter, Action<TTarget, Vector2> setter) : base(getter, setter)
        {
        }
		
		public override void writeValue(float[] array, Vector2 value)
		{
			array[0] = value.X;
			array[1] = value.Y;
        }
        public override Vector2 readValue(float[] array)
        {
            return new Vector2(array[0], array[1]);
        }
        /// <summary>
        /// Start (0, 10), end (4, 30), t = 0.5 gives (2, 20); unlike the color and integer
        /// properties, nothing is rounded.
        /// </summary>
        public override Vector2 interpolate(float[] start, float[] end, float t)
        {
			float xf = start[0] + t * (end[0] - start[0]);
			float yf = start[1] + t * (end[1] - start[1]);
		
            return new Vector2(xf, yf);
        }
	}
}
