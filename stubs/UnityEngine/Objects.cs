// Stand-in for UnityEngine's Object, Component, Behaviour, MonoBehaviour, GameObject (own code, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        internal string _name = "";
        internal bool _destroyed;
        readonly int id = ++nextId;
        public virtual string name { get { return _name; } set { _name = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !this; }
        public override int GetHashCode() { return id; }
        static bool IsNull(Object o) { return (object)o == null || o._destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            // Marks the root of whatever hierarchy the object sits in, unlike Unity, which only
            // accepts root objects (or their components) and warns for a child.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            var r = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.comps) if (t.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, onEnabled;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }
        public override string name { get { return go != null ? go.name : _name; } set { if (go != null) go.name = value; else _name = value; } }
        /// <summary>
        /// Only a setter exists here, unlike Unity, where Component.tag can also be read.
        /// </summary>
        public string tag { set { go.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; if (go != null) Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
        public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1); }
        public void InvokeRepeating(string method, float time, float rate) { Engine.AddInvoke(this, method, time, rate); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            object r = Engine.Invoke(this, method, value, true);
            return r is IEnumerator ? Engine.StartRoutine(this, (IEnumerator)r, method) : null;
        }
        public void StopCoroutine(string method) { foreach (Coroutine c in Engine.routines.ToArray()) if (c.owner == this && c.method == method) c.Stop(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool _activeSelf = true, wasActive, isAsset, keepOnLoad, isResource;
        /// <summary>Blank stand-in object: child and component lookups create what is asked for.</summary>
        public bool isPlaceholder;
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            _name = name; isAsset = asset;
            transform = new Transform(); transform.go = this; comps.Add(transform); transform.awoken = true;
            if (!asset) { Engine.objects.Add(this); wasActive = true; }
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return !isAsset && !_destroyed && _activeSelf && (transform.parent == null || transform.parent.go.activeInHierarchy); } }
        public void SetActive(bool value) { if (_activeSelf == value) return; _activeSelf = value; Engine.Refresh(this); }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return transform;
            t = Engine.Concrete(t);
            if (t == null) return null;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0, false) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this; comps.Add(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        internal Component GetComponent(Type t, bool create)
        {
            foreach (Component c in comps) if (!c._destroyed && t.IsInstanceOfType(c)) return c;
            return create && isPlaceholder && typeof(Component).IsAssignableFrom(t) ? AddComponent(t) : null;
        }
        public Component GetComponent(Type t) { return GetComponent(t, true); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type t) { return comps.Where(c => !c._destroyed && t.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return comps.Where(c => !c._destroyed && c is T).Cast<T>().ToArray(); }

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in transform.children.ToArray()) foreach (GameObject g in c.go.Tree(includeInactive)) yield return g;
        }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
        {
            var r = new List<Component>();
            foreach (GameObject g in Tree(includeInactive || isAsset)) r.AddRange(g.GetComponents(t));
            return r.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type t, bool includeInactive)
        {
            var r = GetComponentsInChildren(t, includeInactive).FirstOrDefault();
            return r == null && isPlaceholder ? GetComponent(t) : r;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, m, v) && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path[0] == '/';
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok && (!rooted || t.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }
}
