using UnityEngine;

/// <summary>
/// A component that is an event dispatcher: listeners and dispatch work as in FLEventDispatcher,
/// to which it hands them; dispatched events get this component as their target.
/// </summary>
public class FLEventDispatcherMono : BaseBehaviour, IFLEventDispatcher
{
    // Not serialized, so a cloned component gets its own listeners, as in Unity.
    [System.NonSerialized]
    private FLEventDispatcher _dispatcher;

    private FLEventDispatcher Dispatcher
    {
        get
        {
            if (_dispatcher == null)
            {
                _dispatcher = new FLEventDispatcher();
            }
            return _dispatcher;
        }
    }

    public void AddEventListener(string eventType, FLEventBase.FLEventHandler handler)
    {
        Dispatcher.AddEventListener(eventType, handler);
    }

    public void RemoveEventListener(string eventType, FLEventBase.FLEventHandler handler)
    {
        Dispatcher.RemoveEventListener(eventType, handler);
    }

    public void DispatchEvent(FLEventBase e, string type = "")
    {
        if (e.target == null)
        {
            e.target = this;
        }
        Dispatcher.DispatchEvent(e, type);
    }
}
