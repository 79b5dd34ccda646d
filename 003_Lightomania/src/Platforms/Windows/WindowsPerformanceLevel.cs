using RallaTo.Platforms;

namespace Lightomania.Platforms.Windows
{
	/// <summary>
	/// A desktop draws every effect; any other device gets the middle level.
	/// </summary>
	public class WindowsPerformanceLevel : PerformanceLevel
	{
		public WindowsPerformanceLevel(AppPlatform platform)
		{
			level = platform.isDesktop ? MAX_LEVEL : 1;
		}
	}
}
