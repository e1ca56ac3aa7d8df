// Stands in for Prime31's GoogleIABManager: the billing plugin's events; GoogleIAB raises them.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		/// <summary>
		/// Nothing here raises this event, purchaseCompleteAwaitingVerificationEvent or
		/// consumePurchaseSucceededEvent; Prime31's manager raises them from the billing service's
		/// callbacks.
		/// </summary>
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported ()
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		internal static void queryInventorySucceeded (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}

		internal static void purchaseSucceeded (GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
		}

		internal static void purchaseFailed (string error, int response)
		{
			if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
		}

		internal static void consumePurchaseFailed (string error)
		{
			if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
		}
	}
}
