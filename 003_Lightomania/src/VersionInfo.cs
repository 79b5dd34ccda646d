/*
 * Lists build configurations with UNDEFINED last, and holds a fixed build number, 4381.
 */
namespace Lightomania
{
    public enum BuildConfig
    {
        CFG_DEV,
        CFG_DEBUG,
        CFG_RELEASE,
        CFG_PROFILING,
        CFG_AD_HOC,
        CFG_APP_STORE,
        UNDEFINED
    }

    static class VersionInfo
    {
        public static readonly int buildNumber = 4381;
    }
}
