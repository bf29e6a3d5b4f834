// Stand-in for the level-manager asset: levels from the game's configuration, their order and groups, and loading.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
    public class MadLevelEntry
    {
        public string name, group, arguments;
        public MadLevel.Type type;
    }

    public static class MadLevel
    {
        public enum Type { Level, Other }

        public const string defaultGroupName = "Default";
        static MadLevelEntry[] levels;
        static MadLevelEntry current;

        public static string currentLevelName { get { return current == null ? null : current.name; } }
        public static string currentGroupName { get { return current == null ? null : current.group; } }
        public static string arguments { get { return current == null ? null : current.arguments; } }

        static MadLevelEntry[] Levels
        {
            get
            {
                if (levels == null) Configure(Resources.Load<TextAsset>("LevelsConfig").text);
                return levels;
            }
        }

        // Lines of "name,type,group,arguments"; a test may hand in its own.
        public static void Configure(string config)
        {
            levels = config.Split('\n').Where(l => l.Trim() != "").Select(l => l.Trim().Split(',')).Select(p => new MadLevelEntry
            {
                name = p[0], type = (Type)System.Enum.Parse(typeof(Type), p[1]), group = p[2], arguments = p.Length > 3 ? p[3] : ""
            }).ToArray();
        }

        internal static MadLevelEntry Find(string name) { return Levels.FirstOrDefault(l => l.name == name); }
        static int Index { get { return System.Array.IndexOf(Levels, current); } }

        static void Select(string name) { current = Find(name) ?? new MadLevelEntry { name = name, group = defaultGroupName }; }

        public static void LoadLevelByName(string name) { Select(name); SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelByNameAsync(string name) { Select(name); return SceneManager.LoadSceneAsync(name); }
        public static AsyncOperation LoadNextAsync() { return LoadLevelByNameAsync(Levels[Index + 1].name); }
        public static AsyncOperation LoadPreviousAsync(Type type)
        {
            return LoadLevelByNameAsync(Levels.Take(Index).Last(l => l.type == type).name);
        }
        public static void ReloadCurrent() { LoadLevelByName(currentLevelName); }
        public static AsyncOperation ReloadCurrentAsync() { return LoadLevelByNameAsync(currentLevelName); }
        public static bool HasNext(Type type) { return Levels.Skip(Index + 1).Any(l => l.type == type); }
        public static string[] GetAllLevelNames(Type type, string group)
        {
            return Levels.Where(l => l.type == type && l.group == group).Select(l => l.name).ToArray();
        }
    }
}
