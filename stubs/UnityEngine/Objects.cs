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
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.QueueDestroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj, allowDestroyingAssets); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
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
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public Component GetComponent(string t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type t) { return go.GetComponents(t); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { go.GetComponentsInChildren<T>(includeInactive, result); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return go.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return go.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessage(m, v, o); }
        public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, null, o); }
        public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(m, v, o); }
        public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, null, o); }
        public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(m, v, o); }
        public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, null, o); }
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
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
        public bool IsInvoking() { return Engine.invokes.Any(i => i.owner == this); }
        public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.owner == this && i.method == method); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            object r = Engine.Invoke(this, method, value, true);
            return r is IEnumerator ? Engine.StartRoutine(this, (IEnumerator)r, method) : null;
        }
        public void StopCoroutine(string method) { foreach (Coroutine c in Engine.routines.ToArray()) if (c.owner == this && c.method == method) c.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.routines.ToArray()) if (c.owner == this && c.root == routine) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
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
        public GameObject(string name, params Type[] components) : this(name, false) { foreach (Type t in components) AddComponent(t); }
        internal GameObject(string name, bool asset)
        {
            _name = name; isAsset = asset;
            transform = new Transform(); transform.go = this; comps.Add(transform); transform.awoken = true;
            if (!asset) { Engine.objects.Add(this); wasActive = true; }
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return !isAsset && !_destroyed && _activeSelf && (transform.parent == null || transform.parent.go.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value) { if (_activeSelf == value) return; _activeSelf = value; Engine.Refresh(this); }
        public void SetActiveRecursively(bool value) { _activeSelf = value; foreach (Transform c in transform.children.ToArray()) c.go.SetActiveRecursively(value); Engine.Refresh(this); }
        public bool CompareTag(string t) { return tag == t; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string type) { Type t = Engine.FindType(type); return t != null ? AddComponent(t) : null; }
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return transform;
            t = Engine.Concrete(t);
            if (t == null) return null;
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 }) if (r != null && GetComponent(r, false) == null) AddComponent(r);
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
        public Component GetComponent(string t) { foreach (Component c in comps) if (!c._destroyed && c.GetType().Name == t) return c; Type ty = isPlaceholder ? Engine.FindType(t) : null; return ty != null ? GetComponent(ty) : null; }
        public Component[] GetComponents(Type t) { return comps.Where(c => !c._destroyed && t.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return comps.Where(c => !c._destroyed && c is T).Cast<T>().ToArray(); }
        public void GetComponents<T>(List<T> result) { result.Clear(); result.AddRange(GetComponents<T>()); }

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
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component GetComponentInChildren(Type t) { return GetComponentInChildren(t, false); }
        public Component GetComponentInChildren(Type t, bool includeInactive)
        {
            var r = GetComponentsInChildren(t, includeInactive).FirstOrDefault();
            return r == null && isPlaceholder ? GetComponent(t) : r;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInParent(Type t)
        {
            for (Transform p = transform; p != null; p = p.parent) if (p.go.activeInHierarchy || isAsset) { Component c = p.go.GetComponent(t, false); if (c != null) return c; }
            return isPlaceholder ? GetComponent(t) : null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (Transform p = transform; p != null; p = p.parent) if (includeInactive || p.go.activeInHierarchy) r.AddRange(p.go.GetComponents<T>());
            return r.ToArray();
        }

        public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, m, v) && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
        }
        public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
        public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform p = transform; p != null; p = p.parent) if (p.go.activeInHierarchy) any |= Engine.Send(p.go, m, v);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
        }
        public void SendMessageUpwards(string m, SendMessageOptions o) { SendMessageUpwards(m, null, o); }
        public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (GameObject g in Tree(false).ToArray()) any |= Engine.Send(g, m, v);
            if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + m + " has no receiver! (" + name + ")");
        }
        public void BroadcastMessage(string m, SendMessageOptions o) { BroadcastMessage(m, null, o); }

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
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }
}
