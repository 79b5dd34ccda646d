/*
 * Hands out increasing integer request codes, starting at 1000, one per call.
 */
namespace RallaTo.Platforms.Android
{
	public static class RequestCode
	{
		public static int _currentValue = 1000;
		
		public static int getNext()
		{
			return _currentValue++;
		}
	}
}
