/*
 * A JSON array node that keeps its children in insertion order, with lenient indexing, text output
 * and a binary writer.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace SimpleJSON
{
#region 数组
    
	public class JSONArray : JSONNode, IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();
		public override JSONNode this[int aIndex] {
			//先从范围内查找，再处理
			get {
				// Out-of-range reads return a JSONLazyCreator bound to this array rather than
				// throwing.
				if (aIndex<0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set {
				// Any out-of-range index, negative included, appends: setting index 5 on a
				// two-item array puts the value at index 2.
				if (aIndex < 0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value;
			}
		}
		/// <summary>
		/// Arrays have no keys: string reads give null and string writes append.
		/// </summary>
		public override JSONNode this[string aKey] {
			get { return null; }
			set { m_List.Add(value); }
		}
		public override int Count {
			get { return m_List.Count; }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
            m_List.Add(aItem);
        }
		public override JSONNode Remove(int aIndex) 
		{
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}

		/// <summary>
		/// Returns aNode whether or not it was in the list; List.Remove drops only its first
		/// occurrence.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode) 
		{
			m_List.Remove(aNode);
			return aNode;
		}
		public override IEnumerable<JSONNode> Childs {
			get {
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		public IEnumerator GetEnumerator() {
			foreach(JSONNode N in m_List)
				yield return N;
		}

		public override string ToString()
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				// The bare opening bracket and space have length 2, so the first element gets no
				// comma.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix+"   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// The layout is a one-byte Array tag, the child count as a 32-bit int, then each
			// child's own serialization.
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}


#endregion 数组



}
