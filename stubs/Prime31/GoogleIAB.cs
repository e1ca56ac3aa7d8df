// Stands in for Prime31's Google In-App Billing plugin (GoogleIAB): a store that takes no payment.
// init reports billing supported; queryInventory (restore) finds no purchase and no sku; purchaseProduct
// fails; consumeProduct fails (nothing is owned). Events are raised at once, through GoogleIABManager.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleIAB
	{
		// TEST-ONLY switch: tests may set it to make purchaseProduct succeed. Nothing in the game, the
		// example or any setting sets it; the store stays unpaid.
		public static bool TestPaid;

		public static void init (string publicKey)
		{
			Debug.Log("GoogleIAB.init");
			GoogleIABManager.billingSupported();
		}

		public static void queryInventory (string[] skus)
		{
			Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
			GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct (string sku)
		{
			Debug.Log("GoogleIAB.purchaseProduct: " + sku);
			if (TestPaid) {
				GooglePurchase purchase = new GooglePurchase();
				purchase.productId = sku;
				GoogleIABManager.purchaseSucceeded(purchase);
			} else {
				GoogleIABManager.purchaseFailed("Purchase not made: the store takes no payment", 6);
			}
		}

		public static void consumeProduct (string sku)
		{
			Debug.Log("GoogleIAB.consumeProduct: " + sku);
			GoogleIABManager.consumePurchaseFailed("Item not owned: " + sku);
		}
	}
}
