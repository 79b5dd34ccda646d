/*
 * Keeps a static registry of purchasable items. Each static instance registers itself by name when
 * it is constructed. The static helpers then read that registry, either to list the product ids of
 * available items or to copy each entry's store fields into ProductInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RallaTo.Services.AppPurchases;

namespace Lightomania.Data {
	public class StuffData {
		
		/// <summary>
		/// This is declared before the static instances because static initializers run in text
		/// order, and the constructors below write into it.
		/// </summary>
		private static readonly Dictionary<string, StuffData> _entries = new Dictionary<string, StuffData>();
		/// <summary>
		/// An unknown name throws KeyNotFoundException, which the readDictionary methods catch so
		/// they can skip that entry.
		/// </summary>
		public static readonly Func<string, StuffData> getEntry = name => _entries[name];
		public static readonly Func<StuffData, string> getName = entry => entry.name;

		public static readonly StuffData MOVIES_ALL = new StuffData( "walkthrough_0" ) { stuffCount = 1, localizedPrice = "1.99$" };
		public static readonly StuffData ALL_LEVELS = new StuffData( "all_levels_0" ) { stuffCount = 1, localizedPrice = "1.99$" };
		public static readonly StuffData TEST_1 = new StuffData( "test_1" ) { stuffCount = 1, localizedPrice = "1.99$" };
		public static readonly StuffData TEST_2 = new StuffData( "test_2" ) { stuffCount = 1, localizedPrice = "1.99$" };

		public readonly string name;
		public int stuffCount;
		public string productId;
		public string storeProductId;
		public bool avaliable;
		public string localizedPrice = string.Empty;
		public string price = string.Empty;

		private StuffData(string name) {
			// Registers the entry under its name; a repeated name replaces the earlier entry.
			_entries[ this.name = name ] = this;
		}

		public static List<string> getProductIds() {
			return entries.Where( i => i.avaliable ).Select( i => i.productId ).ToList();
		}

		/// <summary>
		/// Unlike getProductIds, this also includes entries whose avaliable flag is false.
		/// </summary>
		public static List<ProductInfo> getStoreProductsInfo() {
			var products = new List<ProductInfo>();

			foreach ( var item in entries ) {
				var productInfo = new ProductInfo();
				productInfo.storeProductId = item.storeProductId;
				productInfo.productId = item.productId;
				productInfo.price = item.price;
				productInfo.localizedPrice = item.localizedPrice;

				products.Add( productInfo );
			}

			return products;
		}
		
		public static ICollection<StuffData> entries {
			get { return _entries.Values; }
		}
		
	}
}
