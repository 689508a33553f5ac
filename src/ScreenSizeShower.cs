/*
 * On Start, writes the DisplayMetrics screen size, pixel height and width and the DPI values once,
 * one per line, into the tk2dTextMesh on the same object.
 */
using UnityEngine;

public class ScreenSizeShower : MonoBehaviour
{

    private tk2dTextMesh tm;

    void Start()
    {
        tm = GetComponent<tk2dTextMesh>();

        Show();
    }

    private void Show()
    {
        tm.text =
            "ScreenSize : " + DisplayMetrics.ScreenSize + "\n" +
            "HeightPixels : " + DisplayMetrics.HeightPixels + "\n" +
            "WidthPixels : " + DisplayMetrics.WidthPixels + "\n" +
            "DensityDPI : " + DisplayMetrics.DensityDPI + "\n" +
            "XDPI : " + DisplayMetrics.XDPI + "\n" +
            "YDPI : " + DisplayMetrics.YDPI;
    }

}
