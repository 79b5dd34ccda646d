/*
 * Runs as the Windows platform, with the name, asset path, premultiplied alpha and OS label
 * changed for macOS.
 */
using RallaTo.Platforms.Windows;

namespace RallaTo.Platforms.Mac
{
    public class MacPlatform : WindowsPlatform
    {
		protected override void configure()
		{
			name = "mac";
			assetPath = "../../../../../../../content/Content";
			premultipliedAlpha = true;
			osVersion = "OSX";
			isDesktop = true;
		}
    }
}
