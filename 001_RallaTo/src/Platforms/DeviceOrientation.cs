/*
 * Holds the global portrait flag that DeviceType reads when it builds its sizes.
 */
namespace RallaTo.Platforms
{
    public class DeviceOrientation
    {
		public static bool isPortrait = true;
    }
}
