// Stand-in for UnityEngine's asset types (Texture, Material, Shader, Sprite, TextAsset, Mesh, AudioClip, AnimationClip, Font, ScriptableObject), AnimationCurve and WWW (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34 }

    public class Texture : Object
    {
        [SerializeField] internal int w = 1, h = 1;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public FilterMode filterMode = FilterMode.Bilinear; public TextureWrapMode wrapMode; public int anisoLevel = 1;
    }
    public class Texture2D : Texture
    {
        Color[] px;
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D(int width, int height) { w = width; h = height; }
        public Texture2D(int width, int height, TextureFormat f, bool mipmap) : this(width, height) { format = f; }
        public Texture2D(int width, int height, TextureFormat f, bool mipmap, bool linear) : this(width, height) { format = f; }
        internal Texture2D() { }
        Color[] P { get { if (px == null || px.Length != w * h) px = new Color[w * h]; return px; } }
        public Color GetPixel(int x, int y) { x = Mathf.Clamp(x, 0, w - 1); y = Mathf.Clamp(y, 0, h - 1); return P[y * w + x]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) P[y * w + x] = c; }
        public Color[] GetPixels() { return (Color[])P.Clone(); }
        public Color[] GetPixels(int x, int y, int bw, int bh) { var r = new Color[bw * bh]; for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j); return r; }
        public void SetPixels(Color[] c) { Array.Copy(c, P, Math.Min(c.Length, P.Length)); }
        public void SetPixels(int x, int y, int bw, int bh, Color[] c) { for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, c[j * bw + i]); }
        public void Apply() { }
        public void Apply(bool mip, bool nonReadable = false) { }
    }
    public class RenderTexture : Texture { public RenderTexture(int w, int h, int depth) { this.w = w; this.h = h; } public static RenderTexture active; public bool Create() { return true; } public void Release() { } }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { _name = name }; }
        public int renderQueue = 2000;
    }
    public class Material : Object
    {
        public Shader shader; public Texture mainTexture; public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue = -1;
        [SerializeField] Color _color = Color.white;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader s) { shader = s; _name = s != null ? s.name : ""; }
        public Material(Material m) { if (m != null) { shader = m.shader; mainTexture = m.mainTexture; _color = m._color; _name = m.name; foreach (var kv in m.props) props[kv.Key] = kv.Value; } }
        public Material(string contents) { }
        public Color color { get { return _color; } set { _color = value; } }
        public void SetColor(string n, Color c) { if (n == "_Color") _color = c; else props[n] = c; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) && v is float ? (float)v : 0; }
        public void SetInt(string n, int f) { props[n] = (float)f; }
    }
    public class Sprite : Object
    {
        public Texture2D texture; public Rect rect, textureRect; public Vector2 pivot; public float pixelsPerUnit = 100;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu = 100) { return new Sprite { texture = t, rect = r, textureRect = r, pivot = pivot, pixelsPerUnit = ppu }; }
    }
    public class TextAsset : Object
    {
        [SerializeField] string _text = ""; [SerializeField] byte[] _bytes;
        public TextAsset() { }
        public TextAsset(string text) { _text = text ?? ""; }
        public string text { get { return _bytes != null ? Encoding.UTF8.GetString(_bytes) : _text; } }
        public byte[] bytes { get { return _bytes ?? Encoding.UTF8.GetBytes(_text); } }
        public override string ToString() { return text; }
    }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0]; public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
        public Color[] colors = new Color[0]; public Color32[] colors32 = new Color32[0]; public int[] triangles = new int[0]; public Vector4[] tangents = new Vector4[0];
        public int subMeshCount = 1; public Bounds bounds;
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
    }
    public class AudioClip : Object
    {
        public float length; public int samples, channels = 1, frequency = 44100;
        public static AudioClip Create(string name, int samples, int channels, int freq, bool is3D, bool stream) { return new AudioClip { _name = name, samples = samples, channels = channels, frequency = freq, length = freq > 0 ? (float)samples / freq : 0 }; }
    }
    public class AnimationClip : Object { public float length, frameRate = 60; public WrapMode wrapMode; public bool legacy; }
    public class Font : Object { public Material material; public string[] fontNames; public bool dynamic; public bool HasCharacter(char c) { return true; } public void RequestCharactersInTexture(string s, int size = 0, FontStyle style = FontStyle.Normal) { } }
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type t) { return (ScriptableObject)Activator.CreateInstance(t, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent; public int tangentMode;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
        public Keyframe(float time, float value, float inT, float outT) { this.time = time; this.value = value; inTangent = inT; outTangent = outT; tangentMode = 0; }
    }
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length { get { return keys.Length; } }
        public Keyframe this[int i] { get { return keys[i]; } }
        public int AddKey(float t, float v) { return AddKey(new Keyframe(t, v)); }
        public int AddKey(Keyframe k) { var l = keys.ToList(); l.Add(k); keys = l.OrderBy(x => x.time).ToArray(); return Array.IndexOf(keys, k); }
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) { Keyframe a = keys[i - 1], b = keys[i]; float d = b.time - a.time; return d <= 0 ? b.value : a.value + (b.value - a.value) * (t - a.time) / d; }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
    }

    /// <summary>Reads file:// urls (and plain paths) synchronously; other urls fail with an error.</summary>
    public class WWW : IDisposable
    {
        readonly string _url; byte[] data; string err;
        public WWW(string url)
        {
            _url = url;
            try
            {
                string p = url.StartsWith("file://") ? url.Substring(7) : url;
                if (url.Contains("://") && !url.StartsWith("file://")) err = "network not available";
                else if (File.Exists(p)) data = File.ReadAllBytes(p);
                else err = "Couldn't open file " + p;
            }
            catch (Exception e) { err = e.Message; }
        }
        public WWW(string url, WWWForm form) : this(url) { }
        public WWW(string url, byte[] post) : this(url) { }
        public string url { get { return _url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string error { get { return err; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public void Dispose() { }
    }
    public class WWWForm
    {
        public void AddField(string n, string v) { }
        public void AddField(string n, int v) { }
        public byte[] data { get { return new byte[0]; } }
    }
}
