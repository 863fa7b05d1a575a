// Stand-in of the billing plug-in (not its code): there is no store here, and it answers unpaid.
// Purchases fail and inventories hold nothing bought. The events are plain delegates, so that a
// test may play the store's other answers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs, discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku;

		public Purchase (string sku)
		{
			Sku = sku;
		}
	}

	public class Inventory
	{
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase> ();

		public Inventory (params Purchase[] bought)
		{
			foreach (Purchase p in bought) purchases [p.Sku] = p;
		}

		public bool HasPurchase (string sku)
		{
			return purchases.ContainsKey (sku);
		}

		public Purchase GetPurchase (string sku)
		{
			return purchases [sku];
		}
	}

	public static class OpenIABEventManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
		public static Action<Purchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string> ();

		public static void mapSku (string sku, string storeName, string storeSku)
		{
			skus [sku] = storeName + "/" + storeSku;
		}

		public static void init (Options options)
		{
			Debug.Log ("OpenIAB.init " + string.Join (",", options.storeKeys.Keys));
			OpenIABEventManager.billingSupportedEvent?.Invoke ();
		}

		public static void purchaseProduct (string sku, string developerPayload)
		{
			// Answers every purchase at once with failure code 6, whether or not the SKU was
			// mapped. The real plug-in starts the store's purchase flow and reports its result
			// later.
			OpenIABEventManager.purchaseFailedEvent?.Invoke (6, "Not bought: " + (skus.ContainsKey (sku) ? skus [sku] : sku + " is not mapped"));
		}

		public static void queryInventory (string[] skuList)
		{
			OpenIABEventManager.queryInventorySucceededEvent?.Invoke (new Inventory ());
		}

		public static void consumeProduct (Purchase purchase)
		{
			OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke (purchase);
		}
	}
}
