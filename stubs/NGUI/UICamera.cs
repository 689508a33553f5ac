// Stand-in for NGUI's UICamera (own code, written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

// Put on the camera that draws the UI; NGUI code reaches that camera as UICamera.mainCamera.
public class UICamera : MonoBehaviour
{
    public static readonly List<UICamera> list = new List<UICamera>();

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    // The camera of the first enabled UICamera, or null when there is none.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list)
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.cachedCamera;
            return null;
        }
    }

    void Awake() { if (!list.Contains(this)) list.Add(this); }
    void OnDestroy() { list.Remove(this); }
}
