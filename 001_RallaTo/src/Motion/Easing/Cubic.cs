namespace RallaTo.Motion.Easing
{
	public class Cubic
	{
		
		// method references
		public static EasyFunction easeIn = delegate(double k) {
            return k*k*k;
        };
        
        /// <summary>
        /// k is doubled so each half runs over 0..1. The second half is shifted down by 2 and
        /// mirrored.
        /// </summary>
        public static EasyFunction easeInOut = delegate(double k) {
            return ((k*=2)<1) ? 0.5*k*k*k : 0.5 * ((k-=2)*k*k + 2);
        };
        
        public static EasyFunction easeOut = delegate(double k) {
            return --k*k*k + 1;
        };
	}
}
