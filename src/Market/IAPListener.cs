/*
 * A single IAPListener relays the billing plugin's global purchase success and failure events
 * through its own events. Transactions can then subscribe to it and unsubscribe from it. Create
 * must run before Instance is read, because Instance is null until then. Terminate detaches the
 * handlers and clears the singleton, so a later Create builds a new instance and old subscribers
 * hear nothing.
 */
using System;
using OnePF;

namespace Market
{
	public class IAPListener
	{
		private static IAPListener s_instance = null;

		public event Action<Purchase> PurchaseSucceded;
		public event Action<string> PurchaseFailed;

		public static IAPListener Instance
		{
			get
			{
				return s_instance;
			}
		}

		public static void Create()
		{
			// Repeated calls do nothing, so the plugin handlers are attached only once.
			if(s_instance == null)
			{
				s_instance = new IAPListener();
				OpenIABEventManager.purchaseSucceededEvent += s_instance.OnPurchaseSucceeded;
				OpenIABEventManager.purchaseFailedEvent += s_instance.OnPurchaseFailed;
			}
		}

		public void Terminate()
		{
			OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
			OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
			s_instance = null;
		}

		void OnPurchaseSucceeded(Purchase purchase)
		{
			if(PurchaseSucceded != null)
			{
				PurchaseSucceded(purchase);
			}
		}

		void OnPurchaseFailed(string error)
		{
			if(PurchaseFailed != null)
			{
				PurchaseFailed(error);
			}
		}
	}
}
