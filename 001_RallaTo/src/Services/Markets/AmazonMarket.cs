using System;


namespace RallaTo.Services.Markets
{

	public class AmazonMarket : MarketBase
	{

		public AmazonMarket(string appId) : base("AMAZON", appId)
		{
		}


		protected override string getAppUrl()
		{
			// appId goes in as the p query value.
			return String.Format("amzn://apps/android?p={0}", appId);
		}
	}
}
