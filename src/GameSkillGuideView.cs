/*
 * Skill guide panel. ShowSkillGuide hides every guide object, shows the one matching id and fades
 * the background in. SetNext advances a step counter, and only step 1 acts: it hides the main and
 * word objects and schedules Later two seconds on. Close hides the panel, fades the background out
 * and unlocks the chess board.
 */
using UnityEngine;

public class GameSkillGuideView : UIBaseView
{
    public GameObject[] goObjs;

    int step = 0;

    public GameObject downMask;
    public Transform oldMain;
    public GameObject goWord;

    public void ShowSkillGuide(int id)
    {
        Reset();
        Show();
        step = 0; 
        // The id is 1-based, so id 1 shows goObjs[0]. It must lie between 1 and goObjs.Length,
        // because an id of 0 would index -1.
        goObjs[id - 1].SetActive(true);
        ViewHelp.GetView<BgCullView>().TweenPlayForward();
    }

    void Reset()
    {
        for (int i = 0; i < goObjs.Length; i++)
        {
            goObjs[i].SetActive(false);
        }
    }

    public void Close()
    {
        Hide();
        ViewHelp.GetView<BgCullView>().TweenPlayReverse();
        ChessBoard.Instance.IsLocked = false;
    }

    public void SetNext()
    {
        step++;
        switch (step)
        {
            case 1:
                oldMain.gameObject.SetActive(false);
                goWord.gameObject.SetActive(false);
                // The callback is found by its method name, so "Later" must match the method below
                // if it is renamed.
                CallLater("Later", 2);
                break;

        }
    }

    void Later()
    {
        oldMain.gameObject.SetActive(true);
        // Once the delay passes, the main object returns and the lower mask is removed.
        downMask.gameObject.SetActive(false);
        oldMain.localPosition = new Vector3(391, -735, 0);
    }

}
