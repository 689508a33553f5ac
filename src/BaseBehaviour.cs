using UnityEngine;

/// <summary>
/// MonoBehaviour that calls one of its own methods by name later, on the component's Invoke timer.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    public void CallLater(string methodName, float delay)
    {
        Invoke(methodName, delay);
    }

    /// <summary>
    /// Calls methodName after delay, then every interval seconds. start = false stops that repeat
    /// (and any pending call of the name); replace = true first stops an earlier repeat of the name,
    /// so only one runs.
    /// </summary>
    public void CallLaterRepeat(string methodName, float delay, float interval, bool start = true, bool replace = true)
    {
        if (!start || replace)
        {
            CancelInvoke(methodName);
        }
        if (start)
        {
            InvokeRepeating(methodName, delay, interval);
        }
    }
}
