// Stand-in for the JSONSharp library: the members QuariRia's packageData calls. Every value writes itself as
// compact JSON (no spaces or line breaks); objects keep their keys in the order they were added.
using System.Collections.Generic;
using System.Text;
using JSONSharp.Values;

namespace JSONSharp
{
    /// <summary>A JSON value; ToString gives its compact JSON text.</summary>
    public abstract class JSONValue
    {
        public abstract override string ToString();
    }
}

namespace JSONSharp.Values
{
    /// <summary>A JSON string: quoted, with quote, backslash and control characters escaped (other text as it is).</summary>
    public class JSONStringValue : JSONValue
    {
        private readonly string value;

        public JSONStringValue(string value)
        {
            this.value = value ?? "";
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }
    }
}

namespace JSONSharp.Collections
{
    /// <summary>A JSON object: {"key":value,...} in the dictionary's order.</summary>
    public class JSONObjectCollection : JSONValue
    {
        private readonly Dictionary<JSONStringValue, JSONValue> values;

        public JSONObjectCollection(Dictionary<JSONStringValue, JSONValue> values)
        {
            this.values = values ?? new Dictionary<JSONStringValue, JSONValue>();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<JSONStringValue, JSONValue> kv in values)
            {
                if (sb.Length > 1) sb.Append(',');
                sb.Append(kv.Key.ToString()).Append(':').Append(kv.Value == null ? "null" : kv.Value.ToString());
            }
            return sb.Append('}').ToString();
        }
    }

    /// <summary>A JSON array: [value,...].</summary>
    public class JSONArrayCollection : JSONValue
    {
        private readonly List<JSONValue> values;

        public JSONArrayCollection(List<JSONValue> values)
        {
            this.values = values ?? new List<JSONValue>();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append(values[i] == null ? "null" : values[i].ToString());
            }
            return sb.Append(']').ToString();
        }
    }
}
