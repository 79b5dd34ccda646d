/*
 * Quintic easing curves; easeOut at k=0.5 decrements k to -0.5 and returns (-0.5)^5 + 1 = 0.96875.
 */
namespace RallaTo.Motion.Easing
{
	public class Quint
	{

		
		// method references

		public static EasyFunction easeIn = delegate(double k) {
            return k*k*k*k*k;
        };

		public static EasyFunction easeInOut = delegate(double k) {
            return ((k*=2)<1) ? 0.5*k*k*k*k*k : 0.5 * ((k-=2)*k*k*k*k + 2);
        };

        public static EasyFunction easeOut = delegate(double k) {
            return --k*k*k*k*k + 1;
        };
	}
}
