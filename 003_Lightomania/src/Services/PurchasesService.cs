/*
 * Handles callbacks from AppPurchasesApi and turns store results into the app's own flags, saves
 * and on-screen notices. Buying or restoring the movie pack or all levels sets haveAllMovies or
 * allLevelsBought, while a consumed transaction for either product clears that flag again. Commits
 * are dispatched only after the state is applied, and in the complete and restore paths only after
 * app.saveNow. Product info updates prices on the StuffData entries and sets isDataReceived.
 * dataReceivedEvent is raised on most paths, and notices appear only on the two shop screens.
 */
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Services.AppPurchases;
using RallaTo.UserInterface;

using Lightomania.Analytics;
using Lightomania.Data;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Screens;

using System;
using System.Linq;
using System.Collections.Generic;


namespace Lightomania.Services
{
    public class PurchasesService : Abstracts.AppContext, IPurchaseHandler
    {
        //--------------------------------------------------------------------------
        //
        //  Variables
        //
        //--------------------------------------------------------------------------

        private static readonly Logger _logger = Logger.create<PurchasesService>();


        //--------------------------------------------------------------------------
        //
        //  State data
        //
        //--------------------------------------------------------------------------

        public static Boolean isDataReceived;

        //--------------------------------------------------------------------------
        //
        //  Events
        //
        //--------------------------------------------------------------------------

        public static event Action dataReceivedEvent;

        //--------------------------------------------------------------------------
        //
        //  Initialization
        //
        //--------------------------------------------------------------------------

        public void initialize()
        {
            // The handler is registered before unfinished transactions are read, and each
            // unfinished one goes through handleConsumeComplete, so at start-up one for either
            // tracked product clears its flag and is committed, while any other product is left
            // uncommitted.
            AppPurchasesApi.setPurchaseHandler(this);


            //iOS only (in future it will be superflous on Android)
            TransactionData[] unfinishedList = AppPurchasesApi.getUnfinishedTransactions();

            foreach (TransactionData data in unfinishedList)
            {
                handleConsumeComplete(data);
            }
        }

        public List<String> getProductIds()
        {
            // Returns StuffData's product id list unchanged.
            return StuffData.getProductIds();
        }

        public void handleTransactionBegin()
        {
        }

        public void handleTransactionComplete(TransactionData data)
        {
            // handle product
            setTransactionData(data);

            // State is saved before the commit is dispatched, so the granted flag is already
            // stored when the transaction is finished; logging comes last.
            app.saveNow();
            
            // handle transaction
            EventUtil.dispatch(data.commitTransaction);

            app.analytics.logPurchase(StuffData.getEntry(data.productId));
        }

        public void handleRestoreComplete(List<TransactionData> dataList)
        {
            // notification if no purchases
            if (dataList.Count == 0)
            {
                // An empty list shows the empty-restore notice and still runs the rest, so
                // dataReceivedEvent is raised with nothing applied.
                showNotification(app.data.messages.inAppRestoreEmpty);
            }

            // handle products
            foreach (TransactionData data in dataList)
            {
                setTransactionData(data);

                app.analytics.logEvent(AnalyticsService.IAP_RESTORED, data.productId);
            }

            // One save covers every restored product, and the commits follow only after it.
            app.saveNow();

            // handle transactions
            foreach (TransactionData data in dataList)
            {
                EventUtil.dispatch(data.commitTransaction);
            }

            EventUtil.dispatch(dataReceivedEvent);
        }

        public void handleConsumeComplete(TransactionData data)
        {
            Boolean updateUI = false;

            // Each tracked product is checked on its own; a product id matching neither leaves
            // updateUI false and its transaction uncommitted.
            if (data.productId == StuffData.MOVIES_ALL.productId) // promo fot v2.0
            {
                _logger.info("handle transaction: movies pack consumed");

                appData.haveAllMovies = false;
                EventUtil.dispatch(data.commitTransaction);

                showNotification(app.data.messages.inAppTrue);
                updateUI = true;
            }


            if (data.productId == StuffData.ALL_LEVELS.productId) // promo fot v2.0
            {
                _logger.info("handle transaction: all levels bought consumed");

                appData.allLevelsBought = false;
                EventUtil.dispatch(data.commitTransaction);

                showNotification(app.data.messages.inAppTrue);
                updateUI = true;
            }

            if (updateUI)
            {
                EventUtil.dispatch(dataReceivedEvent);
            }
        }

        public void handleConsumeFailed(TransactionData data)
        {
            // A failed consume only shows the failure notice; flags and commits are left as they
            // are.
            showNotification(app.data.messages.inAppFalse);
        }

        private void setTransactionData(TransactionData data)
        {
            handlePurchasedProduct(data.productId);
        }

        private void handlePurchasedProduct(String productId)
        {
            // Sets the flag even when it is already true and raises the notice and
            // dataReceivedEvent on every match, so restoring both products raises the event twice
            // here plus once at the end of handleRestoreComplete.
            Boolean updateUI = false;
            // show notification
            if (productId == StuffData.MOVIES_ALL.productId)
            {
                showNotification(app.data.messages.inAppTrue);

                appData.haveAllMovies = true;

                updateUI = true;
            }


            if (productId == StuffData.ALL_LEVELS.productId)
            {
                showNotification(app.data.messages.inAppTrue);

                appData.allLevelsBought = true;

                updateUI = true;
            }

            // ui update
            if (updateUI)
            {
                EventUtil.dispatch(dataReceivedEvent);
            }
        }

        public void handleTransactionFail(Boolean isCanceled)
        {
            // isCanceled is not read, so a cancellation is logged and shown the same way as a
            // failure.
            app.analytics.logEvent(AnalyticsService.IAP_FAILED);

            showNotification(app.data.messages.inAppFalse);

            EventUtil.dispatch(dataReceivedEvent);
        }

        public void handleRestoreFail(Boolean isCanceled)
        {
            showNotification(app.data.messages.inAppFalse);
            
            EventUtil.dispatch(dataReceivedEvent);
        }

        public void handleProductInfo(List<ProductInfo> products)
        {
            foreach (var info in products)
            {
                //update price
                String productId = info.productId;

                // Matching is by product id against StuffData.entries.
                StuffData entry = StuffData.entries.FirstOrDefault(i => i.productId == productId);

                if (entry != null)
                {
                    entry.localizedPrice = info.localizedPrice;
                    entry.price = info.price;
                }
                else
                {
                    // An unknown id ends the method: entries before it keep their new prices,
                    // later ones are skipped, and neither isDataReceived nor the event is set.
                    // E.g. for known A, unknown X, known B, only A is updated.
                    _logger.errorFormat("Stuff info is not received: {0}", productId);
                    return;
                }
            }

            isDataReceived = true;
            EventUtil.dispatch(dataReceivedEvent);
        }

        public void handlePurchasedProducts(List<ProductInfo> purchasedProducts)
        {
            foreach (ProductInfo product in purchasedProducts)
            {
                handlePurchasedProduct(product.productId);
            }
        }

        private void showNotification(String msg)
        {
            // Notices are shown only on MovieShopScreen or BuyAllLevelsScreen; on any other screen
            // the message is dropped.
            if (UI.currentScreen is MovieShopScreen || UI.currentScreen is BuyAllLevelsScreen)
            {
                app.notificationController.showNotification(msg);
            }
        }
    }
}
