// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame (own code, written from the game's calls).
using System;

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    /// <summary>
    /// Unlike 2D Toolkit's frame, triggerEvent carries no eventInfo, eventInt or eventFloat here.
    /// </summary>
    public bool triggerEvent;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public int loopStart;
    public WrapMode wrapMode = WrapMode.Loop;

    public bool Empty { get { return frames == null || frames.Length == 0; } }
    public bool Looping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.LoopSection || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.RandomLoop; } }
}
