// Stand-in for UnityEngine's Instantiate/Destroy/scene loading internals and placeholder assets (own code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    public static partial class Engine
    {
        internal static string pendingLevel;
        static bool loading;
        class RefEq : IEqualityComparer<object> { public new bool Equals(object a, object b) { return ReferenceEquals(a, b); } public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); } }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
            if (src == null)
            {
                Type ot = original.GetType();
                var copy = original is Material ? new Material((Material)original) : (Object)(ot.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(ot, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(ot));
                CopyFields(original, copy, new Dictionary<object, object>(new RefEq())); copy._name = original.name + "(Clone)"; return copy;
            }
            var map = new Dictionary<object, object>(new RefEq());
            var made = new List<GameObject>();
            GameObject root = CloneTree(src, map, made);
            foreach (var kv in map.ToArray()) if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            root._name = src.name + "(Clone)";
            root.transform.lp = pos ?? src.transform.position;
            root.transform.lr = rot ?? src.transform.rotation;
            foreach (GameObject g in made) { g.isAsset = false; g.wasActive = false; objects.Add(g); }
            Refresh(root);
            return (Object)map[original];
        }
        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<GameObject> made)
        {
            var g = new GameObject(s.name, true) { tag = s.tag, layer = s.layer, _activeSelf = s._activeSelf, isPlaceholder = s.isPlaceholder, isStatic = s.isStatic };
            made.Add(g); map[s] = g; map[s.transform] = g.transform;
            g.transform.lp = s.transform.lp; g.transform.lr = s.transform.lr; g.transform.ls = s.transform.ls;
            foreach (Component c in s.comps)
            {
                if (c is Transform || c._destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n); map[c] = n;
                if (c is Behaviour) ((Behaviour)n)._enabled = ((Behaviour)c)._enabled;
            }
            foreach (Transform ct in s.transform.children)
            {
                if (ct._destroyed) continue;
                GameObject k = CloneTree(ct.go, map, made);
                k.transform._parent = g.transform; g.transform.children.Add(k.transform);
            }
            return g;
        }
        static bool EngineBase(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object); }
        static void CopyFields(object s, object d, Dictionary<object, object> map)
        {
            for (Type t = s.GetType(); t != null && !EngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(d, CloneValue(f.GetValue(s), map));
        }
        // Unity's rule: public or [SerializeField], not static/readonly/[NonSerialized], of a type Unity serializes.
        internal static bool IsSerialized(FieldInfo f) { return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType, 0); }
        static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return depth == 0 && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return depth == 0 && Serializable(t.GetGenericArguments()[0], 1);
            // Any non-generic struct passes here. Unity copies a custom struct field only when the
            // struct is marked [Serializable].
            if (t.IsValueType) return !t.IsGenericType;
            string asm = t.Assembly.GetName().Name;
            return t.IsSerializable && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && asm != "mscorlib" && !asm.StartsWith("System");
        }
        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            object r;
            if (v is Object) return map.TryGetValue(v, out r) ? r : v;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            // Through the map, a plain object that two fields share stays one shared copy, and a
            // null field stays null. Unity's serializer gives each field its own instance and
            // fills a null one with a new object.
            if (map.TryGetValue(v, out r)) return r;
            if (t.IsArray)
            {
                var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length); map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t); map[v] = n;
                foreach (object o in (IList)v) n.Add(CloneValue(o, map));
                return n;
            }
            object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            map[v] = c; CopyFields(v, c, map);
            return c;
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object o, float t)
        {
            if (doomed.Any(d => ReferenceEquals(d.Key, o))) return;
            doomed.Add(new KeyValuePair<Object, float>(o, time + t));
        }
        internal static void DestroyNow(Object o, bool allowAssets = false)
        {
            if (!o) return;
            // A Transform here stands for its whole GameObject, so destroying one tears down the
            // object. Unity refuses with an error and destroys nothing.
            var g = o as GameObject ?? (o is Transform ? ((Transform)o).go : null);
            GameObject owner = g ?? (o is Component ? ((Component)o).go : null);
            if (owner != null && owner.isAsset && !allowAssets && owner.transform.root.gameObject.isResource) { Debug.LogError("Destroying assets is not permitted to avoid data loss (" + o.name + ")"); return; }
            if (g != null)
            {
                Kill(g, true);
                if (g.transform._parent != null) { g.transform._parent.children.Remove(g.transform); g.transform._parent = null; }
                return;
            }
            var c = o as Component;
            if (c != null)
            {
                if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
                if (c.awoken && c.go != null && !c.go.isAsset) Message(c, "OnDestroy");
                Forget(c);
                if (c.go != null) c.go.comps.Remove(c);
                return;
            }
            o._destroyed = true;
        }
        static void Kill(GameObject g, bool disable)
        {
            foreach (Component c in g.comps.ToArray())
                if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
            foreach (Component c in g.comps.ToArray()) if (c.awoken && !g.isAsset && c is MonoBehaviour) Message(c, "OnDestroy");
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.go, disable);
            foreach (Component c in g.comps) Forget(c);
            g._destroyed = true; g.wasActive = false; objects.Remove(g);
        }
        static void Forget(Component c)
        {
            c._destroyed = true;
            var m = c as MonoBehaviour;
            if (m != null) { StopRoutines(m); invokes.RemoveAll(i => i.owner == m); }
        }

        // ---- placeholders and types ----
        internal static GameObject Placeholder(string name)
        {
            return new GameObject(name, true) { isPlaceholder = true };
        }
        internal static Transform PlaceholderChild(Transform parent, string name)
        {
            var g = new GameObject(name, parent.go.isAsset) { isPlaceholder = true, layer = parent.go.layer };
            g.transform._parent = parent; parent.children.Add(g.transform);
            Refresh(g);
            return g.transform;
        }
        internal static Type Concrete(Type t)
        {
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t.IsAbstract || t.IsInterface || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || !typeof(Component).IsAssignableFrom(t)) return null;
            return t;
        }

        // ---- scenes ----
        internal static void RequestLoad(string name)
        {
            pendingLevel = name;
            if (inFrame || loading) return;
            // Called outside a frame, the load finishes before this method returns. Unity's loads
            // complete only in a later frame.
            while (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadNow(l); }
        }
        internal static void LoadNow(string name)
        {
            loading = true;
            try
            {
                // In Unity, a level that is not in the build settings leaves the current scene
                // running. Here the root objects are destroyed before the name is looked up, so an
                // unknown name still empties the scene and sets loadedLevel to 0.
                foreach (GameObject g in objects.ToArray()) if (g.transform._parent == null && !g.keepOnLoad) DestroyNow(g);
                foreach (var d in doomed.ToArray()) if (!d.Key) doomed.Remove(d);
                Application.loadedLevelName = name;
                Application.loadedLevel = Math.Max(0, Scenes.Keys.ToList().IndexOf(name));
                levelTime = time;
                Action build;
                if (Scenes.TryGetValue(name, out build)) build();
                else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                Broadcast("OnLevelWasLoaded", Application.loadedLevel);
            }
            finally { loading = false; }
        }
    }
}
