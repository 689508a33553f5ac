/*
 * Scales uniformly by 4/3 times the screen aspect; for example, 1920x1080 gives about 2.37.
 */
using UnityEngine;

public class ScaleFit : MonoBehaviour
{
    void Awake()
    {
        float scale = (float)1600 / 1200 * Screen.width / Screen.height;
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
