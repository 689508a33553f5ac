// Stand-in for 2D Toolkit's tk2dTextMesh (own code, written from the game's calls).
using UnityEngine;

// Text, tint, scale and sorting order; the text shows as set (Commit has no mesh to build).
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] int sortingOrder;

    public string text { get { return _text; } set { _text = value ?? ""; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int SortingOrder { set { sortingOrder = value; } }

    public void Commit() { }
}
