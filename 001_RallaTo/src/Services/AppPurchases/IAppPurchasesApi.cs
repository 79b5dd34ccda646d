/*
 * An in-app purchase platform contract: it checks whether payments are possible, requests product
 * data, and purchases, consumes or restores by store product id, reporting results to an
 * IPurchaseHandler.
 */
namespace RallaTo.Services.AppPurchases
{
    public interface IAppPurchasesApi
    {
        TransactionData[] getUnfinishedTransactions();

        void setPurchaseHandler(IPurchaseHandler handler);

        bool canMakePayments();

        void requestProductData();

        void purchaseProduct(string storeProductId);

        void consumeProduct(string storeProductId);

        void restoreCompletedTransactions();
    }
}
