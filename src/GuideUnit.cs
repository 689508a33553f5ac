/*
 * Base component whose virtual Play does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class GuideUnit : MonoBehaviour {

    public virtual void Play() { }
}
