/*
 * A JSON leaf value kept as text. The number and bool constructors store their value through the
 * As* setters, so every value ends up held as a string. The text output quotes and escapes it,
 * while Serialize chooses a typed binary form.
 */
using System.IO;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private string m_Data;
        public JSONData(string aData)
        {
            m_Data = aData;
        }
        public JSONData(float aData)
        {
            AsFloat = aData;
        }
        public JSONData(double aData)
        {
            AsDouble = aData;
        }
        public JSONData(bool aData)
        {
            AsBool = aData;
        }
        public JSONData(int aData)
        {
            AsInt = aData;
        }
        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        /// <summary>
        /// Numbers and bools are written as quoted strings too, so reading them back depends on the
        /// As* conversions.
        /// </summary>
        public override string ToString()
        {
            return "\"" + Escape(m_Data) + "\"";
        }
        public override string ToString(string aPrefix)
        {
            return "\"" + Escape(m_Data) + "\"";
        }
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Tries int, float, double and bool in that order. A type is used only if writing the
            // value through that setter into a scratch node gives back exactly the stored text.
            // Otherwise the raw string is written under the Value tag.
            var tmp = new JSONData("");

            tmp.AsInt = AsInt;
            if (tmp.m_Data == m_Data)
            {
                aWriter.Write((byte)JSONBinaryTag.IntValue);
                aWriter.Write(AsInt);
                return;
            }
            tmp.AsFloat = AsFloat;
            if (tmp.m_Data == m_Data)
            {
                aWriter.Write((byte)JSONBinaryTag.FloatValue);
                aWriter.Write(AsFloat);
                return;
            }
            tmp.AsDouble = AsDouble;
            if (tmp.m_Data == m_Data)
            {
                aWriter.Write((byte)JSONBinaryTag.DoubleValue);
                aWriter.Write(AsDouble);
                return;
            }
            tmp.AsBool = AsBool;
            if (tmp.m_Data == m_Data)
            {
                aWriter.Write((byte)JSONBinaryTag.BoolValue);
                aWriter.Write(AsBool);
                return;
            }
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data);
        }
    }
}
