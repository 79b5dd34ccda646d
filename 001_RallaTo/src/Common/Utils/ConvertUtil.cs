/*
 * Parses a string to int and gives defaultValue whenever int.TryParse fails, since TryParse itself
 * leaves 0 there.
 */
namespace RallaTo.Common.Utils
{
	public static class ConvertUtil
	{
		public static int toInt(this string s, int defaultValue = 0)
		{
			int result = defaultValue;
			return (!int.TryParse(s, out result)) ? defaultValue : result;
		}
	}
}
