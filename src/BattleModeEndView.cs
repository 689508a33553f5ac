/*
 * Ends a battle: ShowResult sets the result sprite and score, and JumpToMainPanel loads MenuScene
 * with ShowMain as its callback, which hides the HUD, shows the main menu and destroys this
 * object.
 */
using UnityEngine;

public class BattleModeEndView : MonoBehaviour 
{
    public UISprite spriteResult;

    public UILabel lbScore;

    public void ShowResult(int score,int winner)
    {
        // Winner value 2 selects one sprite; every other value, including 0 and 1, selects the
        // other.
        if(winner == 2)
        {
            spriteResult.spriteName = "失败";
        }
        else
        {
            spriteResult.spriteName = "胜利";
        }
        lbScore.text = score.ToString();
    }

    void ShowMain()
    {
        ViewHelp.GetView<GameHUDView>().Hide();
        ViewHelp.GetView<MainMenuView>().Show();

        Destroy(gameObject);
    }

    


    public void JumpToMainPanel()
    {
        ViewHelp.GetView<LoadingView>().LoadLevel("MenuScene", false,ShowMain);
    }
}
