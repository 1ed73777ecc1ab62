// Stand-in for the SimpleJSON library (JSON.Parse, JSONNode tree); parsing is handed to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
                return null;
            // Malformed text throws System.Text.Json's JsonException here, where SimpleJSON's own
            // parser accepts loose input such as unquoted strings.
            using (var doc = JsonDocument.Parse(aJSON, options))
                return FromElement(doc.RootElement);
        }

        static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (var p in e.EnumerateObject())
                        obj.Add(p.Name, FromElement(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray())
                        arr.Add(FromElement(item));
                    return arr;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONNumber(e.GetDouble());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }
    }

    public abstract class JSONNode : IEnumerable<JSONNode>
    {
        /// <summary>
        /// The indexers are read-only in this stub; SimpleJSON's have setters, and assigning
        /// through a missing key there creates the node.
        /// </summary>
        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } }
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } }
        public virtual string Value { get { return ""; } }
        public virtual int Count { get { return 0; } }
        public virtual bool IsArray { get { return false; } }
        public virtual bool IsObject { get { return false; } }
        public virtual IEnumerable<JSONNode> Children { get { yield break; } }
        public virtual bool HasKey(string aKey) { return false; }

        public virtual double AsDouble
        {
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
        }
        public virtual int AsInt { get { return (int)AsDouble; } }
        public virtual float AsFloat { get { return (float)AsDouble; } }
        public JSONArray AsArray { get { return this as JSONArray; } }

        public IEnumerator<JSONNode> GetEnumerator() { return Children.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }
        internal abstract void Write(StringBuilder sb);

        internal static string Quote(string s)
        {
            return "\"" + JsonEncodedText.Encode(s, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value + "\"";
        }

        static bool IsNullLike(object o) { return o == null || o is JSONNull || o is JSONLazyCreator; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = IsNullLike(a), bNull = IsNullLike(b);
            if (aNull || bNull) return aNull && bNull;
            return a.Equals(b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();
        public override bool IsArray { get { return true; } }
        public override int Count { get { return list.Count; } }
        public override JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= list.Count ? new JSONLazyCreator() : list[aIndex]; }
        }
        /// <summary>
        /// Add is internal in this stub, so only the parser fills arrays and objects; SimpleJSON's
        /// Add is public.
        /// </summary>
        internal void Add(JSONNode aItem) { list.Add(aItem); }
        public override IEnumerable<JSONNode> Children { get { return list.ToList(); } }
        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();
        readonly List<string> order = new List<string>();
        /// <summary>
        /// Children is not overridden here, so reading an object's Children or enumerating the
        /// object gives nothing; SimpleJSON's JSONObject yields its values.
        /// </summary>
        public override bool IsObject { get { return true; } }
        public override int Count { get { return order.Count; } }
        /// <summary>
        /// Only string keys are served: an int index on an object falls to the base indexer and
        /// gives the missing-value node, while SimpleJSON's JSONObject returns the value at that
        /// position in insertion order.
        /// </summary>
        public override JSONNode this[string aKey]
        {
            get { JSONNode n; return aKey != null && dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(); }
        }
        internal void Add(string aKey, JSONNode aItem)
        {
            if (!dict.ContainsKey(aKey)) order.Add(aKey);
            dict[aKey] = aItem;
        }
        public override bool HasKey(string aKey) { return aKey != null && dict.ContainsKey(aKey); }
        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < order.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append(Quote(order[i])).Append(':');
                dict[order[i]].Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONString : JSONNode
    {
        readonly string data;
        public JSONString(string aData) { data = aData; }
        public override string Value { get { return data; } }
        internal override void Write(StringBuilder sb) { sb.Append(Quote(data)); }
    }

    public class JSONNumber : JSONNode
    {
        readonly double data;
        public JSONNumber(double aData) { data = aData; }
        public override string Value { get { return data.ToString("R", CultureInfo.InvariantCulture); } }
        public override double AsDouble { get { return data; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        readonly bool data;
        public JSONBool(bool aData) { data = aData; }
        public override string Value { get { return data ? "true" : "false"; } }
        public override double AsDouble { get { return data ? 1 : 0; } }
        internal override void Write(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONNull : JSONNode
    {
        internal override void Write(StringBuilder sb) { sb.Append("null"); }
    }

    // What an indexer answers for a missing key or index: equal to null, Value "", AsInt 0.
    internal class JSONLazyCreator : JSONNode
    {
        internal override void Write(StringBuilder sb) { }
    }
}
