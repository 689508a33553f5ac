/*
 * Holds a static reference to the most recently awakened instance, and nothing else.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{

    private static SoundController _instance;
    public static SoundController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }
}
