/*
 * Wraps a platform in-app purchase implementation behind static methods. setInstance must be
 * called first, then setPurchaseHandler, which only succeeds once an instance exists. Every other
 * call goes through callAction or getResult, which refuse to run and log while either step is
 * missing. Queries then return defaults: an empty array or false.
 */
using RallaTo.Common.Logging;
using Collections = System.Collections.Generic;

namespace RallaTo.Services.AppPurchases
{
	public class AppPurchasesApi
	{
		private static IAppPurchasesApi _instance;
		/// <summary>
		/// Set only by a successful setPurchaseHandler; setInstance does not change it.
		/// </summary>
		private static bool _purchaseHandlerIsSet = false;

		protected static readonly Logger logger = Logger.create<AppPurchasesApi>();
		private static readonly Collections.List<ProductInfo> _emptyProducts = new Collections.List<ProductInfo>();
        

		public static void setInstance(IAppPurchasesApi instance)
		{
			_instance = instance;
		}

		public static void setPurchaseHandler(IPurchaseHandler handler)
		{
			if (_instance == null)
			{
				logInstanceNotSet();
				return;
			}

			_instance.setPurchaseHandler(handler);
			_purchaseHandlerIsSet = true;
		}

		public static TransactionData[] getUnfinishedTransactions()
		{
			return getResult(() => _instance.getUnfinishedTransactions(), new TransactionData[0]);
		}

		public static bool canMakePayments()
		{
			return getResult(() => _instance.canMakePayments(), false);
		}

		public static void requestProductData()
		{
			logger.info("requestProductData");
			// canMakePayments returns false when the instance or the handler is missing, so this
			// branch also logs "payments are disabled" in those cases.
			if (canMakePayments())
			{
				callAction(() => _instance.requestProductData());
			}
			else
			{
				logger.warn("payments are disabled");
			}
		}

		public static void purchaseProduct(string storeProductId)
		{
			logger.infoFormat("purchaseProduct {0}", storeProductId);
			callAction(() => _instance.purchaseProduct(storeProductId));
		}

		public static void consumeProduct(string storeProductId)
		{
			logger.infoFormat("consumeProduct {0}", storeProductId);
			callAction(() => _instance.consumeProduct(storeProductId));
		}

		public static void restoreCompletedTransactions()
		{
			logger.infoFormat("restore");
			callAction(() => _instance.restoreCompletedTransactions());
		}

		private static void callAction(System.Action action)
		{
			if (_instance == null)
			{
				logInstanceNotSet();
				return;
			}
			if (!_purchaseHandlerIsSet)
			{
				logHandlerNotSet();
				return;
			}
			action();
		}

		/// <summary>
		/// The instance check comes first, so with neither step done only the missing instance is
		/// logged.
		/// </summary>
		private static T getResult<T>(System.Func<T> action, T defaultValue)
		{
			if (_instance == null)
			{
				logInstanceNotSet();
				return defaultValue;
			}
			
			if (!_purchaseHandlerIsSet)
			{
				logHandlerNotSet();
				return defaultValue;
			}

			return action();
		}

		private static void logInstanceNotSet()
		{
			logger.warn("Implementation has not been set");
		}

		private static void logHandlerNotSet()
		{
			logger.error("Purchase handler hasnot been set");
		}
	}
}
