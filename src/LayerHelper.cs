using UnityEngine;

public class LayerHelper
{
    /// <summary>
    /// The layer index of a layer name (-1 for an unknown name).
    /// </summary>
    public static int layer(string name)
    {
        return LayerMask.NameToLayer(name);
    }
}
