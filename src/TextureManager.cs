using UnityEngine;

/// <summary>
/// This has no behaviour; the Start and Update methods are empty.
/// </summary>
public class TextureManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
