/*
 * Buys a ticket with in-game currency in one synchronous call. Unless a buy-once ticket is already
 * owned, Store takes the price. Only if that succeeds does Store give the quantity, after which
 * Success is raised; otherwise Fail is raised and false is returned.
 */
namespace Market
{
	public class TransactionVirtual : ITransaction
	{
		public event TransactionHandler Success;
		public event TransactionHandler Fail;

		float m_price;
		float m_quantity;
		Ticket m_ticket;
		Currency m_currency;
		bool m_buyOnce;

		public TransactionVirtual(float price, float quantity, Ticket ticket, Currency currency, bool buyOnce)
		{
			m_price = price;
			m_quantity = quantity;
			m_ticket = ticket;
			m_currency = currency;
			m_buyOnce = buyOnce;
		}

		public Ticket Ticket
		{
			get
			{
				return m_ticket;
			}
		}

		public virtual bool Excecute()
		{
			// The buy-once check is evaluated first, so an owned ticket fails without any currency
			// being taken.
			if((m_buyOnce && m_ticket.IsBought()) || !Store.Instance.Take(m_currency, m_price))
			{
				if(Fail != null)
				{
					Fail(this);
				}
				return false;
			}
			Store.Instance.Give(m_ticket, m_quantity);
			if(Success != null)
			{
				Success(this);
			}
			return true;
		}
	}
}
