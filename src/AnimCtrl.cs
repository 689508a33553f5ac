/*
 * Drives a chess piece's change animation. Awake collects the renderers and hides the piece, Show
 * makes it visible and enables the Animator, and PlayAnim swaps in the face sprite for a ChessType
 * and raises an Animator bool. ClickEnd and IdleEnd end a run by clearing that bool, firing
 * animCompleteFunc once and hiding again. Hide disables the Animator, so Show has to come before
 * PlayAnim for the animation to advance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimCtrl : UIBaseView
{
    public AnimationClip clickAnim;

    private Animator _animator;
    private tk2dSprite _bodySprite;

    //图片资源
    public Dictionary<ChessType, string> chessTypeSprites = new Dictionary<ChessType, string>()
    {
        {ChessType.RED, "red_face"},
        {ChessType.YELLOW, "yellow_face"},
        {ChessType.BLUE, "blue_face"},
        {ChessType.GREEN, "green_face"},
        {ChessType.CYAN, "purple_face"},
    };

    //操作hide的组件
    List<MeshRenderer> meshRList = new List<MeshRenderer>();

    void Awake()
    {
        _animator = GetComponent<Animator>();
        _bodySprite = GetComponent<tk2dSprite>();
        meshRList.Add(GetComponent<MeshRenderer>());
        var array = GetComponentsInChildren<MeshRenderer>();  
        for (int i = 0; i < array.Length; i++)
        {
            meshRList.Add(array[i]);
        }
        // Starting hidden also leaves the BoxCollider off, so raycasts cannot hit the piece until
        // Show.
        Hide();
    }

    //播放模型变换动画
    public void PlayAnim(AnimType animType, ChessType chessType)
    {
        //图像语言包
        _bodySprite.SetSprite(chessTypeSprites[chessType]);

        // The sprite is set before the branch, so it changes even for an AnimType that neither
        // case handles.
        switch (animType)
        {
            case AnimType.Click:

                PlayClick();
                break;
            case AnimType.Idle:
                PlayIdle();
                break;
        }
    }


    //模型变换动画 Click
    void PlayClick()
    {
        _animator.SetBool("ClickEvent", true);
    }

    //模型变换动画 Idle状态
    void PlayIdle()
    {
        _animator.SetBool("IdleEvent", true);
    }


    public delegate void AnimCompelte();

    //动画回调函数
    public event AnimCompelte animCompleteFunc;

    //ClickIdle 动画回调
    public void ClickEnd()
    {
        _animator.SetBool("ClickEvent", false);
        // The handler runs at most once: it is cleared right after the call, and Hide clears it
        // again.
        if (animCompleteFunc != null)
        {
            animCompleteFunc();
            animCompleteFunc = null;
        }
        Hide();

    }

    //IdleClick 动画回调
    public void IdleEnd()
    {
        Debug.Log("IdleEnd");
        _animator.SetBool("IdleEvent", false);
        if (animCompleteFunc != null)
        {
            animCompleteFunc();
            animCompleteFunc = null;
        }
        Hide();
    }


    #region hide&Show
    public override void Hide()
    {
        //本体渲染
        for (int i = 0; i < meshRList.Count; i++)
        {
            meshRList[i].enabled = false;
        }
        // With the collider off, a hidden piece cannot be hit by the raycast in Click.
        GetComponent<BoxCollider>().enabled = false;
        //动画回调函数制空
        animCompleteFunc = null;
        //播放动画关闭
        _animator.SetBool("ClickEvent", false);
        _animator.SetBool("IdleEvent", false);
        // Both bools are cleared before the Animator is disabled, so a later PlayAnim raises only
        // the one it asks for.
        _animator.enabled = false;
    }

    public override void Show()
    {
        //本体渲染
        for (int i = 0; i < meshRList.Count; i++)
        {
            meshRList[i].enabled = true;
        }
        GetComponent<BoxCollider>().enabled = true;
        _animator.enabled = true;
    }
    #endregion



}
