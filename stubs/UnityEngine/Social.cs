// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser: a local player who always signs in; achievement progress is recorded (SocialRecord) and printed by ShowAchievementsUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine
{
    // What Social.ReportProgress recorded: the highest progress per achievement id (Engine.Reset clears it).
    public static class SocialRecord
    {
        internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public static IReadOnlyDictionary<string, double> Progress { get { return progress; } }
    }

    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            double old;
            if (!SocialRecord.progress.TryGetValue(achievementID, out old) || progress > old)
                SocialRecord.progress[achievementID] = progress;
            if (callback != null) callback(true);
        }

        public static void ShowAchievementsUI()
        {
            foreach (KeyValuePair<string, double> kv in SocialRecord.progress)
                Debug.Log("Achievement " + kv.Key + ": " + kv.Value.ToString(CultureInfo.InvariantCulture) + "%");
        }
    }
}
