/*
 * Lazily builds one shared holder for two tk2d sprite collections. Each is found by loading a
 * Resources prefab of that name and taking its tk2dSpriteCollectionData component. Both loads run
 * once, on the first Instance read.
 */
using UnityEngine;

/// <summary>
/// The two shared tk2d sprite collections, loaded from Resources by name on first use.
/// </summary>
public class SpriteCollectionHelper
{
    private static SpriteCollectionHelper _instance;

    public tk2dSpriteCollectionData puddingSpCollection;
    public tk2dSpriteCollectionData uiAndBackgroundSpCollection;

    public static SpriteCollectionHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SpriteCollectionHelper();
                _instance.puddingSpCollection = Load("puddingSpCollection");
                _instance.uiAndBackgroundSpCollection = Load("uiAndBackgroundSpCollection");
            }
            return _instance;
        }
    }

    private static tk2dSpriteCollectionData Load(string name)
    {
        GameObject go = Resources.Load(name) as GameObject;
        if (go == null)
        {
            Debug.LogError("SpriteCollectionHelper: no sprite collection " + name);
            // The field stays null and is not retried, because _instance is already stored before
            // Load runs.
            return null;
        }
        return go.GetComponent<tk2dSpriteCollectionData>();
    }
}
