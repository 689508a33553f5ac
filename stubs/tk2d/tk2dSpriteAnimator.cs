// Stand-in for 2D Toolkit's tk2dSpriteAnimator (own code, written from the game's calls).
using System;
using UnityEngine;

// Plays clips on the frame clock: LateUpdate advances by Time.deltaTime, each frame entered is set
// on the sprite beside it (and its event fired); a non-looping clip that ends fires
// AnimationCompleted. A clip name the library lacks plays as an empty clip that ends after one update.
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public int DefaultClipId;
    public bool playAutomatically;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip currentClip;
    bool playing;
    float clipTime, clipFps = 30f;
    int tick, frame = -1;

    public tk2dSpriteAnimationClip DefaultClip { get { return Library != null ? Library.GetClipById(DefaultClipId) : null; } }
    public float ClipFps { set { if (value > 0) clipFps = value; } }

    public void Start()
    {
        if (playAutomatically) Play();
    }

    public void Play() { PlayFromFrame(DefaultClip ?? currentClip, 0); }
    public void Play(string name) { PlayFromFrame(name, 0); }
    public void PlayFromFrame(int frame) { PlayFromFrame(currentClip ?? DefaultClip, frame); }

    public void PlayFromFrame(string name, int frame)
    {
        tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(name) : null;
        // A name missing from the library still starts an empty Once clip that completes on the
        // next update, unlike tk2d, which logs an error and plays nothing.
        PlayFromFrame(clip ?? new tk2dSpriteAnimationClip { name = name, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once }, frame);
    }

    public void PlayFromFrame(tk2dSpriteAnimationClip clip, int startFrame)
    {
        currentClip = clip ?? new tk2dSpriteAnimationClip { name = "", wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
        clipFps = currentClip.fps > 0 ? currentClip.fps : 30f;
        playing = true;
        frame = -1;
        int n = currentClip.Empty ? 0 : currentClip.frames.Length;
        tick = n == 0 ? 0 : Mathf.Clamp(startFrame, 0, n - 1);
        clipTime = tick;
        if (n > 0) EnterFrame(FrameAt(tick, n));
    }

    public void Stop() { playing = false; }

    public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }

    public void UpdateAnimation(float deltaTime)
    {
        if (!playing || currentClip == null) return;
        tk2dSpriteAnimationClip clip = currentClip;
        int n = clip.Empty ? 0 : clip.frames.Length;
        if (n == 0) { Finish(clip); return; }
        clipTime += deltaTime * clipFps;
        bool once = !clip.Looping;
        int end = once ? (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single ? 1 : n) : int.MaxValue;
        int target = (int)Mathf.Min(clipTime, end - 1);
        while (tick < target && playing && currentClip == clip)
        {
            tick++;
            EnterFrame(FrameAt(tick, n));
        }
        if (once && clipTime >= end && playing && currentClip == clip) Finish(clip);
    }

    int FrameAt(int t, int n)
    {
        tk2dSpriteAnimationClip c = currentClip;
        switch (c.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Loop:
            case tk2dSpriteAnimationClip.WrapMode.RandomLoop: return t % n;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                int ls = Mathf.Clamp(c.loopStart, 0, n - 1);
                return t < n ? t : ls + (t - ls) % (n - ls);
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                if (n == 1) return 0;
                int p = t % (2 * n - 2);
                return p < n ? p : 2 * n - 2 - p;
            case tk2dSpriteAnimationClip.WrapMode.Single: return 0;
            default: return Mathf.Min(t, n - 1);
        }
    }

    void EnterFrame(int f)
    {
        frame = f;
        tk2dSpriteAnimationFrame fr = currentClip.frames[f];
        if (fr == null) return;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.SetSprite(fr.spriteCollection, fr.spriteId);
        if (fr.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, currentClip, f);
    }

    void Finish(tk2dSpriteAnimationClip clip)
    {
        playing = false;
        if (AnimationCompleted != null) AnimationCompleted(this, clip);
    }
}
