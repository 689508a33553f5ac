// Stand-in for UnityEngine's Renderer, AudioSource, AudioListener, ParticleSystem, Animator, Animation (own code, written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [SerializeField] Material[] mats = new Material[0];
        public Material sharedMaterial { set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        /// <summary>
        /// Unity returns an instanced copy of the shared material; this stub returns the assigned
        /// material itself, and makes a null-shader material only when none is set.
        /// </summary>
        public Material material { get { if (mats.Length == 0 || mats[0] == null) sharedMaterial = new Material((Shader)null); return mats[0]; } }
    }
    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip; public float volume = 1, pitch = 1;
        public bool loop, ignoreListenerPause;
        [SerializeField] bool playing; [SerializeField] float startedAt;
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
        public void Stop() { playing = false; }
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        [SerializeField] bool playing = true;
        IEnumerable<ParticleSystem> All(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (var p in All(withChildren)) p.playing = false; }
        /// <summary>
        /// Clear is empty in this stub, while Unity removes the particles already emitted.
        /// </summary>
        public void Clear(bool withChildren = true) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void Update(float dt) { }
    }

    public class AnimationState
    {
        public string name; public AnimationClip clip; public float speed = 1, normalizedSpeed = 1;
    }
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>
        /// An unknown name gives a new state with a null clip in this stub; Unity returns null.
        /// </summary>
        public AnimationState this[string n] { get { AnimationState s; if (!states.TryGetValue(n, out s)) states[n] = s = new AnimationState { name = n, clip = clips.FirstOrDefault(c => c != null && c.name == n) }; return s; } }
        public IEnumerator GetEnumerator() { return clips.Where(c => c != null).Select(c => this[c.name]).ToList().GetEnumerator(); }
    }
}
