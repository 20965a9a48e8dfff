/*
 * Virtual car purchase priced from the ticket's getPrice in the given currency.
 */
using UnityEngine;

namespace Market
{
	public class TransactionCar : TransactionVirtual
	{
		public TransactionCar(TicketCar ticket, Currency currency) : base(ticket.getPrice, 1.0f, ticket, currency, true)
		{
			
		}
	}
}
