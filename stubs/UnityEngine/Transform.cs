// Stand-in for UnityEngine's Transform (own code, written from the game's calls).
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || (p != null && p.IsChildOf(this))) return;
            if (go != null && go.isAsset && p != null && !p.go.isAsset) { Debug.LogError("Setting the parent of a transform which resides in a prefab is disabled (" + name + ")"); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (go != null) Engine.Refresh(go);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part == "") continue;
                Transform n = null;
                if (part == "..") n = t._parent;
                else foreach (Transform c in t.children) if (c.name == part && !c._destroyed) { n = c; break; }
                if (n == null && t.go.isPlaceholder && part != "..") n = Engine.PlaceholderChild(t, part);
                if (n == null) return null;
                t = n;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        /// <summary>
        /// localRotation and localEulerAngles can only be set here, unlike Unity, where both can
        /// also be read.
        /// </summary>
        public Quaternion localRotation { set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { set { lr = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return _parent != null ? _parent.TransformPoint(lp) : lp; }
            set { lp = _parent != null ? _parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return _parent != null ? _parent.rotation * lr : lr; }
            set { lr = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }
        public Vector3 lossyScale { get { return _parent != null ? Vector3.Scale(_parent.lossyScale, ls) : ls; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return _parent != null ? _parent.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        public void Rotate(Vector3 e, Space s)
        {
            Quaternion q = Quaternion.Euler(e);
            if (s == Space.Self) lr = lr * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z, Space s = Space.Self) { Rotate(new Vector3(x, y, z), s); }
    }
}
