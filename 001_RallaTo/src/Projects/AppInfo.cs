/*
 * Holds the bundle id and version as volatile globals readable from any thread.
 */
namespace RallaTo.Projects
{
    public static class AppInfo
	{
	    public static volatile string bundleId = ".undefined";
	    public static volatile string version = string.Empty;
	}
}
