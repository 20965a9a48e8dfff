/*
 * Ticket for one upgrade type on one car. It tracks the current level and holds one price per
 * level. The id joins "C", the car's integer and a letter for the type. Node and Parse persist the
 * car, type and level alongside the base ticket data.
 */
using System;
using UnityEngine;

using SimpleJSON;

namespace Market
{
	[Serializable]
	public class TicketCarUpgrade : Ticket
	{
		[SerializeField] private ePlayerCarType m_carType = 0;
		[SerializeField] private eUpgradeType m_upgradeType = 0;
		[SerializeField] private int m_upgradeLevel = 0;
		[SerializeField] private int[] m_price = null;
		
		public TicketCarUpgrade (ePlayerCarType carType, eUpgradeType upgradeType, int upgradeLevel) : base(string.Empty, string.Empty, string.Empty, string.Empty, 1.0f)
		{
			// Engine, Brake and Handling map to E, B and H, and any other type to '0'. Car 2 with
			// Brake gives "C2B".
			char k;
			switch(upgradeType){
				case eUpgradeType.Engine:
					k = 'E';
					break;
				case eUpgradeType.Brake:
					k = 'B';
					break;
				case eUpgradeType.Handling:
					k = 'H';
					break;
				default:
					k = '0';
					break;
			}
			m_id = "C" + ((int)carType).ToString() + k;
			m_idIAP = m_id;
			m_carType = carType;
			m_upgradeType = upgradeType;
			m_upgradeLevel = upgradeLevel;
		}
		
		public ePlayerCarType carType
		{
			get
			{
				return m_carType;
			}
		}
		
		public eUpgradeType upgradeType
		{
			get
			{
				return m_upgradeType;
			}
		}
		
		public int upgradeLevel
		{
			get
			{
				return m_upgradeLevel;
			}
			set{
				m_upgradeLevel = value;
			}
		}
		
		public int actualPrice
		{
			get
			{
				// The price is the entry at the current level, so the level must stay below the
				// array length. At level 1 this reads m_price[1].
				return m_price[m_upgradeLevel];
			}
		}
		
		public override JSONNode Node ()
		{
			JSONNode node = base.Node();
			node["Car"] = ((int)carType).ToString();
			node["Upgrade Type"] = ((int)upgradeType).ToString();
			node["Upgrade Level"] = upgradeLevel.ToString ();
			return node;
		}
		
		public override void Parse(JSONNode node)
		{
			base.Parse(node);
			
			if(node != null)
			{
				m_carType = (ePlayerCarType) node["Car"].AsInt;
				m_upgradeType = (eUpgradeType) node["Upgrade Type"].AsInt;
				m_upgradeLevel = node["Upgrade Level"].AsInt;
			}
		}
	}
}
