// The game's own Facebook helper: Graph API picture paths and profile parsing.
using System;
using System.Collections.Generic;
using System.Globalization;
using Facebook.MiniJSON;

public static class FacebookUtils
{
	// e.g. ("me", 128, 128) gives "/me/picture?width=128&height=128"; a type adds "&type=<type>".
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		List<string> args = new List<string>();
		if (width.HasValue) args.Add("width=" + width.Value);
		if (height.HasValue) args.Add("height=" + height.Value);
		if (!string.IsNullOrEmpty(type)) args.Add("type=" + type);
		string url = "/" + facebookID + "/picture";
		if (args.Count > 0) url += "?" + string.Join("&", args.ToArray());
		return url;
	}

	// The top-level fields of a Graph API profile reply ("id", "name", "first_name"...) as strings;
	// nested objects and arrays are left out. Empty for text that is not a JSON object.
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;
		if (json == null) return profile;
		foreach (KeyValuePair<string, object> kv in json)
		{
			if (kv.Value == null || kv.Value is IDictionary<string, object> || kv.Value is List<object>) continue;
			profile[kv.Key] = kv.Value is bool ? ((bool)kv.Value ? "true" : "false") : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
		}
		return profile;
	}
}
