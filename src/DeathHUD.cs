/*
 * Death-mode HUD that adds a possible-move counter and a button. While the button is held, an
 * intro panel shows a fixed game string; it hides on release.
 */
using UnityEngine;

public class DeathHUD : BaseHUD
{
    public UILabel lbPM;
    public UIButton btnPossibleMove;
    public override void Awake()
    {
        base.Awake();
        // The press handler is attached after the base Awake runs. It receives true on press and
        // false on release.
        btnPossibleMove.onPress += OnPressPossibleMove;
    }

    public override void SetPossibleMove(int num)
    {
        lbPM.text = num.ToString();
    }

    void OnPressPossibleMove(bool isPress)
    {
        if (isPress)
        {
            ViewHelp.GetView<GameIntroView>().Show(StringHelper.gameStrings[12]);
        }
        else
        {
            ViewHelp.GetView<GameIntroView>().Hide();
        }
    }
}
