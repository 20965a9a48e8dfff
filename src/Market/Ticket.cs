/*
 * Holds a store item's state: its store id, its billing id, how many the player owns and whether
 * it is equipped. Node and Parse round-trip only the quantity and the equipped flag, both stored
 * as text; the ids are not written.
 */
using System;
using UnityEngine;

using SimpleJSON;

namespace Market
{
	[Serializable]
	public class Ticket : IItemStorageable
	{
		[SerializeField] protected string m_id = null;
		[SerializeField] protected string m_idIAP = null;
		[SerializeField] protected float m_quantity = 0.0f;
		[SerializeField] protected bool m_equipped = false;
		
		public Ticket(string id, string idIAP, string name, string description, float price)
		{
			m_id = id;
			m_idIAP = idIAP;
		}
		
		public string Id
		{
			get
			{
				return m_id;
			}
		}
		
		public string IdIAP
		{
			get
			{
				return m_idIAP;
			}
		}
		
		public float Quantity
		{
			get
			{
				return m_quantity;
			}
			set
			{
				m_quantity = value;
			}
		}
		
		public bool Equipped
		{
			get
			{
				return m_equipped;
			}
			set
			{
				m_equipped = value;
			}
		}
		
		public bool IsIAP()
		{
			// A ticket with no billing id, null or empty, is bought with in-game currency rather
			// than through billing.
			return !string.IsNullOrEmpty(m_idIAP);
		}
		
		public bool IsBought()
		{
			// Any positive quantity counts as owned, so 0.5 does as well.
			return m_quantity > 0.0f;
		}
		
		public virtual JSONNode Node()
		{
			JSONClass node = new JSONClass();
			// Equipped is written as "True" or "False", which bool.TryParse reads back regardless
			// of letter case.
			node["Quantity"] = Quantity.ToString();
			node["Equipped"] = Equipped.ToString();
			return node;
		}
		
		public virtual void Parse(JSONNode node)
		{
			// The overloaded == also treats a JSONLazyCreator as null, so a placeholder for a
			// missing node returns here and leaves both values unchanged.
			if(node == null)
			{
				return;
			}
			Quantity = node["Quantity"].AsFloat;
			Equipped = node["Equipped"].AsBool;
		}
	}
}
