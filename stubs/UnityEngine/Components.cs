// Stand-in for UnityEngine's Renderer, MeshFilter, AudioSource, AudioListener, ParticleSystem, Animator, Animation, Light (own code, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true, castShadows, receiveShadows;
        public int sortingOrder, sortingLayerID; public string sortingLayerName = "Default";
        [SerializeField] Material[] mats = new Material[0];
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material material { get { if (mats.Length == 0 || mats[0] == null) sharedMaterial = new Material((Shader)null); return mats[0]; } set { sharedMaterial = value; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value ?? new Material[0]; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
    public class AudioSource : Behaviour
    {
        public AudioClip clip; public float volume = 1, pitch = 1, time, panStereo, minDistance = 1, maxDistance = 500, spatialBlend;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
        public int priority = 128; public AudioRolloffMode rolloffMode;
        [SerializeField] bool playing; [SerializeField] float startedAt;
        /// <summary>Every clip played with PlayOneShot (what a host shows).</summary>
        public static readonly List<string> OneShots = new List<string>();
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && Time.time - startedAt >= (clip.length > 0 ? clip.length : 1f) / Math.Max(0.01f, Math.Abs(pitch))) playing = false;
                return playing && !Paused;
            }
        }
        bool Paused { get { return AudioListener.pause && !ignoreListenerPause; } }
        public void Play() { playing = clip != null; startedAt = Time.time; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) OneShots.Add(c.name); }
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public enum ParticleSystemSimulationSpace { Local, World }
    public class ParticleSystem : Component
    {
        public float duration = 5, startDelay, startLifetime = 5, startSpeed = 5, startSize = 1, startRotation, playbackSpeed = 1, time, emissionRate = 10, gravityModifier;
        public Color startColor = Color.white; public bool loop = true, playOnAwake = true, enableEmission = true;
        public int maxParticles = 1000; public ParticleSystemSimulationSpace simulationSpace; public int randomSeed;
        [SerializeField] bool playing = true, paused; [SerializeField] float startedAt;
        public bool isPlaying { get { if (playing && !loop && Time.time - startedAt >= duration + startLifetime) playing = false; return playing && !paused && go != null && go.activeInHierarchy; } }
        public bool isPaused { get { return paused; } }
        IEnumerable<ParticleSystem> All(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play(bool withChildren = true) { foreach (var p in All(withChildren)) { p.playing = true; p.paused = false; p.startedAt = Time.time; } }
        public void Stop(bool withChildren = true) { foreach (var p in All(withChildren)) { p.playing = false; p.paused = false; } }
        public void Pause(bool withChildren = true) { foreach (var p in All(withChildren)) p.paused = true; }
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
    }

    public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers, CullUpdateTransforms, CullCompletely }
    public class RuntimeAnimatorController : Object { }
    public class Animator : Behaviour
    {
        public float speed = 1; public bool applyRootMotion; public RuntimeAnimatorController runtimeAnimatorController; public AnimatorCullingMode cullingMode;
        [SerializeField] string state; [SerializeField] float stateAt;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public static int StringToHash(string n) { return n == null ? 0 : n.GetHashCode(); }
        public void Play(string s, int layer = -1, float normalizedTime = 0) { state = s; stateAt = Time.time; }
        public void Play(int hash, int layer = -1, float normalizedTime = 0) { state = hash.ToString(); stateAt = Time.time; }
        public void CrossFade(string s, float t, int layer = -1, float nt = 0) { Play(s); }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) && v is float ? (float)v : 0; }
        public void Update(float dt) { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class AnimationState
    {
        public string name; public AnimationClip clip; public float time, speed = 1, weight, normalizedSpeed = 1; public bool enabled; public WrapMode wrapMode; public int layer;
        public float length { get { return clip != null ? clip.length : 0; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip; public bool playAutomatically = true, animatePhysics; public WrapMode wrapMode;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [SerializeField] string playingName; [SerializeField] float playedAt;
        public AnimationState this[string n] { get { AnimationState s; if (!states.TryGetValue(n, out s)) states[n] = s = new AnimationState { name = n, clip = clips.FirstOrDefault(c => c != null && c.name == n) }; return s; } }
        public bool isPlaying { get { return playingName != null && (this[playingName].wrapMode == WrapMode.Loop || Time.time - playedAt < this[playingName].length / Math.Max(1e-4f, Math.Abs(this[playingName].speed))); } }
        public bool IsPlaying(string n) { return playingName == n && isPlaying; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode m) { return Play(); }
        public bool Play(string n, PlayMode m = PlayMode.StopSameLayer) { playingName = n; playedAt = Time.time; this[n].enabled = true; this[n].time = 0; return true; }
        public void CrossFade(string n, float f = 0.3f, PlayMode m = PlayMode.StopSameLayer) { Play(n); }
        public void Stop() { playingName = null; }
        public void Stop(string n) { if (playingName == n) playingName = null; }
        public void Rewind() { }
        public void Rewind(string n) { }
        public void Sample() { }
        public IEnumerator GetEnumerator() { return clips.Where(c => c != null).Select(c => this[c.name]).ToList().GetEnumerator(); }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour { public LightType type = LightType.Point; public Color color = Color.white; public float intensity = 1, range = 10, spotAngle = 30; }
}
