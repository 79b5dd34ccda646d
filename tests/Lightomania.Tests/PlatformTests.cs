/*
 * Checks the platform layer as it runs under the test host. It covers which platform object is
 * used, a local notification reaching the Android NotificationManager, and a purchase flow through
 * AppPurchasesApi after the Google initializer. PurchaseLog records what the purchase API hands
 * back, and the tests poll until those records appear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.App;
using Android.Content;
using RallaTo.Platforms;
using RallaTo.Platforms.Android;
using RallaTo.Platforms.Windows;
using RallaTo.Services.AppPurchases;
using RallaTo.Services.AppPurchases.Android.PlayMarket;
using RallaTo.Services.LocalNotifications;
using Xunit;

namespace Lightomania.Tests {
	public class PlatformTests {
		[Fact]
		public void linuxRunsOnTheWindowsPlatform() {
			// On this host the platform instance must be a WindowsPlatform.
			Assert.IsType<WindowsPlatform>(AppPlatform.instance);
		}

		[Fact]
		public void localNotificationIsDeliveredWhenDue() {
			// the start binds the reminders' icon
			StartTests.startProgram();
			StartTests.showProgram(false);
			var activity = new AndroidActivityBase();
			var notifications = (NotificationManager)activity.GetSystemService(Context.NotificationService);

			// Schedules id 41 for 100 ms from now, then polls the posted notifications every 20 ms
			// for up to 10 s.
			LocalNotificationApi.schedule(41, "The lamps miss you", DateTime.Now.AddMilliseconds(100));

			var clock = Stopwatch.StartNew();
			while (!notifications.posted.ContainsKey(41) && clock.ElapsedMilliseconds < 10000)
				Thread.Sleep(20);
			Assert.Equal("The lamps miss you", notifications.posted[41].text);
			// The notification must carry the scheduled text and the default app icon as its small
			// icon.
			Assert.Equal(Android.Resource.Drawable.SymDefAppIcon, notifications.posted[41].smallIcon);
		}

		[Fact]
		public void purchaseOnTheStandInStoreLeavesTheProductUnowned() {
			var handler = new PurchaseLog();
			TestHost.run(() => {
				// requestProductData asks for the ids from getProductIds. Two ticks later exactly
				// one product, walkthrough_0, must have come back.
				AppPurchasesApiGoogle.initialize(new AndroidActivityBase(), "key");
				AppPurchasesApi.setPurchaseHandler(handler);
				AppPurchasesApi.requestProductData();
			});
			TestHost.waitTicks(2);
			Assert.Equal("walkthrough_0", Assert.Single(handler.products).productId);

			TestHost.run(() => AppPurchasesApi.purchaseProduct("walkthrough_0"));
			var clock = Stopwatch.StartNew();
			// Waits up to 10 s for a second owned-products report. It must be empty, with no
			// completed transaction, so the product stays unowned.
			while (handler.ownedLists.Count < 2 && clock.ElapsedMilliseconds < 10000)
				TestHost.waitTicks(1);
			Assert.Equal(2, handler.ownedLists.Count);
			Assert.Empty(handler.ownedLists[1]);
			Assert.Equal(0, handler.completed);
		}

		/// <summary>
		/// Only three callbacks keep anything: the product list, each owned-products list in order,
		/// and a count of completed transactions.
		/// </summary>
		class PurchaseLog : IPurchaseHandler {
			public List<ProductInfo> products;
			public readonly List<List<ProductInfo>> ownedLists = new List<List<ProductInfo>>();
			public int completed;

			public List<string> getProductIds() { return new List<string> { "walkthrough_0" }; }
			public void handleProductInfo(List<ProductInfo> products) { this.products = products; }
			public void handlePurchasedProducts(List<ProductInfo> purchased) { ownedLists.Add(purchased); }
			public void handleTransactionComplete(TransactionData data) { completed++; }
			public void handleTransactionBegin() {}
			public void handleTransactionFail(bool isCanceled) {}
			public void handleRestoreComplete(List<TransactionData> dataList) {}
			public void handleConsumeComplete(TransactionData data) {}
			public void handleConsumeFailed(TransactionData data) {}
			public void handleRestoreFail(bool isCanceled) {}
		}
	}
}
