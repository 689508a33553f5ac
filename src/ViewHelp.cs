/*
 * Returns the view of type T held by the UIManager singleton.
 */
using UnityEngine;

public class ViewHelp
{
    public static T GetView<T>() where T : UIBaseView
    {
        return SingletonM<UIManager>.instance.GetUIComponent<T>();
    }
}
