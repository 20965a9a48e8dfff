/*
 * In-app unlock-all purchase. After the base success handling, it tells the ad library that a
 * purchase completed.
 */
using UnityEngine;
using BxLib.BxAds;

namespace Market
{
	public class TransactionUnlockAll : TransactionIAP
	{
		
		public TransactionUnlockAll(Ticket ticket, bool buyOnce) : base(ticket, 1.0f, buyOnce){}
		
		protected override void PurchaseSucceded(OnePF.Purchase obj)
		{
			base.PurchaseSucceded(obj);
			BxAds.GetInstance().OnPurchaseCompleted();
		}
	}
}
