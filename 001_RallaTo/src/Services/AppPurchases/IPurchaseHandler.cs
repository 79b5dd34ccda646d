/*
 * A callback contract for purchases. The handler supplies the product ids to query and receives
 * transaction begin, completion and failure, consume and restore outcomes, product info, and the
 * products already purchased. The failure callbacks get a flag that separates a cancellation from
 * other failures.
 */
using System.Collections.Generic;

namespace RallaTo.Services.AppPurchases
{
    public interface IPurchaseHandler
    {
        List<string> getProductIds();

        void handleTransactionBegin();

        void handleTransactionComplete(TransactionData data);

        void handleTransactionFail(bool isCanceled);

        void handleRestoreComplete(List<TransactionData> dataList);

        void handleConsumeComplete(TransactionData data);

        void handleConsumeFailed(TransactionData data);

        void handleRestoreFail(bool isCanceled);

        void handleProductInfo(List<ProductInfo> products);

        void handlePurchasedProducts(List<ProductInfo> purchasedProducts);
    }
}
