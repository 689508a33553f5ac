using UnityEngine;
using System.Collections;

public class ChooseBossView : UIBaseView
{
    public UIGridContainer personBtnContainer;
    public UIGridContainer personHeadContainer;

    void Awake()
    {
        
    }

    public override void Show()
    {
        base.Show();

        SoundManager.Instance.playBGM(SoundType.BGMForUI);
        personBtnContainer.UpdateContainer();
        personHeadContainer.UpdateContainer();
    }

    public void Advance()
    {
        Show();
        // The carousel scrolls to the next head only while levels remain; Config.level works as a
        // zero-based index here.
        if (Config.level < Config.LevelNum)
        {
            StartCoroutine(SpringToLevel());
        }
    }

    /// <summary>
    /// On a first Show the heads are built in the carousel's Start and centred on the first in its
    /// LateUpdate, so the scroll waits two frames.
    /// </summary>
    IEnumerator SpringToLevel()
    {
        yield return null;
        yield return null;
        ((PersonHeadContainer)personHeadContainer).Spring(Config.level);
    }

    public void Back()
    {
        this.Hide();
        ViewHelp.GetView<MainMenuView>().Show();
    }
}
