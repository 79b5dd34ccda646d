/*
 * Identity easing: easeNone returns k unchanged.
 */
namespace RallaTo.Motion.Easing
{
	public class Linear
	{
		
		// method references
		
		public static EasyFunction easeNone = delegate(double k) {
            return k;
        };
	}
}
