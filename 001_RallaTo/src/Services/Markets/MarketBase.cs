/*
 * Holds a store name and app id; appUrl defers to the virtual getAppUrl, which subclasses override
 * and which returns an empty string here.
 */
namespace RallaTo.Services.Markets
{

	public class MarketBase : IMarket
	{
		private readonly string _appId;
		private readonly string _name;


		public MarketBase(string name, string appId)
		{
			_name = name;
			_appId = appId;
		}


		public string appUrl
		{
			get
			{
				return getAppUrl();
			}
		}


		protected virtual string getAppUrl()
		{
			return string.Empty;
		}


		public string appId
		{
			get
			{
				return _appId;
			}
		}


		public string name
		{
			get
			{
				return _name;
			}
		}
	}
}
