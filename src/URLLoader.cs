using UnityEngine;

/// <summary>
/// Added beside ResourceManager; the game calls nothing on it.
/// </summary>
public class URLLoader : MonoBehaviour
{
}
