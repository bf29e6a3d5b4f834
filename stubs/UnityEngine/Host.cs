// Stand-in for the Unity engine: the host's part (frames, scenes, reset), time, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Tuple<Object, float>> destroyQueue = new List<Tuple<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static long phase;
        internal static string sceneToLoad;
        internal static AsyncOperation loading;

        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static List<Touch> Touches = new List<Touch>();
        public static bool MouseButtonUp;

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                        if (!b.destroyed && b.enabledInternal) yield return b;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.enabledInternal && b.gameObject.activeInHierarchy) b.Call(message);
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            phase++;
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.wait != null && ready(c)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        public static void Frame()
        {
            frame++;
            // Every frame advances by fixedDeltaTime × timeScale, which is 0.02 s at scale 1,
            // whereas Unity measures the real time between frames.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && !b.destroyed && b.enabledInternal) { b.started = true; b.Call("Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame while timeScale is above zero; Unity
                // runs it once for each fixed step that fits in the frame, which can be none or
                // several.
                Send("FixedUpdate");
                Resume(c => c.wait is WaitForFixedUpdate && c.frame < frame);
            }
            Send("Update");
            Resume(c => c.frame < frame && (c.wait == Coroutine.Null || (c.wait is WaitForSeconds && Time.time >= c.until - 1e-5f)));
            Send("OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame && c.stamp < phase);
            // An async load takes two frames whatever the scene: progress jumps to 0.9 at the
            // first frame end after the call, and the scene is built at the next one, while in
            // Unity it takes as long as the load does.
            if (loading != null) { if (loading.progress < 0.9f) loading.progress = 0.9f; else { sceneToLoad = loading.name; loading.isDone = true; loading.progress = 1; loading = null; } }
            if (sceneToLoad != null) Load();
            foreach (var d in destroyQueue.Where(d => Time.time >= d.Item2 - 1e-5f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Item1);
            }
            MouseButtonUp = false;
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 1e-4f;
            while (Time.time < end) Frame();
        }

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            SceneManager.active = name;
            Action build;
            if (Scenes.TryGetValue(name, out build)) build();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
            frame = 0; sceneToLoad = null; loading = null; SceneManager.active = ""; Scenes.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Screen.width = 1280; Screen.height = 720; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Input.mousePosition = Vector3.zero; Input.acceleration = Vector3.zero;
            Keys.Clear(); Touches.Clear(); MouseButtonUp = false;
            AudioListener.volume = 1;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                var b = c as MonoBehaviour;
                if (!(b is null))
                {
                    b.StopAllCoroutines();
                    if (b.enabledInternal && b.gameObject.activeInHierarchy) b.Call("OnDisable");
                    if (b.awoken) b.Call("OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) go.Deactivate();
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) b.Call("OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
    }

    public class YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly object Null = new object();
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal long stamp;
        internal float until;
        internal bool done;
        List<Coroutine> waiters = new List<Coroutine>();

        internal void Step()
        {
            wait = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; stack.Clear(); }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    foreach (Coroutine w in waiters) if (!w.done) w.Step();
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                var other = y as Coroutine;
                if (other != null) { if (other.done) continue; other.waiters.Add(this); wait = other; return; }
                wait = y ?? Null;
                frame = Host.frame;
                stamp = Host.phase;
                if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string name;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string sceneName) { Host.sceneToLoad = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.loading = new AsyncOperation { name = sceneName };
        }
    }
}
