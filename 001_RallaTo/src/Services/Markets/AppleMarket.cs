/*
 * Apple store entry whose appUrl depends on the OS version reported by AppPlatform.
 */
using System;
using RallaTo.Platforms;


namespace RallaTo.Services.Markets
{

	public class AppleMarket : MarketBase
	{

		public AppleMarket(string appId) : base("APPLE", appId)
		{
		}


		protected override string getAppUrl()
		{
			// With osVersionNum 7 or higher, the short app link is used; older versions get the
			// reviews-page URL instead.
			string format = AppPlatform.instance.osVersionNum >= 7 ? "itms-apps://itunes.apple.com/app/id{0}" : "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id={0}";
			return String.Format(format, appId);
		}
	}
}
