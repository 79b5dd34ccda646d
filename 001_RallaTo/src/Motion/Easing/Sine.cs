/*
 * Sine-based easing curves built from quarter and half sine or cosine waves; easeInOut at k=0.5
 * returns (1 - cos(π/2))/2 = 0.5.
 */
using System;

namespace RallaTo.Motion.Easing
{
	public class Sine
	{
		// method references
		
		public static EasyFunction easeIn = delegate(double k) {
            return 1 - Math.Cos(k * (Math.PI / 2));
        };

        public static EasyFunction easeInOut = delegate(double k) {
            return -(Math.Cos(Math.PI * k) - 1) / 2;
        };

        public static EasyFunction easeOut = delegate(double k) {
            return Math.Sin(k * (Math.PI / 2));
        };
	}
}
