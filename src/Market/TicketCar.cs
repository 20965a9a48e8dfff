/*
 * Ticket for one car, with ids derived from the car type: "C" plus the enum's integer value, so
 * value 3 gives "C3". The same id is used for the store and IAP. Node adds the car type under
 * "Car", and Parse restores it from that key.
 */
using System;
using UnityEngine;

using SimpleJSON;

namespace Market
{
	[Serializable]
	public class TicketCar : Ticket
	{
		[SerializeField] private ePlayerCarType m_carType = 0;
		[SerializeField] private int m_price = 0;
		
		public TicketCar (ePlayerCarType carType) : base(string.Empty, string.Empty, string.Empty, string.Empty, 1.0f)
		{
			m_id = "C" + ((int)carType).ToString();
			m_idIAP = m_id;
			m_carType = carType;
		}
		
		public ePlayerCarType carType
		{
			get
			{
				return m_carType;
			}
		}
		
		public int getPrice
		{
			get
			{
				return m_price;
			}
		}
		
		public override JSONNode Node ()
		{
			JSONNode node = base.Node();
			node["Car"] = ((int)carType).ToString();
			return node;
		}
		
		public override void Parse(JSONNode node)
		{
			base.Parse(node);
			
			if(node != null)
			{
				m_carType = (ePlayerCarType)node["Car"].AsInt;
			}
		}
	}
}
