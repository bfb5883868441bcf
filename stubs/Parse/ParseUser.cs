// Stand-in for the Parse Unity SDK 1.x users and services (ParseUser, ParseInstallation, ParseFacebookUtils, ParseAnalytics) on the local store; the current user's session token is kept in the store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseUser : ParseObject
    {
        static ParseUser current;
        static string currentPath;

        public ParseUser() : base("_User")
        {
        }

        // Non-public on purpose: the game reads it by reflection (ParseExtensions.GetSessionToken).
        internal string SessionToken { get; set; }

        // The user whose session token the store holds as current, the same object on each call.
        public static ParseUser CurrentUser
        {
            get
            {
                lock (ParseStore.Lock)
                {
                    JsonObject root = ParseStore.Load();
                    string token = ParseStore.Str(root["currentSessionToken"]);
                    if (token == null) return current = null;
                    if (current != null && currentPath == ParseStore.FilePath() && current.SessionToken == token) return current;
                    return MakeCurrent(root, FindBySessionToken(root, token), false);
                }
            }
        }

        public static ParseQuery<ParseUser> Query
        {
            get { return new ParseQuery<ParseUser>("_User"); }
        }

        public static void LogOut()
        {
            lock (ParseStore.Lock)
            {
                JsonObject root = ParseStore.Load();
                root["currentSessionToken"] = null;
                ParseStore.Write(root);
                current = null;
            }
        }

        public static Task<ParseUser> BecomeAsync(string sessionToken)
        {
            lock (ParseStore.Lock)
            {
                JsonObject root = ParseStore.Load();
                string id = sessionToken == null ? null : FindBySessionToken(root, sessionToken);
                if (id == null) return Task.FromException<ParseUser>(new InvalidOperationException("Invalid session token."));
                return Task.FromResult(MakeCurrent(root, id, true));
            }
        }

        internal static string FindBySessionToken(JsonObject root, string token)
        {
            foreach (KeyValuePair<string, JsonNode> kv in ParseStore.Class(root, "_User"))
                if (ParseStore.Str(kv.Value["sessionToken"]) == token) return kv.Key;
            return null;
        }

        // Makes the stored user current (and records its token as current in the store when asked).
        internal static ParseUser MakeCurrent(JsonObject root, string objectId, bool write)
        {
            if (objectId == null) return current = null;
            JsonObject record = (JsonObject)ParseStore.Class(root, "_User")[objectId];
            if (write)
            {
                root["currentSessionToken"] = ParseStore.Str(record["sessionToken"]);
                ParseStore.Write(root);
            }
            current = (ParseUser)ParseStore.Build("_User", objectId, record);
            currentPath = ParseStore.FilePath();
            return current;
        }
    }

    public class ParseInstallation : ParseObject
    {
        static ParseInstallation current;
        static string currentPath;

        internal ParseInstallation() : base("_Installation")
        {
        }

        // This device's installation: the stored one once saved, else a new one (installationId set).
        public static ParseInstallation CurrentInstallation
        {
            get
            {
                lock (ParseStore.Lock)
                {
                    JsonObject root = ParseStore.Load();
                    string id = ParseStore.Str(root["currentInstallationId"]);
                    if (current != null && currentPath == ParseStore.FilePath() && current.ObjectId == id) return current;
                    JsonObject record = id == null ? null : ParseStore.Class(root, "_Installation")[id] as JsonObject;
                    if (record != null)
                        current = (ParseInstallation)ParseStore.Build("_Installation", id, record);
                    else
                    {
                        current = new ParseInstallation();
                        current["installationId"] = Guid.NewGuid().ToString();
                    }
                    currentPath = ParseStore.FilePath();
                    return current;
                }
            }
        }
    }

    public static class ParseFacebookUtils
    {
        public static bool IsLinked(ParseUser user)
        {
            IDictionary authData = user == null ? null : user["authData"] as IDictionary;
            return authData != null && authData.Contains("facebook");
        }

        // Finds the user whose authData.facebook.id matches (or creates one), gives it a session
        // token and makes it current.
        public static Task<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
        {
            lock (ParseStore.Lock)
            {
                JsonObject root = ParseStore.Load();
                JsonObject users = ParseStore.Class(root, "_User");
                string objectId = null;
                foreach (KeyValuePair<string, JsonNode> kv in users)
                {
                    JsonNode fb = kv.Value["authData"] == null ? null : kv.Value["authData"]["facebook"];
                    if (fb != null && ParseStore.Str(fb["id"]) == facebookId) objectId = kv.Key;
                }
                if (objectId == null)
                {
                    objectId = ParseStore.NewId();
                    JsonObject rec = new JsonObject();
                    rec["username"] = ParseStore.NewId() + ParseStore.NewId();
                    rec["authData"] = new JsonObject();
                    rec["createdAt"] = ParseStore.Now();
                    users[objectId] = rec;
                }
                JsonObject record = (JsonObject)users[objectId];
                JsonObject facebook = new JsonObject();
                facebook["id"] = facebookId;
                facebook["access_token"] = accessToken;
                facebook["expiration_date"] = expiration.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                JsonObject authData = record["authData"] as JsonObject;
                if (authData == null) record["authData"] = authData = new JsonObject();
                authData["facebook"] = facebook;
                if (ParseStore.Str(record["sessionToken"]) == null) record["sessionToken"] = ParseStore.NewSessionToken();
                record["updatedAt"] = ParseStore.Now();
                return Task.FromResult(ParseUser.MakeCurrent(root, objectId, true));
            }
        }
    }

    public static class ParseAnalytics
    {
        // Recorded as an object of class "_Event": {name, dimensions, at}.
        public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions)
        {
            ParseObject e = new ParseObject("_Event");
            e["name"] = name;
            Dictionary<string, object> dims = new Dictionary<string, object>();
            if (dimensions != null)
                foreach (KeyValuePair<string, string> kv in dimensions) dims[kv.Key] = kv.Value;
            e["dimensions"] = dims;
            e["at"] = ParseStore.Now();
            return e.SaveAsync();
        }
    }
}
