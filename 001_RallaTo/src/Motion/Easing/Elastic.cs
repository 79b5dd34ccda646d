/*
 * Builds Elastic easing curves that oscillate around their end value. Each returns exactly 0 at
 * k=0 and 1 at k=1, and applies its formula only in between. The static fields hold the curves
 * built with the defaults a=0.1 and p=0.4.
 */
using System;

namespace RallaTo.Motion.Easing
{
	public class Elastic
	{
		public static EasyFunction easeInWith(double a = 0.1, double p = 0.4) {
            EasyFunction f = delegate(double k) {
                var s = 0.0;
                if (k==0) {
                    return 0;
                }
                if (k==1) {
                    return 1;
                }

                // A zero p would divide by zero below, so it becomes 0.3.
                if (p==0) {
                    p = 0.3;
                }
                
                // Any a below 1, including the default 0.1, is raised to 1 and s becomes p/4,
                // which is 0.1 with the defaults; because the delegate captures a and p, the
                // change holds for later calls too.
                if (a==0 || a < 1) {
                    a = 1;
                    s = p/4;
                } else {
                    s = p / (2 * Math.PI) * Math.Asin(1/a);
                }

                // With the defaults at k=0.8, k becomes -0.2, 2^-2 is 0.25 and the sine term is 1,
                // giving -0.25.
                return -(a*Math.Pow(2,10*(k-=1)) * Math.Sin((k-s)*(2*Math.PI)/p));
            };
            return f;
		}
		
		public static EasyFunction easeOutWith(double a = 0.1, double p = 0.4) {
            EasyFunction f = delegate(double k) {
                var s = 0.0;
                if (k==0) {
                    return (0);
                }
                if (k==1) {
                    return (1);
                }
                
                if (p==0) {
                    p = 0.3;
                }
                
                if (a==0 || a < 1) {
                    a = 1;
                    s = p/4;
                } else {
                    s = p/(2*Math.PI) * Math.Asin (1/a);
                }
                // With the defaults at k=0.2, 2^-2 = 0.25 times sin(π/2) = 1, plus 1, gives 1.25,
                // an overshoot.
                return (a*Math.Pow(2,-10*k) * Math.Sin((k-s)*(2*Math.PI)/p) + 1);
            };
            return f;
		}
		
		public static EasyFunction easeInOutWith(double a = 0.1, double p = 0.4) {
            EasyFunction f = delegate(double k) {
                var s = 0.0;
                if (k==0) {
                    return 0;
                }
                if (k==1) {
                    return 1;
                }
                if (p==0) {
                    p = 0.3;
                }

                if (a==0 || a < 1) {
                    a = 1;
                    s = p/4;
                } else {
                    s = p/(2*Math.PI) * Math.Asin (1/a);
                }

                // k is doubled; the first half uses the easeIn form and the second half the
                // easeOut form, each scaled by 0.5 after k is shifted down by 1.
                return ((k*=2)<1) ? -0.5*(a*Math.Pow(2,10*(k-=1)) * Math.Sin((k-s)*(2*Math.PI)/p)) : a*Math.Pow(2,-10*(k-=1)) * Math.Sin((k-s)*(2*Math.PI)/p)*0.5 + 1;
            };
            return f;
		}


		
		// method references
		
		public static EasyFunction easeIn = easeInWith();


		public static EasyFunction easeOut = easeOutWith();


		public static EasyFunction easeInOut = easeInOutWith();
	}
}
