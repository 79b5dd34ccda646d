/*
 * Quartic easing curves; easeOut decrements k first, so k=0.5 gives -((-0.5)^4 - 1) = 0.9375.
 */
namespace RallaTo.Motion.Easing
{
	public class Quart
	{
		
		// method references

		public static EasyFunction easeIn = delegate(double k) {
            return k*k*k*k;
        };
        
        public static EasyFunction easeInOut = delegate(double k) {
            return ((k*=2)<1) ? 0.5*k*k*k*k : -0.5 * ((k-=2)*k*k*k - 2);
        };
        
        public static EasyFunction easeOut = delegate(double k) {
            return -(--k*k*k*k - 1);
        };
	}
}
