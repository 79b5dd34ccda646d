// Stands in for Xamarin.InAppBilling (the Google Play billing component): a store that connects, lists this game's products (products.xml), sells nothing that can be paid for and owns nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Xamarin.InAppBilling
{
	public enum ItemType
	{
		Product,
	}

	public enum InAppBillingErrorType
	{
	}

	public class Product
	{
		public string ProductId { get; set; }
		public string Price { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
	}

	public class Purchase
	{
		public string ProductId { get; set; }
	}

	public static class IntentExtensions
	{
		public const string RESPONSE_CODE = "RESPONSE_CODE";

		public static int GetReponseCodeFromIntent(this Intent intent)
		{
			return intent.GetIntExtra(RESPONSE_CODE, 0);
		}
	}

	public class InAppBillingServiceConnection
	{
		public event Action OnConnected;
		public event Action OnDisconnected;
#pragma warning disable CS0067 // the store always connects, so it raises no error
		public event Action<InAppBillingErrorType, string> OnInAppBillingError;
#pragma warning restore CS0067

		public InAppBillingServiceConnection(Activity activity, string publicKey)
		{
			BillingHandler = new BillingHandler(activity);
		}

		public bool Connected { get; private set; }
		public BillingHandler BillingHandler { get; private set; }

		public void Connect()
		{
			Connected = true;
			OnConnected?.Invoke();
		}

		public void Disconnect()
		{
			Connected = false;
			OnDisconnected?.Invoke();
		}
	}

	/// <summary>
	/// The store: its catalogue holds this game's products, the user's purchases are empty, and a buy always fails.
	/// Only a test's own call fills purchases.
	/// </summary>
	public class BillingHandler
	{
		public const int BUY_REQUEST_CODE = 1001;
		public const int BILLING_RESPONSE_RESULT_ERROR = 6;
		public const int STORE_SCREEN_TIME = 100;

		public static readonly List<Product> products = readCatalogue();
		public static readonly List<Purchase> purchases = new List<Purchase>();

		private readonly Activity _activity;

		internal BillingHandler(Activity activity)
		{
			_activity = activity;
		}

		private static List<Product> readCatalogue()
		{
			using (var stream = typeof(BillingHandler).Assembly.GetManifestResourceStream("products.xml"))
			{
				return XDocument.Load(stream).Root.Elements("product").Select(p => new Product
				{
					ProductId = (string)p.Attribute("id"),
					Title = (string)p.Attribute("title"),
					Price = (string)p.Attribute("price"),
				}).ToList();
			}
		}

		public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, ItemType itemType)
		{
			IList<Product> found = products.Where(p => skuList.Contains(p.ProductId)).ToList();
			return Task.FromResult(found);
		}

		public IList<Purchase> GetPurchases(ItemType itemType)
		{
			return purchases.ToList();
		}

		public bool ConsumePurchase(Purchase purchase)
		{
			return purchases.Remove(purchase);
		}

		/// <summary>
		/// The store's screen opens and, a moment after this call returns, closes with an error
		/// that reaches the activity on the calling (main) thread: nothing is bought.
		/// </summary>
		public void BuyProduct(Product product)
		{
			var data = new Intent();
			data.PutExtra(IntentExtensions.RESPONSE_CODE, BILLING_RESPONSE_RESULT_ERROR);
			var mainThread = SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
			Task.Delay(STORE_SCREEN_TIME).ContinueWith(_ => _activity.deliverResult(BUY_REQUEST_CODE, Result.Canceled, data), mainThread);
		}

		/// <summary>A failed buy carries no purchase, so there is nothing to record.</summary>
		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}
	}
}
