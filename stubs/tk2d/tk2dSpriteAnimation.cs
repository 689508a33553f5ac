// Stand-in for 2D Toolkit's tk2dSpriteAnimation, a library of clips (own code, written from the game's calls).
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public int GetClipIdByName(string name)
    {
        for (int i = 0; clips != null && i < clips.Length; i++)
            if (clips[i] != null && clips[i].name == name) return i;
        return -1;
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        int id = GetClipIdByName(name);
        return id < 0 ? null : clips[id];
    }

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        return clips != null && id >= 0 && id < clips.Length ? clips[id] : null;
    }
}
