/*
 * Creates one T with new T() on first read and shares it through the static property for each
 * closed generic type. Types derived from MonoBehaviour get an error and default(T). The setter
 * ends with the given value, so assigning null leaves it null until the next read creates a fresh
 * instance.
 */
using UnityEngine;

public class SingletonO<T> where T : new()
{
    protected static T _instance;
    private static GameObject singletonObj;

    static string objName = "Singleton";

    public static T instance
    {
        get
        {
            if (typeof(T).IsSubclassOf(typeof(MonoBehaviour)))
            {
                Debug.LogError("please use SingletonW if you want to create singleton based on MonoBehaviour!");
                return default(T);
            }
            if (SingletonO<T>._instance == null)
            {
                SingletonO<T>._instance = new T();
            }
            return SingletonO<T>._instance;

        }
        set
        {
            if (SingletonO<T>._instance == null)
            {
                SingletonO<T>._instance = new T();
            }
            SingletonO<T>._instance = value;
        }
    }
}
