// Stand-in for Facebook.MiniJSON (the JSON helper shipped with the Facebook Unity SDK): real JSON through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        // Objects become Dictionary<string,object>, arrays List<object>, whole numbers long,
        // other numbers double; null for text that is not JSON (as MiniJSON does).
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return FromElement(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
                Write(w, obj);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = FromElement(p.Value);
                    return d;
                case JsonValueKind.Array:
                    List<object> l = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(FromElement(x));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n)) return n;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null) w.WriteNullValue();
            else if (v is string) w.WriteStringValue((string)v);
            else if (v is bool) w.WriteBooleanValue((bool)v);
            else if (v is char || v is Enum) w.WriteStringValue(v.ToString());
            else if (v is float || v is double) w.WriteNumberValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
            else if (v is decimal) w.WriteNumberValue((decimal)v);
            else if (v is IConvertible && !(v is DateTime)) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (v is IDictionary)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry de in (IDictionary)v)
                {
                    w.WritePropertyName(de.Key.ToString());
                    Write(w, de.Value);
                }
                w.WriteEndObject();
            }
            else if (v is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object x in (IEnumerable)v) Write(w, x);
                w.WriteEndArray();
            }
            else w.WriteStringValue(v.ToString());
        }
    }
}
