/*
 * Holds only a static globalEnabled flag, true by default.
 */
using RallaTo.Common.Errors;
namespace RallaTo.Common.Utils
{
	public class ObjectPool
	{
		public static bool globalEnabled = true;
	}
}
