/*
 * Fills a row of progress sliders, one per star, where reaching a later star fills every earlier
 * one.
 */
using UnityEngine;

public class StarBarCtrl : MonoBehaviour {
    public UISlider[] sldStars;

    private int lastIndex = 0;

    public void ResetStarBar()
    {
        foreach (var sld in sldStars)
        {
            sld.value = 0;
        }
        lastIndex = 0;
    }
    public void UpdateStarBar(int starIndex, float value)
    {

        if (value > 1f)
        {
            value = 1f;
        }
        // 如果索引变大，之前的全部赋成1
        if (starIndex > lastIndex)
        {
            // For example, from lastIndex 0, UpdateStarBar(2, 0.4) sets sliders 0 and 1 to 1 and
            // slider 2 to 0.4.
            for (int i = 0; i < starIndex; i++)
            {
                sldStars[i].value = 1f;
            }
            lastIndex = starIndex;
        }
        sldStars[starIndex].value = value;
    }
}
