/*
 * Shows the level target panel and hides it again. ShowTarget replays the panel's tweens from the
 * start and pauses the board timer. HideTarget clears the spawned target sprites and asks the
 * board whether to show the guide. OutstandingTargetSprites highlights the targets after a short
 * delay.
 */
using UnityEngine;


public class TargetCtrl : UIBaseView
{

    /// <summary>
    /// 任务面板显示文本
    /// </summary>
    public UILabel lbText;
    /// <summary>
    /// 任务面板显示元素
    /// </summary>
    public TweenAlpha tweenAlpha;
    public Transform tranTargetSprites;
    private TweenPosition tweenPos;

    void Awake()
    {
        // Takes the first TweenPosition found on this object or its children.
        tweenPos = GetComponentInChildren<TweenPosition>();
    }

    /// <summary>
    /// 显示任务框
    /// </summary>
    public void ShowTarget(string text)
    {
        Show();
        // Resetting first lets the panel slide in again each time it is shown.
        GameObjectExtension.ResetAllTween(gameObject);
        tweenPos.PlayForward();
        ChessBoard.Instance.stopTime = true;
        lbText.text = text;
    }

    /// <summary>
    /// 隐藏任务框
    /// </summary>
    public void HideTarget()
    {
        // Does nothing when the panel is already hidden, so repeated calls don't run the guide
        // check again.
        if (!isShow)
        {
            return;
        }
        if (tranTargetSprites != null)
        {
            tranTargetSprites.DestroyAllChildren();
        }
        Hide();
        ChessBoard.Instance.JudgeIfShowGameGuide();
    }
    /// <summary>
    /// 突出显示目标块
    /// </summary>
    public void OutstandingTargetSprites()
    {
        // 分数和连接针对的是动态精灵而达到数量则是对每种元素显示一个
        if (UITaskController.instance.condition == Condition.COMB || UITaskController.instance.condition == Condition.SCORE)
        {
            LeanTween.delayedCall(2f,
            () =>
            {
                tweenAlpha.PlayForward();
            });
        }
        else
        {
            LeanTween.delayedCall(0.3f,
                () =>
                {
                    tranTargetSprites.gameObject.PlayForwardAllTween();
                });
        }

    }
}
