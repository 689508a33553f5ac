/*
 * After ShowServerStatus, Update copies NetCache's server status into the label every frame while
 * isActive is true.
 */
using UnityEngine;

public class TimeModeView : UIBaseView
{
    public UILabel text;

    public bool isActive = false;

    public void ShowServerStatus()
    {
        Show();
        isActive = true;
    }

    void Update()
    {
        if (isActive)
        {
            text.text = NetCache.instance.serverStatus;
        }
    }
}
