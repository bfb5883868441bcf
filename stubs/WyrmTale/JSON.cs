// Stand-in for WyrmTale's JSON class (namespace WyrmTale): a JSON object as a field dictionary, parsing and writing real JSON through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace WyrmTale
{
    // Parsed values: nested objects are JSON, arrays object[], whole numbers long, other numbers
    // double, then string, bool or null.
    public class JSON
    {
        public Dictionary<string, object> fields = new Dictionary<string, object>();

        public object this[string fieldName]
        {
            get { object v; return fields.TryGetValue(fieldName, out v) ? v : null; }
            set { fields[fieldName] = value; }
        }

        // Get: compact JSON text. Set: replaces the fields with the parsed object (text that is
        // not a JSON object leaves no fields and logs an error).
        public string serialized
        {
            get { return Write(false); }
            set
            {
                fields.Clear();
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(value ?? ""))
                    {
                        JSON parsed = FromElement(doc.RootElement) as JSON;
                        if (parsed != null)
                            foreach (KeyValuePair<string, object> kv in parsed.fields) fields[kv.Key] = kv.Value;
                        else UnityEngine.Debug.LogError("JSON: text is not a JSON object");
                    }
                }
                catch (JsonException e)
                {
                    UnityEngine.Debug.LogError("JSON: cannot parse text: " + e.Message);
                }
            }
        }

        public string formatted
        {
            get { return Write(true); }
        }

        public override string ToString()
        {
            return serialized;
        }

        // The array in that field with its elements as T (elements of another type are left out);
        // empty when the field is missing or not an array.
        public T[] ToArray<T>(string fieldName)
        {
            List<T> list = new List<T>();
            IEnumerable values = this[fieldName] as IEnumerable;
            if (values != null && !(values is string))
                foreach (object v in values)
                {
                    if (v is T) list.Add((T)v);
                    else if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
                        list.Add((T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture));
                }
            return list.ToArray();
        }

        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSON o = new JSON();
                    foreach (JsonProperty p in e.EnumerateObject()) o.fields[p.Name] = FromElement(p.Value);
                    return o;
                case JsonValueKind.Array:
                    List<object> a = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) a.Add(FromElement(x));
                    return a.ToArray();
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

        string Write(bool indented)
        {
            MemoryStream ms = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = indented }))
                WriteValue(w, this);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void WriteValue(Utf8JsonWriter w, object v)
        {
            if (v == null) w.WriteNullValue();
            else if (v is JSON) WriteObject(w, ((JSON)v).fields);
            else if (v is string) w.WriteStringValue((string)v);
            else if (v is bool) w.WriteBooleanValue((bool)v);
            else if (v is char || v is Enum) w.WriteStringValue(v.ToString());
            else if (v is float || v is double) w.WriteNumberValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
            else if (v is decimal) w.WriteNumberValue((decimal)v);
            else if (v.GetType().IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            else if (v is IDictionary)
            {
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (DictionaryEntry de in (IDictionary)v) d[de.Key.ToString()] = de.Value;
                WriteObject(w, d);
            }
            else if (v is IEnumerable)
            {
                w.WriteStartArray();
                foreach (object x in (IEnumerable)v) WriteValue(w, x);
                w.WriteEndArray();
            }
            else w.WriteStringValue(v.ToString());
        }

        static void WriteObject(Utf8JsonWriter w, Dictionary<string, object> d)
        {
            w.WriteStartObject();
            foreach (KeyValuePair<string, object> kv in d)
            {
                w.WritePropertyName(kv.Key);
                WriteValue(w, kv.Value);
            }
            w.WriteEndObject();
        }
    }
}
