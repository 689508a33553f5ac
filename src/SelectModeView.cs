/*
 * Both buttons hide the view and set Config.isSinglePlayer; single opens the main menu, and muti
 * opens the login view.
 */
using UnityEngine;

public class SelectModeView : UIBaseView
{
    public UIButton single;
    public UIButton muti;

    void Awake()
    {
        single.onClick.Add(new EventDelegate(delegate()
        {
            Hide();
            Config.isSinglePlayer = true;
            ViewHelp.GetView<MainMenuView>().Show();
        }));
        muti.onClick.Add(new EventDelegate(delegate()
        {
            Hide();
            Config.isSinglePlayer = false;
            ViewHelp.GetView<LoginInView>().Show();
        }));
    }
}
