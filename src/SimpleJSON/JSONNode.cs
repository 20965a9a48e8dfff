/*
 * A small JSON reader and node model. Parse walks the text recursively with one shared index,
 * building object, array and text nodes, while the base JSONNode supplies inert defaults that
 * concrete nodes override. Every scalar is kept as text and converted on demand by the As
 * accessors. JSONLazyCreator stands for a child that does not exist yet: reading through it yields
 * more placeholders, and writing creates the needed objects or arrays and links them into the
 * parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }

    public class JSONNode
    {
        /// <summary>
        /// By default, indexers read null and ignore writes, Value is empty and Count is 0, so a
        /// plain JSONNode behaves as an empty leaf.
        /// </summary>
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }
        public virtual JSONNode this[string aKey] { get { return null; } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual JSONNode Remove(string aKey) { return null; }
        public virtual JSONNode Remove(int aIndex) { return null; }
        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
        public virtual string ToString(string aPrefix) { return ""; }
        public virtual void Serialize(BinaryWriter aWriter) { }

        public virtual int AsInt
        {
            // TryParse leaves v at 0 when Value is not a number, so "" or "abc" gives 0. The
            // float, double and bool getters work the same way, and bool accepts "true" in any
            // letter case.
            get { int v = 0; int.TryParse(Value, out v); return v; }
            set { Value = value.ToString(); }
        }
        public virtual float AsFloat
        {
            get { float v = 0.0f; float.TryParse(Value, out v); return v; }
            set { Value = value.ToString(); }
        }
        public virtual double AsDouble
        {
            get { double v = 0.0; double.TryParse(Value, out v); return v; }
            set { Value = value.ToString(); }
        }
        public virtual bool AsBool
        {
            get { bool v = false; bool.TryParse(Value, out v); return v; }
            set { Value = value ? "true" : "false"; }
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }
        public static bool operator ==(JSONNode a, object b)
        {
            // A lazy placeholder equals null, so a missing child can be tested with == null; every
            // other comparison is by reference, and Equals follows the same rule.
            if (b == null && a is JSONLazyCreator)
                return true;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }
        public override bool Equals(object obj)
        {
            return this == obj;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        protected static string Escape(string aText)
        {
            // The backslash is replaced first; otherwise the backslashes inserted for quotes and
            // control characters would be doubled again, and a quote would come out as \\\"
            // instead of \".
            return aText.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r")
                .Replace("\t", "\\t").Replace("\b", "\\b").Replace("\f", "\\f");
        }

        public static JSONNode Parse(string aJSON)
        {
            int i = 0;
            return ParseValue(aJSON, ref i);
        }
        private static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }
        /// <summary>
        /// i is shared by reference, so each call leaves it just past the value it read, and the
        /// caller continues from there.
        /// </summary>
        private static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            // Empty or all-whitespace input, or text that ends where a value is expected, gives
            // null.
            if (i >= s.Length)
                return null;
            char open = s[i];
            if (open == '"')
                return new JSONData(ParseString(s, ref i));
            if (open == '{' || open == '[')
            {
                JSONNode node = open == '{' ? (JSONNode)new JSONClass() : new JSONArray();
                char close = open == '{' ? '}' : ']';
                i++;
                SkipSpace(s, ref i);
                while (i < s.Length && s[i] != close)
                {
                    string key = null;
                    if (open == '{')
                    {
                        // A member's key is read as a quoted string, and then the i++ steps over
                        // one separator character, which is the colon in valid JSON.
                        key = ParseString(s, ref i);
                        SkipSpace(s, ref i);
                        i++;
                    }
                    node.Add(key, ParseValue(s, ref i));
                    SkipSpace(s, ref i);
                    // A comma is skipped when present. The loop ends at the closing bracket or at
                    // the end of the text, and the final i++ moves past the bracket.
                    if (i < s.Length && s[i] == ',')
                        i++;
                    SkipSpace(s, ref i);
                }
                i++;
                return node;
            }
            int start = i;
            // Anything else is a bare word read up to a comma, closing bracket or whitespace, so
            // for "12, " the word is "12". The word null gives a null node, while numbers and true
            // or false are kept as text nodes.
            do
                i++;
            while (i < s.Length && ",]} \t\r\n".IndexOf(s[i]) < 0);
            string word = s.Substring(start, i - start);
            return word == "null" ? null : new JSONData(word);
        }
        private static string ParseString(string s, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            // i enters on the opening quote, which the loop's i++ skips, and leaves one past the
            // closing quote or at the end of unterminated text.
            for (i++; i < s.Length && s[i] != '"'; i++)
            {
                char c = s[i];
                if (c == '\\' && ++i < s.Length)
                {
                    c = s[i];
                    // An escaped quote, backslash or slash is not matched by any case, so the
                    // character itself is appended.
                    switch (c)
                    {
                        case 'b': c = '\b'; break;
                        case 'f': c = '\f'; break;
                        case 'n': c = '\n'; break;
                        case 'r': c = '\r'; break;
                        case 't': c = '\t'; break;
                        // The four characters after u are read as hex, so u0041 gives 'A', and i
                        // moves onto the last of them.
                        case 'u': c = (char)Convert.ToInt32(s.Substring(i + 1, 4), 16); i += 4; break;
                    }
                }
                sb.Append(c);
            }
            i++;
            return sb.ToString();
        }
    }

    /// <summary>
    /// A placeholder for a missing child, remembering the parent and the key it would be stored
    /// under.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private string m_Key;
        public JSONLazyCreator(JSONNode aNode, string aKey = null)
        {
            m_Node = aNode;
            m_Key = aKey;
        }
        /// <summary>
        /// Adds the new node to the parent once, then forgets the parent so that later writes do
        /// not add it again.
        /// </summary>
        private T Set<T>(T aVal) where T : JSONNode
        {
            if ((object)m_Node != null)
                m_Node.Add(m_Key, aVal);
            m_Node = null;
            return aVal;
        }
        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            // Reads return a new placeholder chained to this one, so a write deep inside a missing
            // path creates every level. An index write turns this placeholder into an array and
            // appends the value whatever the index. For example, if p stands for the missing key
            // "a" of root, then p["b"] = "x" adds a new object under "a" in root and stores "x"
            // under "b" in it.
            set { Set(new JSONArray()).Add(null, value); }
        }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set { Set(new JSONClass()).Add(aKey, value); }
        }
        public override string Value
        {
            // Reads as empty text, so AsInt, AsFloat and AsBool give 0, 0 and false.
            get { return ""; }
            set { Set(new JSONData(value)); }
        }
        public override void Add(string aKey, JSONNode aItem)
        {
            // A null key, as arrays pass, appends like an index write; any other key acts like a
            // key write.
            if (aKey == null)
                this[0] = aItem;
            else
                this[aKey] = aItem;
        }
    }
}
