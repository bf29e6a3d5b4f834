// Stand-in for the Unity engine: objects, game objects, components and their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Host.destroyQueue.Add(Tuple.Create(obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindAll(typeof(T)).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T)).Cast<T>().ToArray(); }
        internal static IEnumerable<Object> FindAll(Type type, bool inactive = false)
        {
            foreach (GameObject go in Host.objects.ToList())
            {
                if (go.destroyed || !(inactive || go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            // Fields are copied by reference once all copies exist, so a List or other collection
            // field of a game script ends up shared by original and clone, unlike Unity, which
            // serializes and rebuilds it; only references into the copied tree and Object elements
            // of arrays are redirected.
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) Remap((Component)pair.Key, (Component)pair.Value, map);
            copy.SetActive(source.activeSelf);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parentInternal = parent;
            if (parent != null) parent.children.Add(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            go.activeSelf = parent != null && source.activeSelf;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = f.GetValue(from);
                    if (engine && (v is Events.UnityEvent || (v is ICollection && !(v is Array)))) continue;
                    Object o = v as Object;
                    if (!(o is null) && map.ContainsKey(o)) v = map[o];
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++) { var e = arr.GetValue(i) as Object; if (!(e is null) && map.ContainsKey(e)) arr.SetValue(map[e], i); }
                        v = arr;
                    }
                    f.SetValue(to, v);
                }
            if (from is Behaviour) ((Behaviour)to).enabledInternal = ((Behaviour)from).enabledInternal;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            if (value) Activate(); else Deactivate();
        }

        internal void Activate()
        {
            foreach (Component c in components.ToList())
            {
                var b = c as MonoBehaviour;
                if (b is null || b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                if (b.enabledInternal && activeInHierarchy) b.Call("OnEnable");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToList())
            {
                var b = c as MonoBehaviour;
                if (b is null) continue;
                b.StopAllCoroutines();
                if (b.enabledInternal) b.Call("OnDisable");
            }
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (!(b is null) && activeInHierarchy) { b.awoken = true; b.Call("Awake"); b.Call("OnEnable"); }
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed); }
        /// <summary>
        /// Walks up without checking whether objects are active, whereas Unity's default skips
        /// components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool inactive)
        {
            if (!inactive && !activeInHierarchy) return;
            list.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list, inactive);
        }

        /// <summary>
        /// A method that no behaviour defines is skipped silently, unlike Unity, whose default
        /// options log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledInternal = true;
        public bool enabled
        {
            get { return enabledInternal; }
            set
            {
                if (enabledInternal == value) return;
                enabledInternal = value;
                var b = this as MonoBehaviour;
                if (!(b is null) && b.awoken && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public static void print(object message) { Debug.Log(message); }

        internal static MethodInfo Find(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        internal object Call(string name, object arg = null)
        {
            MethodInfo m = Find(GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Call(methodName), methodName); }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because " + name + " is inactive"); return null; }
            var c = new Coroutine { owner = this, methodName = methodName };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName)
        {
            if (methodName == null) return;
            foreach (Coroutine c in Host.coroutines) if (c.owner == (object)this && c.methodName == methodName) c.done = true;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == (object)this) c.done = true; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Takes a single type, whereas Unity's attribute also has constructors for two and three
        /// types.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class ScriptableObject : Object { }
}
