// Stand-in for the level-manager asset: the player's profile (level booleans, completed, locked), kept through PlayerPrefs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevelProfile
    {
        const string Key = "profile";

        static Dictionary<string, string> Load()
        {
            return PlayerPrefs.GetString(Key).Split(';').Where(e => e != "").Select(e => e.Split('=')).ToDictionary(e => e[0], e => e[1]);
        }

        static string Get(string level, string property, string defaultValue)
        {
            string v;
            return Load().TryGetValue(level + "|" + property, out v) ? v : defaultValue;
        }

        static void Set(string level, string property, string value)
        {
            var profile = Load();
            profile[level + "|" + property] = value;
            PlayerPrefs.SetString(Key, string.Join(";", profile.Select(e => e.Key + "=" + e.Value)));
        }

        public static bool GetLevelBoolean(string level, string property) { return Get(level, "bool:" + property, "0") == "1"; }
        public static void SetLevelBoolean(string level, string property, bool value) { Set(level, "bool:" + property, value ? "1" : "0"); }
        public static bool IsCompleted(string level) { return Get(level, "completed", "0") == "1"; }
        public static void SetCompleted(string level, bool value) { Set(level, "completed", value ? "1" : "0"); }
        public static bool IsLocked(string level) { return Get(level, "locked", "1") == "1"; }
        public static void SetLocked(string level, bool value) { Set(level, "locked", value ? "1" : "0"); }
        public static void Reset() { PlayerPrefs.SetString(Key, ""); }
    }
}
