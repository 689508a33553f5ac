/*
 * Holds an event's type string and sending dispatcher, and declares the handler delegate that
 * dispatchers store per type.
 */
using UnityEngine;
using System;
// Event base
public class FLEventBase
{
    private string _type;
    public IFLEventDispatcher target;

    public FLEventBase( string type )
    {
        _type = type;
    }

    public string Type
    {
        get { return _type; }
        set { _type = value; }
    }

    /// <summary>
    /// Copies only the type, so the clone's target starts null.
    /// </summary>
    public virtual FLEventBase Clone()
    {
        return new FLEventBase( _type );
    }

    public delegate void FLEventHandler( FLEventBase e );


}
