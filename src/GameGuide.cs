/*
 * Holds guide steps and their texts, each keyed by an int index, and looks either one up by that
 * index. Both lookups scan their list in order and return the first entry whose index matches;
 * when none does, they return null for a step and an empty string for a text. OneGameGuide's full
 * constructor replaces null block lists with empty ones, so both lists are non-null when it
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game guide.  第一种类型引导，每个引导包含一句话，一张引导单词图片，一个手指动画。名称：pic_guide_text
/// 第二种类型引导，引导动态单词，没有引导图片，有手指动画
/// </summary>
public class GameGuide
{
    public List<OneGameGuide> gameGuideList;
    public List<OneGameGuideDepict> gameGuideDepictList;

    public OneGameGuide GetGameGuide(int guideIndex)
    {
        for (int i = 0; i < gameGuideList.Count; i++)
        {
            if (gameGuideList[i].index == guideIndex)
            {
                return gameGuideList[i];
            }
        }

        return null;
    }

    public string GetGameGuideDepict(int guideIndex)
    {
        for (int i = 0; i < gameGuideDepictList.Count; i++)
        {
            if (gameGuideDepictList[i].index == guideIndex)
            {
                return gameGuideDepictList[i].content;
            }
        }

        return string.Empty;
    }
}

public class OneGameGuideDepict
{
    public int index;
    public string content;

    public OneGameGuideDepict() { }

    public OneGameGuideDepict(int index, string content)
    {
        this.index = index;
        this.content = content;
    }
}

public class OneGameGuide
{
    public int index;
    public int level;
    public int moveStep;//执行该引导需要多少回移动步骤
    public Vector2 fromFingerPos;
    public Vector2 toFingerPos; 
    public int fingerPointIndex;//手指动画Index
    public int contentPosIndex;//对话框位置坐标
    
    public List<Vector2> showBlockList;
    public List<Vector2> touchableBlockList;

    public bool clickToClose;//点击全屏时隐藏
    public bool nextStepToClose;//影响下步隐藏

    /// <summary>
    /// The parameterless constructor leaves both block lists null, unlike the full one.
    /// </summary>
    public OneGameGuide() { }

    public OneGameGuide(int index, int level, int moveStep, Vector2 fromFingerPos, Vector2 toFingerPos, int fingerPointIndex, int contentPosIndex, bool clickToClose, bool nextStepToClose, List<Vector2> showBlockList = null, List<Vector2> touchableBlockList = null)
    {
        this.index = index;
        this.level = level;
        this.moveStep = moveStep;
        this.fromFingerPos = fromFingerPos;
        this.toFingerPos = toFingerPos;
        this.fingerPointIndex = fingerPointIndex;
        this.contentPosIndex = contentPosIndex;
        this.clickToClose = clickToClose;
        this.nextStepToClose = nextStepToClose;
        // A null argument becomes an empty list, so callers can iterate it or call Contains
        // without a null check.
        this.showBlockList = showBlockList == null ? new List<Vector2>() : showBlockList;
        this.touchableBlockList = touchableBlockList == null ? new List<Vector2>() : touchableBlockList; 
    }
}
