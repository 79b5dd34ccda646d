/*
 * Tweens an XNA Color by storing its red, green, blue and alpha channels in the first four slots
 * of the float arrays, each as a 0–255 number, and blending every channel linearly on its own.
 */
using System;
using Microsoft.Xna.Framework;

namespace RallaTo.Motion.Properties
{
    /// <summary>
    /// A <see cref="Tween"/> property class to tween colors
    /// </summary>
	public class ColorProperty<TTarget>: AbstractTweenProperty<TTarget, Color> where TTarget:class
	{
        public ColorProperty(Func<TTarget, Color> getter, Action<TTarget, Color> setter) : base(getter, setter)
        {
        }
		
		public override void writeValue(float[] array, Color value)
		{
			array[0] = value.R;
			array[1] = value.G;
			array[2] = value.B;
			array[3] = value.A;
        }
        public override Color readValue(float[] array)
        {
			int r = (int) Math.Round(array[0]);
			int g = (int) Math.Round(array[1]);
			int b = (int) Math.Round(array[2]);
			int a = (int) Math.Round(array[3]);
			
			return new Color(r, g, b, a);
		}
		
        /// <summary>
        /// Each channel is blended as start + t*(end - start) and then rounded, and Math.Round
        /// takes halves to even: red going from 0 to 255 at t = 0.5 gives 127.5, which becomes 128.
        /// </summary>
        public override Color interpolate(float[] start, float[] end, float t)
        {
			float rf = start[0] + t * (end[0] - start[0]);
			float gf = start[1] + t * (end[1] - start[1]);
			float bf = start[2] + t * (end[2] - start[2]);
			float af = start[3] + t * (end[3] - start[3]);
			
			int r = (int) Math.Round(rf);
			int g = (int) Math.Round(gf);
			int b = (int) Math.Round(bf);
			int a = (int) Math.Round(af);
			
			return new Color(r, g, b, a);
		}
	}
}
