// Stand-in for 2D Toolkit's tk2dBaseSprite (own code, written from the game's calls).
using UnityEngine;

// Keeps what a sprite shows (collection, id, name), its tint, mesh scale and sorting order.
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] protected tk2dSpriteCollectionData collection;
    [SerializeField] protected int _spriteId = -1;
    [SerializeField] protected string _spriteName;
    [SerializeField] protected Color _color = Color.white;
    [SerializeField] protected Vector3 _scale = Vector3.one;
    [SerializeField] protected int sortingOrder;

    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int SortingOrder { get { return sortingOrder; } set { sortingOrder = value; } }
    // The name of the sprite shown (kept even when the collection is a blank placeholder).
    public string CurrentSpriteName { get { return _spriteName; } }

    public int GetSpriteIdByName(string name)
    {
        return collection != null ? collection.GetSpriteIdByName(name) : -1;
    }

    public bool SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
        _spriteName = collection != null ? collection.GetSpriteName(newSpriteId) : null;
        return _spriteName != null;
    }

    public bool SetSprite(string spriteName)
    {
        _spriteName = spriteName;
        _spriteId = GetSpriteIdByName(spriteName);
        return spriteName != null;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        if (newCollection != null) collection = newCollection;
        return SetSprite(newSpriteId);
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        if (newCollection != null) collection = newCollection;
        return SetSprite(spriteName);
    }
}
