// Stand-in for the OpenIAB billing plugin: the calls and events the store uses; there is no billing here, so it answers unpaid.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public SearchStrategy storeSearchStrategy;
		public bool checkInventory;
		public Dictionary<string, string> storeKeys;
	}

	public class Purchase
	{
		public Purchase(string sku) { Sku = sku; }
		public string Sku { get; private set; }
		public override string ToString() { return "Purchase " + Sku; }
	}

	public class Inventory
	{
		public List<Purchase> GetAllPurchases() { return new List<Purchase>(); }
	}

	public static class OpenIABEventManager
	{
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void Purchased(Purchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
		internal static void RestoreSucceeded() { if (restoreSucceededEvent != null) restoreSucceededEvent(); }
	}

	public static class OpenIAB
	{
		// Only tests set this: a purchase then succeeds.
		public static bool Paid;

		public static void init(Options options) { }
		public static void mapSku(string sku, string storeName, string storeSku) { }
		public static void consumeProduct(Purchase purchase) { }
		public static void unbindService() { }

		/// <summary>
		/// Raises the success or failure event synchronously before returning, with no store
		/// interface. The real OpenIAB plugin starts an asynchronous purchase flow and reports its
		/// result through these events later.
		/// </summary>
		public static void purchaseProduct(string sku)
		{
			UnityEngine.Debug.Log("[billing] purchase " + sku + ": " + (Paid ? "paid" : "refused, not paid"));
			if (Paid)
				OpenIABEventManager.Purchased(new Purchase(sku));
			else
				OpenIABEventManager.PurchaseFailed("Billing unavailable: not paid");
		}

		public static void restoreTransactions()
		{
			UnityEngine.Debug.Log("[billing] restore: nothing bought");
			OpenIABEventManager.RestoreSucceeded();
		}
	}
}
