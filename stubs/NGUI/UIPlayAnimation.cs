// Stand-in for NGUI's UIPlayAnimation (own code, written from the game's calls).
using UnityEngine;

// The engine stand-in has no legacy Animation clips to play: this keeps the play requests.
public class UIPlayAnimation : MonoBehaviour
{
    public bool resetOnPlay;

    public int playCount;
    public bool lastForward;

    // onlyIfDifferent skips a request in the direction already played, unless resetOnPlay restarts it.
    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (onlyIfDifferent && playCount > 0 && lastForward == forward && !resetOnPlay) return;
        playCount++;
        lastForward = forward;
    }
}
