// Stand-in for UnityEngine's asset types (Texture, Material, Shader, Sprite, TextAsset, Mesh, AudioClip, AnimationClip) and AnimationCurve (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public class Shader : Object { }
    public class Material : Object
    {
        public Shader shader; public Texture mainTexture; public Vector2 mainTextureScale = Vector2.one;
        public int renderQueue = -1;
        [SerializeField] Color _color = Color.white;
        public Material(Shader s) { shader = s; _name = s != null ? s.name : ""; }
        /// <summary>
        /// Copies only shader, mainTexture, color and name; Unity's copy constructor copies all of
        /// a material's properties.
        /// </summary>
        public Material(Material m) { if (m != null) { shader = m.shader; mainTexture = m.mainTexture; _color = m._color; _name = m.name; } }
        public Color color { get { return _color; } set { _color = value; } }
    }
    public class Sprite : Object { }
    public class TextAsset : Object
    {
        [SerializeField] string _text = ""; [SerializeField] byte[] _bytes;
        public TextAsset() { }
        public string text { get { return _bytes != null ? Encoding.UTF8.GetString(_bytes) : _text; } }
        public override string ToString() { return text; }
    }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0]; public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0]; public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
    }
    public class AudioClip : Object
    {
        public float length;
    }
    public class AnimationClip : Object { }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent; public int tangentMode;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; tangentMode = 0; }
    }
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time) { Keyframe a = keys[i - 1], b = keys[i]; float d = b.time - a.time; return d <= 0 ? b.value : a.value + (b.value - a.value) * (t - a.time) / d; }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
    }
}
