// Stand-in for the Parse Unity SDK 1.x (namespace Parse): ParseObject and ParseQuery<T>, saving, fetching and querying the local store; every task completes at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
        public string ObjectId { get; internal set; }

        public static ParseObject Create(string className)
        {
            return ParseStore.Build(className, null, null);
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        public object this[string key]
        {
            get { lock (fields) { object v; return fields.TryGetValue(key, out v) ? v : null; } }
            set { lock (fields) fields[key] = value; }
        }

        public bool ContainsKey(string key)
        {
            lock (fields) return fields.ContainsKey(key);
        }

        // A missing key gives default(T).
        public T Get<T>(string key)
        {
            return (T)ParseStore.ConvertTo(this[key], typeof(T));
        }

        public Task SaveAsync()
        {
            try
            {
                lock (ParseStore.Lock)
                {
                    JsonObject root = ParseStore.Load();
                    ParseStore.SaveInto(root, this);
                    ParseStore.Write(root);
                }
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        // Replaces the fields with the stored ones; faults when the object was never saved.
        public Task<ParseObject> FetchAsync()
        {
            lock (ParseStore.Lock)
            {
                JsonObject record = ObjectId == null ? null : ParseStore.Class(ParseStore.Load(), ClassName)[ObjectId] as JsonObject;
                if (record == null)
                    return Task.FromException<ParseObject>(new InvalidOperationException("Object not found: " + ClassName + " " + ObjectId));
                ParseStore.Fill(this, record);
                return Task.FromResult(this);
            }
        }

        internal Dictionary<string, object> FieldsCopy()
        {
            lock (fields) return new Dictionary<string, object>(fields);
        }

        internal void ReplaceFields(Dictionary<string, object> values)
        {
            lock (fields)
            {
                fields.Clear();
                foreach (KeyValuePair<string, object> kv in values) fields[kv.Key] = kv.Value;
            }
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        readonly List<Func<Dictionary<string, object>, bool>> filters = new List<Func<Dictionary<string, object>, bool>>();
        string orderKey;
        int limit = -1;

        internal ParseQuery(string className)
        {
            this.className = className;
        }

        ParseQuery<T> Copy()
        {
            ParseQuery<T> q = new ParseQuery<T>(className);
            q.filters.AddRange(filters);
            q.orderKey = orderKey;
            q.limit = limit;
            return q;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            ParseQuery<T> q = Copy();
            q.filters.Add(f => Matches(Field(f, key), value));
            return q;
        }

        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
        {
            List<TIn> wanted = new List<TIn>(values);
            ParseQuery<T> q = Copy();
            q.filters.Add(f => wanted.Exists(w => Matches(Field(f, key), w)));
            return q;
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            ParseQuery<T> q = Copy();
            q.orderKey = key;
            return q;
        }

        public ParseQuery<T> Limit(int count)
        {
            ParseQuery<T> q = Copy();
            q.limit = count;
            return q;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Run());
        }

        // Faults when nothing matches, as the SDK does.
        public Task<T> FirstAsync()
        {
            List<T> found = Run();
            if (found.Count == 0) return Task.FromException<T>(new InvalidOperationException("No results matched the query."));
            return Task.FromResult(found[0]);
        }

        List<T> Run()
        {
            List<KeyValuePair<T, Dictionary<string, object>>> hits = new List<KeyValuePair<T, Dictionary<string, object>>>();
            lock (ParseStore.Lock)
            {
                foreach (KeyValuePair<string, JsonNode> kv in ParseStore.Class(ParseStore.Load(), className))
                {
                    T obj = (T)ParseStore.Build(className, kv.Key, kv.Value as JsonObject);
                    Dictionary<string, object> f = obj.FieldsCopy();
                    if (filters.TrueForAll(m => m(f))) hits.Add(new KeyValuePair<T, Dictionary<string, object>>(obj, f));
                }
            }
            if (orderKey != null)
                hits.Sort((a, b) => Compare(Field(b.Value, orderKey), Field(a.Value, orderKey)));
            List<T> result = new List<T>();
            foreach (KeyValuePair<T, Dictionary<string, object>> h in hits)
                if (limit < 0 || result.Count < limit) result.Add(h.Key);
            return result;
        }

        static object Field(Dictionary<string, object> f, string key)
        {
            object v;
            return f.TryGetValue(key, out v) ? v : null;
        }

        // Equality as Parse does it: numbers by value, pointers by objectId, an array field matches
        // when one of its elements does.
        static bool Matches(object stored, object wanted)
        {
            if (stored is List<object>)
                return ((List<object>)stored).Exists(x => Matches(x, wanted));
            if (stored == null || wanted == null) return stored == null && wanted == null;
            if (IsNumber(stored) && IsNumber(wanted))
                return Convert.ToDouble(stored, CultureInfo.InvariantCulture) == Convert.ToDouble(wanted, CultureInfo.InvariantCulture);
            if (stored is ParseObject && wanted is ParseObject)
                return ((ParseObject)stored).ObjectId == ((ParseObject)wanted).ObjectId;
            return stored.Equals(wanted);
        }

        static bool IsNumber(object v)
        {
            return v != null && (v.GetType().IsPrimitive && !(v is bool) && !(v is char) || v is decimal);
        }

        // Missing values sort before any value (so last when descending).
        static int Compare(object a, object b)
        {
            if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}
