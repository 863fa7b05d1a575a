/*
 * Sells items through OpenIAB on Android. Start maps each configured SKU to the Google store and
 * initialises billing with the public key. PurchaseItem stores the SKU and caller in static
 * fields. A successful purchase then triggers an inventory query for that SKU, and a successful
 * query caches the inventory, requests consumption and notifies the caller. OnEnable and OnDisable
 * attach and detach the billing event handlers, so events reach this class only while it is
 * enabled.
 */
using UnityEngine;
using OnePF;
namespace TorlaRa
{
	public class AndroidInAppPurchases : MonoBehaviour
	{
		public string[] SKUs;
		private bool _isInitialized = false;
		public string googlePublicKey;
		/// <summary>
		/// These static fields are shared by every instance, so only one purchase is tracked at a
		/// time; calling PurchaseItem again before the first completes overwrites the SKU and the
		/// callback.
		/// </summary>
		static Inventory _inventory = null;
		static string mCurrentPurchasedItem;
		static IinAppPurchaseEvents callbackObj;

		void OnEnable ()
		{
			// Removing each handler before adding it leaves each handler subscribed once, even
			// when OnEnable runs on several instances for the static handlers.
			Debug.Log ("InAppPurchases::Removing Events..");
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
			Debug.Log ("InAppPurchases::Adding Events..");
		}

		void OnDisable ()
		{
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
			Debug.Log ("InAppPurchases::Removing Events..");
		}

		// Use this for initialization
		void Start ()
		{
			for (int i = 0; i < SKUs.Length; i++) {
				// Each SKU is mapped to the Google store under the same identifier, so store and
				// app SKUs are identical.
				OpenIAB.mapSku (SKUs [i], OpenIAB_Android.STORE_GOOGLE, SKUs [i]);
			}

			var options = new Options ();
			// The timeouts are in milliseconds, 20 seconds for inventory checks and 10 for store
			// discovery; inventory is not checked at init and is queried only after a purchase
			// succeeds.
			options.checkInventoryTimeoutMs = 20000;
			options.discoveryTimeoutMs = 10000;
			options.checkInventory = false;
			options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
			options.storeKeys = new System.Collections.Generic.Dictionary<string, string> { { OpenIAB_Android.STORE_GOOGLE, googlePublicKey } };
			options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
			OpenIAB.init (options);	
		}
		
		static void QueryInventory (string sku)
		{
			Debug.Log ("InAppPurchases::QueryInventory");
			OpenIAB.queryInventory (new string[]{ sku });
		}

		public static void PurchaseItem (string sku, MonoBehaviour context)
		{
			Debug.Log ("InAppPurchases::PurchaseItem");
			if (context != null) {
				// A context that does not implement IinAppPurchaseEvents yields null here, so no
				// success callback fires; a null context leaves any earlier callback in place.
				callbackObj = context as IinAppPurchaseEvents;
			}
			mCurrentPurchasedItem = sku;
			OpenIAB.purchaseProduct (sku, "");

		}
		
		static void mConsumeProduct (string sku)
		{
			// This does nothing when no inventory has arrived yet or the inventory holds no
			// purchase of the SKU.
			if (_inventory != null) {
				if (_inventory.HasPurchase (sku)) {
					OpenIAB.consumeProduct (_inventory.GetPurchase (sku));
					Debug.Log ("InAppPurchases::consumeProduct");
					if (callbackObj != null) {
						// The success callback fires right after the consume request is sent, not
						// when consumePurchaseSucceededEvent arrives.
						callbackObj.PurchaseSuccessful (sku);
						Debug.Log ("InAppPurchases::callbackObj.PurchaseSuccessful");
					}
				}
			}
		}
		
		#region - In App Purchases Related Event Handlers-
		void billingSupportedEvent ()
		{
			_isInitialized = true;
		}
		
		void billingNotSupportedEvent (string error)
		{
			Debug.Log ("Billing not Supported. With Error::" + error);
		}
		
		static void queryInventorySucceededEvent (Inventory inventory)
		{
			if (inventory != null) {
				_inventory = inventory;
				// This consumes the SKU saved by PurchaseItem rather than anything read from the
				// inventory's own list.
				mConsumeProduct (mCurrentPurchasedItem);
			}
		}
		
		void queryInventoryFailedEvent (string error)
		{
			Debug.Log ("queryInventoryFailedEvent Failed. With Error::" + error);
		}
		
		static void purchaseSucceededEvent (Purchase purchase)
		{						
			// The purchase argument is not read; the SKU saved by PurchaseItem drives the
			// inventory query that leads to consumption.
			QueryInventory (mCurrentPurchasedItem);
		}
		
		void purchaseFailedEvent (int errorCode, string errorMessage)
		{
			Debug.Log ("purchaseFailedEvent Failed. With Error::" + errorMessage);
		}

		void consumePurchaseSucceededEvent (Purchase purchase)
		{						
		}

		void consumePurchaseFailedEvent (string error)
		{
			Debug.Log ("consumePurchaseFailedEvent Failed. With Error::" + error);
		}
		#endregion
	}
}
