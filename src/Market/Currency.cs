/*
 * Holds one currency's id, stock and display name. Only the stock is saved: Node writes it as a
 * string under "Stock" and Parse reads it back. The id and name come from the constructor or the
 * serialized fields.
 */
using System;
using UnityEngine;

using SimpleJSON;

namespace Market
{
	[Serializable]
	public class Currency : IItemStorageable
	{
		[SerializeField] protected string m_id = null;
		[SerializeField] protected float m_stock = 0.0f;
		[SerializeField] protected string m_name = null;
		
		public Currency(string id, float stock, string name)
		{
			m_id = id;
			m_stock = stock;
			m_name = name;
		}
		
		public string Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}
		
		public float Stock
		{
			get
			{
				return m_stock;
			}
			set
			{
				m_stock = value;
			}
		}
		
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}
		
		public virtual JSONNode Node()
		{
			JSONClass node = new JSONClass();
			node["Stock"] = Stock.ToString();
			return node;
		}
		
		/// <summary>
		/// A null node returns early and leaves Stock unchanged.
		/// </summary>
		public virtual void Parse(JSONNode node)
		{
			if(node == null)
			{
				return;
			}
			Stock = node["Stock"].AsFloat;
		}
	}
}
