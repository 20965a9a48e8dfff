/*
 * In-app coin pack. When the platform purchase succeeds, the stored quantity is credited to the
 * given currency, then the base handling runs and the ad library is told a purchase completed.
 */
using UnityEngine;
using BxLib.BxAds;

namespace Market
{
	public class TransactionGiveCoins : TransactionIAP
	{
		float _quantity;
		Currency m_currency;
		
		public TransactionGiveCoins(Ticket ticket, Currency c, float quantity) : base(ticket, 1.0f, false)
		{
			m_currency = c;
			_quantity = quantity;
		}
		
		protected override void PurchaseSucceded(OnePF.Purchase obj)
		{
			Store.Instance.Give(m_currency, _quantity);
			base.PurchaseSucceded(obj);
			BxAds.GetInstance().OnPurchaseCompleted();
		}
	}
}
