/*
 * Buys a ticket through the billing plugin. Excecute subscribes to the shared IAPListener and
 * starts the purchase, and its true result means only that the purchase was started. A success for
 * this ticket's billing id gives the quantity through Store and raises Success. Any failure raises
 * Fail. Both paths unsubscribe first.
 */
using OnePF;

namespace Market
{
	public class TransactionIAP : ITransaction
	{
		public event TransactionHandler Success;
		public event TransactionHandler Fail;

		Ticket m_ticket;
		float m_quantity;
		bool m_buyOnce;

		public TransactionIAP(Ticket ticket, float quantity, bool buyOnce)
		{
			m_ticket = ticket;
			m_quantity = quantity;
			m_buyOnce = buyOnce;
		}

		public bool Excecute()
		{
			// An owned buy-once ticket fails at once through the same path as a billing failure,
			// so Fail is raised before false is returned.
			if(m_buyOnce && m_ticket.IsBought())
			{
				PurchaseFailed("Already bought");
				return false;
			}
			// IAPListener.Create must have run, since Instance is null before it. Subscribing
			// before purchaseProduct lets a result that arrives during that call still be heard.
			IAPListener.Instance.PurchaseSucceded += Purchased;
			IAPListener.Instance.PurchaseFailed += PurchaseFailed;
			OpenIAB.purchaseProduct(m_ticket.IdIAP);
			return true;
		}

		void Purchased(Purchase purchase)
		{
			// Successes for other billing ids are ignored, and this transaction keeps listening.
			if(purchase.Sku != m_ticket.IdIAP)
			{
				return;
			}
			StopListening();
			PurchaseSucceded(purchase);
		}

		void PurchaseFailed(string error)
		{
			StopListening();
			if(Fail != null)
			{
				Fail(this);
			}
		}

		void StopListening()
		{
			IAPListener.Instance.PurchaseSucceded -= Purchased;
			IAPListener.Instance.PurchaseFailed -= PurchaseFailed;
		}

		protected virtual void PurchaseSucceded(Purchase obj)
		{
			Store.Instance.Give(m_ticket, m_quantity);
			if(Success != null)
			{
				Success(this);
			}
		}
	}
}
