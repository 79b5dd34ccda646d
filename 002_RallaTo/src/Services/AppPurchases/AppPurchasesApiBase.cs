/*
 * Default purchase API that uses no store. It reports every configured product id with a fixed
 * price, reports each purchase and consume as complete at once, restores nothing and reports no
 * unfinished transactions. Every handler callback is queued through Stage.addEvent rather than
 * called inline.
 */
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Services.AppPurchases;

namespace RallaTo.Services.AppPurchases {
public class AppPurchasesApiBase : IAppPurchasesApi
{
	protected List<string>             localProductsIds;
	protected IPurchaseHandler           purchaseHandler;
	
	public AppPurchasesApiBase()
	{
	}

	/// <summary>
	/// Must be called before requestProductData, which iterates the ids fetched here. The Google
	/// implementation uses the same list for its query.
	/// </summary>
	public virtual void setPurchaseHandler(IPurchaseHandler handler)
	{
		purchaseHandler      = handler;
		localProductsIds     = purchaseHandler.getProductIds();
	}	
	
	//
	// Product Request
	// 

	public virtual void requestProductData()
	{
		// Both ids are set to the configured id and only the price string is filled. Title,
		// description and numeric price keep their defaults.
		var availableProducts = new List<ProductInfo>();

		foreach (var storeId in localProductsIds)
		{
			var info = new ProductInfo
			{
				storeProductId  = storeId,
				productId       = storeId,
				localizedPrice  = "$9.99"
			};
			availableProducts.Add(info);
		}
		Stage.addEvent(() => purchaseHandler.handleProductInfo(availableProducts));
	}

	public virtual void purchaseProduct(string storeProductId)
	{
		var tData   = new TransactionData(storeProductId);
		Stage.addEvent(() => purchaseHandler.handleTransactionComplete(tData));
	}
		
	public virtual void consumeProduct(string storeProductId)
	{
		var tData   = new TransactionData(storeProductId);
		Stage.addEvent(() => purchaseHandler.handleConsumeComplete(tData));
	}

	public virtual void restoreCompletedTransactions()
	{
		var productList       = new List<ProductInfo>();
		Stage.addEvent(() => purchaseHandler.handleProductInfo(productList));
	}
		
	public virtual TransactionData[] getUnfinishedTransactions()
	{
		var transactArray       = new TransactionData[] {};
		return transactArray;
	}

	public virtual bool canMakePayments()
	{
		return true;
	}
}
}
