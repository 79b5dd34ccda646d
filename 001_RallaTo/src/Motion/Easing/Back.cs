/*
 * Builds Back easing curves that go outside the 0 to 1 range. With the default s of 1.70158,
 * easeIn at k=0.5 gives about -0.088 and easeOut gives about 1.088. easeInOutWith multiplies s by
 * 1.525 first. The static fields hold the curves built with default parameters.
 */
namespace RallaTo.Motion.Easing
{
	public class Back
	{
		public static EasyFunction easeInWith(double s = 1.70158) {
            EasyFunction f = delegate(double k) {
                return k*k*( (s+1)*k - s );    
            };
            return f;
		}
		
		public static EasyFunction easeOutWith(double s = 1.70158) {
            EasyFunction f = delegate(double k) {
                return --k * k * ( (s+1) * k + s ) + 1;    
            };
            return f;
		}
		
		
		public static EasyFunction easeInOutWith(double s = 1.70158) { s *= 1.525; EasyFunction f = delegate(double k) {
                return ((k*=2)<1) ? 0.5*(k*k*((s+1)*k - s)) : 0.5 * ((k-=2)*k*((s+1)*k + s) + 2);
            };
            return f;
		}
		
		// method references
		
		public static EasyFunction easeIn = easeInWith();


		public static EasyFunction easeInOut = easeInOutWith();


		public static EasyFunction easeOut = easeOutWith();
	}
}
