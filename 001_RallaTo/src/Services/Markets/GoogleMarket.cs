using System;


namespace RallaTo.Services.Markets
{

	public class GoogleMarket : MarketBase
	{

		public GoogleMarket(string appId) : base("GOOGLE", appId)
		{
		}


		protected override string getAppUrl()
		{
			return String.Format("market://details?id={0}", appId);
		}
	}
}
