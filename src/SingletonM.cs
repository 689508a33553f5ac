/*
 * Returns the first active scene object of type T found by FindObjectOfType and caches it. When
 * none is found it logs a warning, returns null and searches again on the next read. The setter
 * replaces the cached object directly.
 */
using UnityEngine;

public class SingletonM<T> where T : MonoBehaviour
{
    protected static T _instance;
    private static GameObject singletonObj;

    static string objName = "Singleton";

    public static T instance
    {
        get
        {
            if (SingletonM<T>._instance == null)
            {
                SingletonM<T>._instance = (T)GameObject.FindObjectOfType(typeof(T));
                if (SingletonM<T>._instance == null)
                {
                    Debug.LogWarning("wrong in singleton");
                    return null;
                }
            }
            return SingletonM<T>._instance;
        }
        set { _instance = value; }
    }
}
