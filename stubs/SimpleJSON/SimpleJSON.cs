// Stand-in for the SimpleJSON library: a small JSON tree (JSONNode, JSONArray, JSONClass, JSONData)
// that hands the parsing on to System.Text.Json. Only the members the game uses are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode : IEnumerable<JSONNode>
    {
        // A missing key gives a fresh empty leaf, never null.
        public virtual JSONNode this[string key]
        {
            get { return new JSONData(""); }
        }

        public virtual string Value
        {
            get { return ""; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public int AsInt
        {
            get
            {
                int i;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                {
                    return i;
                }
                double d = AsDouble;
                if (d >= int.MinValue && d <= int.MaxValue)
                {
                    return (int)d;
                }
                return 0;
            }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public double AsDouble
        {
            get
            {
                double d;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                return 0;
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        protected virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        public abstract void WriteTo(StringBuilder sb);

        protected static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s ?? "")
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();

        public override int Count
        {
            get { return list.Count; }
        }

        public void Add(JSONNode item)
        {
            list.Add(item);
        }

        protected override IEnumerable<JSONNode> Children
        {
            get { return list; }
        }

        public override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                list[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONClass : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> kv in items)
                {
                    if (kv.Key == key)
                    {
                        return kv.Value;
                    }
                }
                // SimpleJSON hands back a placeholder for a missing key that compares equal to
                // null; this plain empty leaf does not, so a null check never catches a missing
                // key here.
                return new JSONData("");
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public void Add(string key, JSONNode item)
        {
            // Kept in a list, not a dictionary: a repeated key, also one from parsed text, is
            // stored twice and the indexer finds the first, where SimpleJSON's JSONClass replaces
            // the old value.
            items.Add(new KeyValuePair<string, JSONNode>(key ?? "", item ?? new JSONData("")));
        }

        /// <summary>
        /// Enumerating gives the values only; SimpleJSON's own JSONClass enumerates key-value
        /// pairs.
        /// </summary>
        protected override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> kv in items)
                {
                    yield return kv.Value;
                }
            }
        }

        public override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                WriteString(sb, items[i].Key);
                sb.Append(':');
                items[i].Value.WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    // A leaf: a string, or the raw text of a number, true, false or null.
    public class JSONData : JSONNode
    {
        private readonly string value;
        private readonly bool isRaw;

        public JSONData(string value)
        {
            this.value = value ?? "";
        }

        internal JSONData(string value, bool isRaw)
        {
            this.value = value ?? "";
            this.isRaw = isRaw;
        }

        public override string Value
        {
            get { return value; }
        }

        public override void WriteTo(StringBuilder sb)
        {
            if (isRaw)
            {
                sb.Append(value);
            }
            else
            {
                WriteString(sb, value);
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            // System.Text.Json throws a JsonException on empty or malformed text, null included
            // since it becomes an empty string, unlike SimpleJSON's own more tolerant parser.
            using (JsonDocument doc = JsonDocument.Parse(text ?? ""))
            {
                return Convert(doc.RootElement);
            }
        }

        private static JSONNode Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj.Add(p.Name, Convert(p.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        arr.Add(Convert(item));
                    }
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                case JsonValueKind.Number:
                    return new JSONData(e.GetRawText(), true);
                case JsonValueKind.True:
                    return new JSONData("true", true);
                case JsonValueKind.False:
                    return new JSONData("false", true);
                default:
                    return new JSONData("null", true);
            }
        }
    }
}
