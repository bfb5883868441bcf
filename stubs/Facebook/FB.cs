// Stand-in for the Facebook Unity SDK 6.x (FB, FBResult, namespace Facebook): a plain local sign-in to the profile in stubs/Facebook/profile.json, no network; answers arrive at the next frame; the session is kept in the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate(FBResult result);
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod { GET, POST, DELETE }
    public enum OGActionType { Send, AskFor, Turn }

    public static class FbDebug
    {
        public static void Log(string msg) { UnityEngine.Debug.Log("[FB] " + msg); }
    }
}

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
    public Texture2D Texture { get; internal set; }
}

// Sign-in answers from the local profile; app requests live in
// Application.persistentDataPath/fb_requests.json (at first the profile's "requests"), a JSON array of
// {"id","to","from":{"id","name"},"data","message",...}; a request without "to" is for the profile.
public static class FB
{
    static Dictionary<string, object> profile; // id, name, first_name, friends: [{id, first_name, name}]

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = "";
    public static string AccessToken { get; private set; } = "";
    public static DateTime AccessTokenExpiresAt { get; private set; }

    // Init answers at the next frame; a session of an earlier run (fb_session in the data folder) is restored, as the SDK keeps its token.
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Engine.Later(() =>
        {
            IsInitialized = true;
            if (File.Exists(SessionPath())) SignIn();
            if (onInitComplete != null) onInitComplete();
        });
    }

    // The sign-in dialog answers at the next frame.
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Engine.Later(() => LoginNow(callback));
    }

    static void LoginNow(FacebookDelegate callback)
    {
        if (!SignIn())
        {
            Answer(callback, new FBResult(null, "No local Facebook profile in stubs/Facebook/profile.json"));
            return;
        }
        File.WriteAllText(SessionPath(), UserId);
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["is_logged_in"] = true;
        reply["user_id"] = UserId;
        reply["access_token"] = AccessToken;
        Answer(callback, new FBResult(Json.Serialize(reply)));
    }

    static bool SignIn()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Facebook", "profile.json");
        if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, "Facebook", "profile.json");
        profile = File.Exists(path) ? Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object> : null;
        if (profile == null || !profile.ContainsKey("id"))
        {
            profile = null;
            return false;
        }
        IsLoggedIn = true;
        UserId = Convert.ToString(profile["id"], CultureInfo.InvariantCulture);
        AccessToken = "local-token-" + UserId;
        AccessTokenExpiresAt = DateTime.UtcNow.AddDays(60);
        return true;
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = "";
        AccessToken = "";
        AccessTokenExpiresAt = DateTime.MinValue;
        File.Delete(SessionPath());
    }

    static string SessionPath()
    {
        return Path.Combine(Application.persistentDataPath, "fb_session");
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        if (!IsLoggedIn)
        {
            Answer(callback, new FBResult(null, "Not logged in to Facebook"));
            return;
        }
        string q = query ?? "";
        string args = "";
        int qm = q.IndexOf('?');
        if (qm >= 0) { args = q.Substring(qm + 1); q = q.Substring(0, qm); }
        List<string> parts = new List<string>(q.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        if (parts.Count > 0 && parts[0].Length > 1 && parts[0][0] == 'v' && char.IsDigit(parts[0][1]))
            parts.RemoveAt(0); // "v2.1/..."

        if (method == HttpMethod.GET && parts.Count == 2 && parts[1] == "picture")
        {
            FBResult pic = new FBResult("");
            pic.Texture = new Texture2D(ArgInt(args, "width", 50), ArgInt(args, "height", 50));
            Answer(callback, pic);
        }
        else if (method == HttpMethod.GET && parts.Count == 2 && parts[0] == "me" && parts[1] == "friends")
        {
            List<object> data = new List<object>();
            foreach (Dictionary<string, object> f in Friends())
            {
                Dictionary<string, object> e = new Dictionary<string, object>();
                e["id"] = Str(f, "id");
                e["first_name"] = Str(f, "first_name");
                data.Add(e);
            }
            Answer(callback, new FBResult(Json.Serialize(Wrap(data))));
        }
        else if (method == HttpMethod.GET && parts.Count == 2 && parts[0] == "me" && parts[1] == "apprequests")
        {
            List<object> data = new List<object>();
            foreach (Dictionary<string, object> r in LoadRequests())
            {
                string to = Str(r, "to");
                if (to == null || to == UserId) data.Add(r);
            }
            Answer(callback, new FBResult(Json.Serialize(Wrap(data))));
        }
        else if (method == HttpMethod.DELETE && parts.Count == 1)
        {
            List<Dictionary<string, object>> all = LoadRequests();
            int removed = all.RemoveAll(r => Str(r, "id") == parts[0] || Str(r, "request") == parts[0]);
            if (removed == 0)
            {
                Answer(callback, new FBResult(null, "Unknown request id " + parts[0]));
                return;
            }
            SaveRequests(all);
            Answer(callback, new FBResult("true"));
        }
        else
        {
            Answer(callback, new FBResult(null, "Unsupported Graph API call: " + method + " " + query));
        }
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        SendRequest(message, actionType, objectId, null, data, title, callback);
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
    {
        SendRequest(message, actionType, objectId, to, data, title, callback);
    }

    static void SendRequest(string message, OGActionType actionType, string objectId, string[] to, string data, string title, FacebookDelegate callback)
    {
        if (!IsLoggedIn)
        {
            Answer(callback, new FBResult(null, "Not logged in to Facebook"));
            return;
        }
        // With "to", those friends; otherwise (the friend picker) every friend.
        List<string> recipients = new List<string>();
        if (to != null && to.Length > 0)
        {
            foreach (string id in to)
                if (!string.IsNullOrEmpty(id)) recipients.Add(id);
        }
        else
        {
            foreach (Dictionary<string, object> f in Friends())
            {
                string id = Str(f, "id");
                if (id != null) recipients.Add(id);
            }
        }
        if (recipients.Count == 0)
        {
            Answer(callback, new FBResult("{\"cancelled\":true}"));
            return;
        }

        List<Dictionary<string, object>> all = LoadRequests();
        string requestId = DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
        while (all.Exists(r => Str(r, "request") == requestId)) requestId = (long.Parse(requestId) + 1).ToString(CultureInfo.InvariantCulture);
        Dictionary<string, object> from = new Dictionary<string, object>();
        from["id"] = UserId;
        from["name"] = Str(profile, "name");
        foreach (string id in recipients)
        {
            Dictionary<string, object> r = new Dictionary<string, object>();
            r["id"] = requestId + "_" + id;
            r["request"] = requestId;
            r["to"] = id;
            r["from"] = from;
            r["data"] = data;
            r["message"] = message;
            r["title"] = title;
            r["action_type"] = actionType.ToString();
            r["object_id"] = objectId;
            r["created_time"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss+0000", CultureInfo.InvariantCulture);
            all.Add(r);
        }
        SaveRequests(all);
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["request"] = requestId;
        reply["to"] = recipients;
        Answer(callback, new FBResult(Json.Serialize(reply)));
    }

    // Answers arrive at the next frame, as from the network.
    static void Answer(FacebookDelegate callback, FBResult result)
    {
        if (callback != null) Engine.Later(() => callback(result));
    }

    static Dictionary<string, object> Wrap(List<object> data)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["data"] = data;
        return d;
    }

    static List<Dictionary<string, object>> Friends()
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        List<object> friends = profile == null ? null : (profile.ContainsKey("friends") ? profile["friends"] as List<object> : null);
        if (friends != null)
            foreach (object f in friends)
                if (f is Dictionary<string, object>) list.Add((Dictionary<string, object>)f);
        return list;
    }

    static string RequestsPath()
    {
        return Path.Combine(Application.persistentDataPath, "fb_requests.json");
    }

    static List<Dictionary<string, object>> LoadRequests()
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        string path = RequestsPath();
        // Until the file exists, the profile's "requests": what friends sent before the first start.
        List<object> arr = File.Exists(path) ? Json.Deserialize(File.ReadAllText(path)) as List<object> : profile.GetValueOrDefault("requests") as List<object>;
        if (arr != null)
            foreach (object r in arr)
                if (r is Dictionary<string, object>) list.Add((Dictionary<string, object>)r);
        return list;
    }

    static void SaveRequests(List<Dictionary<string, object>> all)
    {
        File.WriteAllText(RequestsPath(), Json.Serialize(all));
    }

    static string Str(Dictionary<string, object> d, string key)
    {
        object v;
        if (d == null || !d.TryGetValue(key, out v) || v == null) return null;
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    static int ArgInt(string args, string name, int def)
    {
        foreach (string kv in args.Split('&'))
        {
            int eq = kv.IndexOf('=');
            int n;
            if (eq > 0 && kv.Substring(0, eq) == name && int.TryParse(kv.Substring(eq + 1), out n)) return n;
        }
        return def;
    }
}
