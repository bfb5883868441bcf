// Stand-in for the Parse server behind the Parse Unity SDK: a local JSON store (parse_store.json under Application.persistentDataPath, at first stubs/Parse/store.json) and the REST sign-up call, no network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Parse
{
    // File shape: {"currentSessionToken": token|null, "currentInstallationId": id|null,
    //              "classes": {className: {objectId: {field: value, ...}}}}.
    // A field holding a ParseObject is stored as {"__type":"Pointer","className":..,"objectId":..};
    // user records also hold "sessionToken" (not a visible field), like "createdAt"/"updatedAt".
    internal static class ParseStore
    {
        internal static readonly object Lock = new object();
        static readonly string[] Reserved = { "objectId", "sessionToken", "createdAt", "updatedAt" };

        internal static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, "parse_store.json");
        }

        // Until the store file exists, the server holds stubs/Parse/store.json (other players: the friends).
        internal static JsonObject Load()
        {
            string path = FilePath();
            if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, "stubs", "Parse", "store.json");
            if (File.Exists(path))
            {
                try
                {
                    JsonObject root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
                    if (root != null) return root;
                }
                catch (JsonException e)
                {
                    UnityEngine.Debug.LogError("Parse store " + path + " is not JSON: " + e.Message);
                }
            }
            return new JsonObject();
        }

        internal static void Write(JsonObject root)
        {
            File.WriteAllText(FilePath(), root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static JsonObject Class(JsonObject root, string className)
        {
            JsonObject classes = root["classes"] as JsonObject;
            if (classes == null) root["classes"] = classes = new JsonObject();
            JsonObject cls = classes[className] as JsonObject;
            if (cls == null) classes[className] = cls = new JsonObject();
            return cls;
        }

        internal static string Str(JsonNode n)
        {
            JsonValue v = n as JsonValue;
            return v != null && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null;
        }

        internal static string NewId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] id = new char[10];
            for (int i = 0; i < id.Length; i++) id[i] = chars[System.Random.Shared.Next(chars.Length)];
            return new string(id);
        }

        internal static string NewSessionToken()
        {
            return "r:" + Guid.NewGuid().ToString("N");
        }

        internal static string Now()
        {
            return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
        }

        // A ParseObject of the right kind for the class, filled from a stored record (null: a bare pointer).
        internal static ParseObject Build(string className, string objectId, JsonObject record)
        {
            ParseObject obj;
            if (className == "_User") obj = new ParseUser();
            else if (className == "_Installation") obj = new ParseInstallation();
            else obj = new ParseObject(className);
            obj.ObjectId = objectId;
            if (record != null) Fill(obj, record);
            return obj;
        }

        internal static void Fill(ParseObject obj, JsonObject record)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            foreach (KeyValuePair<string, JsonNode> kv in record)
                if (Array.IndexOf(Reserved, kv.Key) < 0) fields[kv.Key] = FromJson(kv.Value);
            obj.ReplaceFields(fields);
            ParseUser user = obj as ParseUser;
            if (user != null) user.SessionToken = Str(record["sessionToken"]);
        }

        // Writes the object's fields into its record (creating it, with a new objectId, when new).
        internal static void SaveInto(JsonObject root, ParseObject obj)
        {
            JsonObject cls = Class(root, obj.ClassName);
            if (obj.ObjectId == null) obj.ObjectId = NewId();
            JsonObject record = cls[obj.ObjectId] as JsonObject;
            if (record == null)
            {
                cls[obj.ObjectId] = record = new JsonObject();
                record["createdAt"] = Now();
            }
            foreach (KeyValuePair<string, object> kv in obj.FieldsCopy())
                record[kv.Key] = ToJson(root, kv.Value);
            record["updatedAt"] = Now();
            if (obj is ParseInstallation) root["currentInstallationId"] = obj.ObjectId;
        }

        internal static JsonNode ToJson(JsonObject root, object v)
        {
            if (v == null) return null;
            if (v is string) return JsonValue.Create((string)v);
            if (v is bool) return JsonValue.Create((bool)v);
            if (v is float || v is double) return JsonValue.Create(Convert.ToDouble(v, CultureInfo.InvariantCulture));
            if (v.GetType().IsPrimitive) return JsonValue.Create(Convert.ToInt64(v, CultureInfo.InvariantCulture));
            ParseObject po = v as ParseObject;
            if (po != null)
            {
                if (po.ObjectId == null) SaveInto(root, po);
                JsonObject ptr = new JsonObject();
                ptr["__type"] = "Pointer";
                ptr["className"] = po.ClassName;
                ptr["objectId"] = po.ObjectId;
                return ptr;
            }
            if (v is IDictionary)
            {
                JsonObject o = new JsonObject();
                foreach (DictionaryEntry de in (IDictionary)v) o[de.Key.ToString()] = ToJson(root, de.Value);
                return o;
            }
            if (v is IEnumerable)
            {
                JsonArray a = new JsonArray();
                foreach (object x in (IEnumerable)v) a.Add(ToJson(root, x));
                return a;
            }
            return JsonValue.Create(v.ToString());
        }

        // Objects become Dictionary<string,object> (pointers a bare ParseObject), arrays List<object>,
        // whole numbers long, other numbers double.
        internal static object FromJson(JsonNode n)
        {
            if (n == null) return null;
            JsonObject o = n as JsonObject;
            if (o != null)
            {
                if (Str(o["__type"]) == "Pointer")
                    return Build(Str(o["className"]), Str(o["objectId"]), null);
                Dictionary<string, object> d = new Dictionary<string, object>();
                foreach (KeyValuePair<string, JsonNode> kv in o) d[kv.Key] = FromJson(kv.Value);
                return d;
            }
            JsonArray a = n as JsonArray;
            if (a != null)
            {
                List<object> l = new List<object>();
                foreach (JsonNode x in a) l.Add(FromJson(x));
                return l;
            }
            JsonValue v = (JsonValue)n;
            switch (v.GetValueKind())
            {
                case JsonValueKind.String: return v.GetValue<string>();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    long l;
                    if (v.TryGetValue<long>(out l)) return l;
                    return v.GetValue<double>();
                default: return null;
            }
        }

        // Converts a stored value to the type asked for: numbers between numeric types, lists
        // element by element (Get<IList<int>> from a stored array).
        internal static object ConvertTo(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t.IsPrimitive || t == typeof(string))
                return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            Type[] args = t.IsGenericType ? t.GetGenericArguments() : Type.EmptyTypes;
            if (v is IEnumerable && args.Length == 1)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args[0]));
                foreach (object x in (IEnumerable)v) list.Add(ConvertTo(x, args[0]));
                if (t.IsInstanceOfType(list)) return list;
            }
            return v; // the caller's cast reports the mismatch
        }

#pragma warning disable CA2255 // the stand-ins' assembly registers its own WWW handler
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void RegisterRestHandler()
        {
            WWW.RegisterHandler("https://api.parse.com/1/users", SignUp);
        }

        // POST /1/users with {"authData":{"anonymous":{"id":..}}}: creates (or finds) that anonymous
        // user, gives it a session token, and answers {"objectId","username","sessionToken","createdAt"}.
        static string SignUp(string url, byte[] postData, Dictionary<string, string> headers)
        {
            if (postData == null) throw new InvalidOperationException("400 Bad Request: only sign-up (POST) is served here");
            JsonNode body = JsonNode.Parse(Encoding.UTF8.GetString(postData));
            JsonNode authData = body == null ? null : body["authData"];
            string anonId = authData == null || authData["anonymous"] == null ? null : Str(authData["anonymous"]["id"]);
            if (anonId == null) throw new InvalidOperationException("400 Bad Request: authData.anonymous.id missing");

            lock (Lock)
            {
                JsonObject root = Load();
                JsonObject users = Class(root, "_User");
                string objectId = null;
                foreach (KeyValuePair<string, JsonNode> kv in users)
                {
                    JsonNode a = kv.Value["authData"];
                    if (a != null && a["anonymous"] != null && Str(a["anonymous"]["id"]) == anonId) objectId = kv.Key;
                }
                if (objectId == null)
                {
                    objectId = NewId();
                    JsonObject rec = new JsonObject();
                    rec["username"] = NewId() + NewId();
                    rec["authData"] = authData.DeepClone();
                    rec["createdAt"] = Now();
                    rec["updatedAt"] = Now();
                    users[objectId] = rec;
                }
                JsonObject record = (JsonObject)users[objectId];
                if (Str(record["sessionToken"]) == null) record["sessionToken"] = NewSessionToken();
                Write(root);

                JsonObject reply = new JsonObject();
                reply["objectId"] = objectId;
                reply["username"] = Str(record["username"]);
                reply["sessionToken"] = Str(record["sessionToken"]);
                reply["createdAt"] = Str(record["createdAt"]);
                return reply.ToJsonString();
            }
        }
    }
}
