/*
 * Quadratic easing curves; easeInOut at k=0.75 doubles k to 1.5, decrements it to 0.5 and returns
 * 0.875.
 */
namespace RallaTo.Motion.Easing
{
	public class Quad
	{
		
		// method references

		public static EasyFunction easeIn = delegate(double k) {
            return k*k;
        };

		public static EasyFunction easeInOut = delegate(double k) {
            return ((k*=2)<1) ? 0.5*k*k : -0.5 * (--k*(k-2) - 1);
        };
        
        public static EasyFunction easeOut = delegate(double k) {
            return -k*(k-2);
        };
	}
}
