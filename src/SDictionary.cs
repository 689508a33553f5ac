/*
 * A Dictionary whose hiding indexer returns default(T2) for a missing key and adds or overwrites
 * on write; through a plain Dictionary reference the base indexer still throws.
 */
using System.Collections.Generic;

public class SDictionary<T1, T2> : Dictionary<T1, T2>
{
    public SDictionary()
    { }

    public new T2 this[T1 key]
    {
        get
        {
            if (ContainsKey(key))
                return base[key];
            return default(T2);
        }

        set
        {
            if (ContainsKey(key))
            {
                base[key] = value;
            }
            else
            {
                Add(key, value);
            }
        }
    }
}
