/*
 * Desktop platform used on Windows and, through MacPlatform, on macOS. The device layout comes
 * from a static setting and is scaled by windowScale.
 */
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Engine.Resources;
using RallaTo.Display;

namespace RallaTo.Platforms.Windows
{
	public class WindowsPlatform : AppPlatform
	{
		public static float windowScale = 1.0f;
		/// <summary>
		/// Read only once, when AppPlatform initializes, so it must be set before AppPlatform is
		/// first accessed.
		/// </summary>
		public static DeviceType devDeviceType = DeviceType.IPAD;

		public WindowsPlatform()
		{
		}

		protected override DeviceType getDeviceType()
		{
			return devDeviceType;
		}
		
		protected override Point getDeviceSize()
		{
			var width  = deviceType.appSize.X * windowScale;
			var height = deviceType.appSize.Y * windowScale;
			// IPAD in portrait at a scale of 0.5 gives 384x512.
			return new Point(MathUtil.roundToInt(width), MathUtil.roundToInt(height));
		}

		protected override void configure()
		{
			name = "windows";
			assetPath = "../../../../content/Content";
			isDesktop = true;
			osVersion = "Windows";
		}

		protected override void openUrlImpl(string url)
		{
		}

		protected override void exitImpl()
		{
			Stage.dispose(ResourceManager.dispose);
		}
		
		public override void registerForRemoteNotifications ()
		{
			logger.info("registerForRemoteNotifications");
			// Queues the token dispatch through Stage.addEvent instead of raising it inline.
			Stage.addEvent(() => 
			{ 
				AppPlatform.dispatchDeviceToken("test_token");
			});
		}

		public override string getDeviceName()
		{
			return "unknown";
		}
	}
}
