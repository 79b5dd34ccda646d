/*
 * Windows Phone store entry whose appUrl is a fixed string that does not use appId.
 */
namespace RallaTo.Services.Markets
{

	public class WP8Market : MarketBase
	{

		public WP8Market(string appId) : base("WINDOWS_PHONE", appId)
		{
		}


		protected override string getAppUrl()
		{
			return "not_implemented";
		}
	}
}
