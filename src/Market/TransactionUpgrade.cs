/*
 * Virtual upgrade purchase priced at the level current when it is constructed. When the base
 * Excecute succeeds, it raises the ticket's level, so level 0 paid at m_price[0] becomes level 1.
 */
using UnityEngine;

namespace Market
{
	public class TransactionUpgrade : TransactionVirtual
	{
		public TransactionUpgrade(TicketCarUpgrade ticket, Currency currency) : base(ticket.actualPrice, 1.0f, ticket, currency, false)
		{
			
		}
		
		public override bool Excecute()
		{
			bool canBuy = base.Excecute();
			if (canBuy) {
				TicketCarUpgrade carUpgradeTicket = (TicketCarUpgrade)this.Ticket;
				carUpgradeTicket.upgradeLevel++;
				return true;
			}
			return false;
		}
	}
}
