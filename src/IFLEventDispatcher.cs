/*
 * Contract for adding and removing handlers per event-type string and for dispatching events.
 */
using ProtoBuf;

public interface IFLEventDispatcher
{
    void AddEventListener(string eventType,FLEventBase.FLEventHandler handler);
    
    void RemoveEventListener(string eventType, FLEventBase.FLEventHandler handler);
    
	void DispatchEvent(FLEventBase e, string type = "");
}
