/*
 * Holds the data that describes one store product, including its store id, its localized title and
 * its price.
 */
namespace RallaTo.Services.AppPurchases
{
	public class ProductInfo
	{
		public ProductInfo()
		{
		}

		public string productId { get; set; }
		public string storeProductId { get; set; }
		public string localizedDescription { get; set; }
		public string localizedTitle { get; set; }
		public string price { get; set; }
		public string localizedPrice { get; set; }
	}
}
