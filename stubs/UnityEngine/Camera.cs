// Stand-in for UnityEngine's Camera, Physics, LayerMask and colliders (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool isOrthoGraphic { set { orthographic = value; } }
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.go.tag == "MainCamera"); } }
        public static Camera mainCamera { get { return main; } }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); } }
        public float aspect { get { return (float)pixelWidth / Math.Max(1, pixelHeight); } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(v.z);
            return new Vector3(h.x == 0 ? 0.5f : (v.x / h.x + 1) / 2, h.y == 0 ? 0.5f : (v.y / h.y + 1) / 2, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            // Layer names are a fixed table here; Unity takes them from the project's layer
            // settings.
            string[] n = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
            for (int i = 0; i < n.Length; i++) names[i] = n[i];
            string[] game = { "ChessContainerLayer", "ChangeColorPanelLayer", "PositionEditorLayer", "Level", "Map" };
            for (int i = 0; i < game.Length; i++) names[8 + i] = game[i];
        }
        public static int NameToLayer(string n) { return string.IsNullOrEmpty(n) ? -1 : Array.IndexOf(names, n); }
        public static int GetMask(params string[] ns) { int r = 0; foreach (string n in ns) { int l = NameToLayer(n); if (l >= 0) r |= 1 << l; } return r; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~4, AllLayers = -1;
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int mask = DefaultRaycastLayers)
        {
            var r = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit h;
                if (((1 << c.go.layer) & mask) != 0 && c.Raycast(ray, out h, maxDistance)) r.Add(h);
            }
            // Hits are sorted nearest first; Unity's RaycastAll gives no such order.
            return r.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int mask = DefaultRaycastLayers)
        {
            RaycastHit[] a = RaycastAll(ray, maxDistance, mask);
            hit = a.Length > 0 ? a[0] : default(RaycastHit);
            return a.Length > 0;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual Bounds Local() { return new Bounds(Vector3.zero, Vector3.one); }
        public Bounds bounds
        {
            get
            {
                Bounds l = Local(); Vector3 mn = l.min, mx = l.max; Bounds w = new Bounds(transform.TransformPoint(mn), Vector3.zero);
                for (int i = 1; i < 8; i++) w.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
                return w;
            }
        }
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit); float d;
            // Hits are tested against the axis-aligned world box enclosing the collider, not its
            // real shape as in Unity. So a rotated box is also hit in the empty corners of that
            // enclosing box.
            if (!enabled || go == null || !go.activeInHierarchy || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
            // The normal always points back along the ray; Unity gives the surface normal at the
            // hit point.
            hit.collider = this; hit.distance = d; hit.point = ray.GetPoint(d); hit.normal = -ray.direction;
            return true;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds Local() { return new Bounds(center, size); }
    }
}
