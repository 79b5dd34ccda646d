/*
 * Exponential easing curves. The explicit k==0 and k==1 checks pin the ends, because 2^(10(k-1))
 * at k=0 is about 0.001, not 0. easeIn at k=0.5 gives 2^-5 = 0.03125.
 */
using System;

namespace RallaTo.Motion.Easing
{
	public class Expo
	{

		
		// method references
		
		public static EasyFunction easeIn = delegate(double k) {
            return k==0 ? 0 : Math.Pow(2, 10 * (k - 1));
        };
        
        public static EasyFunction easeInOut = delegate(double k) {
            if (k==0) return 0;
            if (k==1) return 1;
            return ((k*=2)<1) ? 0.5 * Math.Pow(2, 10 * (k - 1)) : 0.5 * (-Math.Pow(2, -10 * (k - 1)) + 2);
        };
        
        public static EasyFunction easeOut = delegate(double k) {
            return k==1 ? 1 : -Math.Pow(2, -10 * k) + 1;
        };
	}
}
