/*
 * Talks to the Google Play billing service through Xamarin.InAppBilling, opening a new service
 * connection for each operation and closing it once that operation's result has been handled. Each
 * public call stores its work as an action, doCall connects, and OnConnect runs the action.
 * Product queries and purchases feed the cached market products and user purchases into
 * updatePurchasedItems, which reports them to the purchase handler. A purchase finishes through
 * the activity's result callback, which stays subscribed for one purchase only. setPurchaseHandler
 * must run first, because it supplies the product ids and the handler that receives the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Platforms.Android;
using RallaTo.Services.AppPurchases;
using Xamarin.InAppBilling;
using Result = Android.App.Result;

namespace RallaTo.Services.AppPurchases.Android.PlayMarket
{
    public class AppPurchasesApiGoogle : AppPurchasesApiBase
    {
        public static bool showMarketWarning = true;
        
	    private static readonly Logger _logger = Logger.create<AppPurchasesApiGoogle>();
        private readonly IBaseActivity _activity;
        private readonly string _key;
        /// <summary>
        /// Products from the last successful query. purchaseProduct looks products up here, so it
        /// finds nothing until requestProductData has completed.
        /// </summary>
        private readonly List<Product> _availableProductsInMarket = new List<Product>();
        /// <summary>
        /// Set from requestProductData until its result is handled. While set, a second product
        /// request is blocked and consumeProduct returns without doing anything.
        /// </summary>
        private bool _isUpdating = false;
        /// <summary>
        /// Only one pending action exists, so a second doCall before the first connection completes
        /// replaces it.
        /// </summary>
        private Action _onConnectAction;
        private InAppBillingServiceConnection _service;
        /// <summary>
        /// Reloaded from the billing handler in updatePurchasedItems. The consume and buy paths
        /// look here for the purchase to consume.
        /// </summary>
        private IList<Purchase> _userPurchases = new List<Purchase>();

        private AppPurchasesApiGoogle(IBaseActivity activity, string key)
        {
            _activity = activity;
            _key = key;
        }

        /// <summary>
        /// The constructor is private, so this is how the Google implementation is created. The new
        /// instance is registered with AppPurchasesApi.
        /// </summary>
        public static void initialize(IBaseActivity activity, string key)
        {
            var appPurchases = new AppPurchasesApiGoogle(activity, key);
            AppPurchasesApi.setInstance(appPurchases);
        }

		private void doCall(Action action)
		{
            _onConnectAction = action;
            
            // A connection still open from an earlier call is closed before the new one is
            // created, and _service is then replaced.
            if (isServiceConnected) {
                disconnect();
            }
            
			// The activity is cast to an Android Activity, so the IBaseActivity passed to
			// initialize must be one.
			_service = new InAppBillingServiceConnection((global::Android.App.Activity)_activity, _key);
			_service.OnConnected += OnConnect;
			_service.OnDisconnected += onServiceDisconnected; 
			_service.OnInAppBillingError += onBillingError;

			_logger.infoFormat("api version: {0}", 3);

			_logger.info("connecting...");

			_service.Connect();
		}

		private void OnConnect()
		{
			_logger.info("connected");
            _onConnectAction();
		}

		public override void requestProductData()
		{
            if (_isUpdating) {
                return;
            }
            _isUpdating = true;
            
            doCall(sendDataRequest);
		}
        
        private async void sendDataRequest()
        {
            // Only the ids from the purchase handler are queried, as in-app products. The result
            // is queued with Stage.addEvent rather than handled in this continuation.
            var result = await _service.BillingHandler.QueryInventoryAsync(localProductsIds, ItemType.Product);
            Stage.addEvent(() => { handleProductsData(result); });
        }

        private void handleProductsData(IList<Product> skProductList)
        {
            // A null result leaves the cached products and purchases untouched and reports nothing
            // to the handler. The update flag is still cleared and the connection closed.
            if (skProductList == null)
            {
                _logger.error("response.Products == null");
            }
            else
            {
                // The cache is replaced, not merged, so products missing from this response are
                // dropped.
                _availableProductsInMarket.Clear();
                _availableProductsInMarket.AddRange(skProductList);
                updatePurchasedItems();
            }

            _isUpdating = false;
            disconnect();
        }

        public override void consumeProduct(string storeProductId)
        {
            if (_isUpdating) {
                return;
            }
            
            doCall(() => doConsumeProduct(storeProductId));
        }
        
		private void doConsumeProduct(string storeProductId)
		{
            // Only purchases loaded by an earlier updatePurchasedItems can be consumed. An id with
            // no purchase is reported as a failed consume.
            var purchase = _userPurchases.FirstOrDefault(p => p.ProductId == storeProductId);
            if (purchase != null)
            {
                var success = _service.BillingHandler.ConsumePurchase(purchase);
                if (success)
                {
                    purchaseHandler.handleConsumeComplete(new TransactionData(purchase.ProductId));
                    // Product data is reloaded through doCall, which closes this connection and
                    // opens a new one for the query.
                    requestProductData();
                }
                else
                {
                    purchaseHandler.handleConsumeFailed(new TransactionData(purchase.ProductId));
                }
            }
            else
            {
                _logger.errorFormat("purchased item: '{0}' not found", storeProductId);
                purchaseHandler.handleConsumeFailed(new TransactionData(storeProductId));
            }
		}

		public override void purchaseProduct(string storeProductId)
		{
            var skProduct = _availableProductsInMarket.FirstOrDefault(p => p.ProductId == storeProductId);
			if (skProduct == null) {
                _logger.errorFormat("product not found: {0}", storeProductId);
                return;
            }
            
            doCall(() => doByProduct(skProduct));
		}
		
		private void doByProduct(Product skProduct)
		{
			_logger.info("sending BuyProduct request...");
            
            // if previous purchase exists - consume it first
            var purchase = _userPurchases.FirstOrDefault(p => p.ProductId == skProduct.ProductId);
            // The consume result is ignored, so the buy request is sent whether or not the consume
            // succeeded.
            if (purchase != null) {
                _service.BillingHandler.ConsumePurchase(purchase);
            }
            
            // Subscribing before BuyProduct lets the activity result from the purchase flow reach
            // onActivityResult.
            subscribeToActivityResult();
			_service.BillingHandler.BuyProduct(skProduct);
		}
        
        private void onActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Unsubscribing first means each subscription handles one activity result. An
            // exception in the handling is only logged.
            unsubscribeFromActivityResult();
            
            try{
                onActivityResultInternal(requestCode, resultCode, data);
            }catch (Exception e) {
                _logger.error(e.Message);
            }
        }
        
        private void onActivityResultInternal(int requestCode, Result resultCode, Intent data)
        {
            _logger.infoFormat("activity result: {0}", resultCode);
            _logger.infoFormat("data: {0}", data);

            var reponseCode = data.GetReponseCodeFromIntent();
            _logger.infoFormat("reponseCodeFromIntent: {0}", reponseCode);

            // The billing handler processes the result first. Purchases are then reread, so a new
            // purchase is reported to the handler before the connection closes.
            _service.BillingHandler.HandleActivityResult(requestCode, resultCode, data);

            updatePurchasedItems();
            disconnect();
        }

        private void updatePurchasedItems()
        {
            // Both id fields take the store ProductId, and both price fields take the Price
            // string. For example, market products A, B, C with purchases for B and D give
            // handleProductInfo [A, B, C] and handlePurchasedProducts [B]. A purchase whose id is
            // not in the market list is not reported.
            var availableProducts = _availableProductsInMarket.Select(skProduct => new ProductInfo {
                productId             = skProduct.ProductId,
                storeProductId        = skProduct.ProductId,
                price                 = skProduct.Price,
                localizedPrice        = skProduct.Price,
                localizedTitle        = skProduct.Title,
                localizedDescription  = skProduct.Description,
            });
            
            // This needs an open _service, which is why callers run updatePurchasedItems before
            // disconnect.
            _userPurchases              = _service.BillingHandler.GetPurchases(ItemType.Product);
            var purchasedIds            = _userPurchases.Select(pcProduct => pcProduct.ProductId);
            var purchasedIdsList        = purchasedIds.ToList();

            var productsList            = availableProducts.ToList();

            var purchasedProducts       = productsList.Where(skProduct => purchasedIdsList.IndexOf(skProduct.storeProductId) >= 0);
            var purchaedProductsList    = purchasedProducts.ToList();

           
            purchaseHandler.handleProductInfo(productsList);
            purchaseHandler.handlePurchasedProducts(purchaedProductsList);
        }

        private void disconnect()
        {
            // _service is cleared only when it was connected. An unconnected one stays set until
            // the next doCall replaces it.
            if (isServiceConnected)
            {
                _logger.info("disconnecing...");
                _service.Disconnect();
                _service = null;
            }
        }

        private void onServiceDisconnected()
        {
            _logger.info("disconnected");
        }


        private void onBillingError(InAppBillingErrorType error, string message)
        {
            _logger.error(message);
        }

		private bool isServiceConnected
		{
			get { return _service != null && _service.Connected; }
		}

        private void subscribeToActivityResult()
        {
            _activity.onActivityResult += onActivityResult;
        }

        private void unsubscribeFromActivityResult()
        {
            _activity.onActivityResult -= onActivityResult;
        }
    }
}
