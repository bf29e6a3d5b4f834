// Stand-in for the Unity engine: input, UI, application, log, player prefs and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum KeyCode { None, LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static int touchCount { get { return Host.Touches.Count; } }
        public static Touch GetTouch(int index) { return Host.Touches[index]; }
        public static bool GetKey(KeyCode key) { return Host.Keys.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Host.MouseButtonUp; }
    }

    public enum SystemLanguage { Belarusian, English, Russian }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Picks the language from the LANG environment variable, falling back to English,
                // whereas Unity asks the operating system.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("ru") ? SystemLanguage.Russian : lang.StartsWith("be") ? SystemLanguage.Belarusian : SystemLanguage.English;
            }
        }
        /// <summary>
        /// Only prints the address, whereas Unity hands it to the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return prefs;
            }
        }
        public static string GetString(string key, string defaultValue = "") { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Rewrites the whole tab-separated file on every set, whereas Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static string Dir(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path); }

        public static T Load<T>(string path) where T : Object
        {
            // Only TextAsset loads, from a .txt file, and any other type gives null, though Unity
            // loads many asset types.
            string f = Dir(path) + ".txt";
            return File.Exists(f) && typeof(T) == typeof(TextAsset) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(f) } : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(Dir(path))) return new T[0];
            return Directory.GetFiles(Dir(path), "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                byte[] b = File.ReadAllBytes(f);
                var tex = new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) { name = Path.GetFileNameWithoutExtension(f) };
                return (T)(Object)Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }).ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            Object[] found = Object.FindAll(type, true).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }
    public class Image : Graphic { }
    public class Text : Graphic { public string text; }
    public class Slider : Behaviour { public float value; }
    public class GridLayoutGroup : Behaviour { }

    public class InputField : Behaviour
    {
        public string text = "";
        public Graphic placeholder;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Graphic targetGraphic;
    }
}

namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }
}
