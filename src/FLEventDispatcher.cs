/*
 * Keeps an ordered handler list per event type and calls those handlers when an event of that type
 * is dispatched, filling in a missing target with itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FLEventDispatcher : IFLEventDispatcher
{
    private Dictionary<string, List<FLEventBase.FLEventHandler>> _handlers;

    public FLEventDispatcher()
    {
    }

    public void DispatchEvent( FLEventBase e, string type = "" )
    {
        // An empty type argument keeps the event's own type; any other value overwrites it before
        // the handler lookup.
        if (type != string.Empty) {
            e.Type = type;
        }

        if ( e.target == null) {
            e.target = this;
        }

        if (_handlers != null && _handlers.ContainsKey(e.Type)) {
            List<FLEventBase.FLEventHandler> list = new List<FLEventBase.FLEventHandler>(_handlers[e.Type]);
			// The handlers are copied first, so one added or removed during dispatch does not change
			// which handlers this dispatch runs.
			for( int i = 0; i < list.Count; i++ ) {
				list[i]( e );
			}
		}
	}
	
	public void AddEventListener( string eventType, FLEventBase.FLEventHandler handler ) {
		if( _handlers == null ) {
			_handlers = new Dictionary<string, List<FLEventBase.FLEventHandler>>();
		}

		List<FLEventBase.FLEventHandler> list;
		if( !_handlers.ContainsKey( eventType ) ) {
			_handlers[eventType] = list = new List<FLEventBase.FLEventHandler>();
		} else {
			list = _handlers[eventType];
		}
		// Adding the same handler twice for a type has no effect, so it runs once per dispatch.
		if( list.IndexOf( handler ) == -1 ) {
			list.Add( handler );
		}
	}
	
    public void RemoveEventListener( string eventType, FLEventBase.FLEventHandler handler ) {
        if (_handlers != null && _handlers.ContainsKey(eventType)) {
            List<FLEventBase.FLEventHandler> list = _handlers[eventType];
            // Removing a handler that is not listed does nothing; an emptied list stays in the
            // table.
            list.Remove(handler);
        }
	}
	
}
