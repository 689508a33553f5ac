/*
 * Drives the level task bar for three kinds of condition. SetTask clears old units, stores the
 * condition and target dictionary, and shows one area: SCORE gets a slider and label, COMB gets a
 * label, and any other condition gets one SingleTaskUnit per key. SetTarget builds the target
 * icons, JumpTargets flies each icon to its task unit and then shows the tasks, and UpdateValue
 * pushes new counts. Awake stores this object in the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITaskController : UIBaseView
{

    public static UITaskController instance;

    public UISprite[] sprite;

    public UILabel lbCombNum;
    private Condition _condition;
    private int targetNum;
    private float currentNum;

    public Transform tranTarget;
    public TweenAlpha targetAlphaTween;

    public GameObject goScore;
    public GameObject goComb;
    public GameObject goOther;

    private Dictionary<int, SingleTaskUnit> dicTasks = new Dictionary<int, SingleTaskUnit>();
    private Dictionary<int, GameObject> dicTargetObjs = new Dictionary<int, GameObject>();

    private UISlider targetBar;

    private Dictionary<int, int> dicTargets;
    private UILabel label;
    private int index;

    public Condition condition 
    {
        get { return _condition; }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 生成任务
    /// </summary>
    public void SetTask(Condition condition,Dictionary<int,int> dic)
    {
        Reset();
        currentNum = 0;
        _condition = condition;
        dicTargets = dic;
        goScore.SetActive(false);
        goComb.SetActive(false);
        goOther.SetActive(false);

        if (condition == Condition.SCORE)
        {
            goScore.SetActive(true);

            label = goScore.GetComponentInChildren<UILabel>();
            targetBar = goScore.GetComponentInChildren<UISlider>();
            targetBar.value = 0;

            // SCORE and COMB both read key 6, so dic must contain it or the indexer throws.
            targetNum = dic[6];
            label.text = dic[6].ToString();
        }
        else if (condition == Condition.COMB)
        {
            goComb.SetActive(true);
            label = goComb.GetComponentInChildren<UILabel>();
            targetNum = dic[6];
            label.text = dic[6].ToString();
        }
        else
        {

            float gridWidth = 65f;
            float gridX = -350;

            int taskNum = dic.Count;
            int i = 0;

            foreach (int key in dic.Keys)
            {
                // Units sit 130 apart centred on -350: with 3 tasks x is -480, -350 and -220.
                GameObject go = Instance.InitByLP("TaskUnit", i.ToString(), goOther.transform, new Vector3(gridX + (1 - taskNum) * gridWidth + i * gridWidth * 2, -140, 0));
                SingleTaskUnit unit = go.GetComponent<SingleTaskUnit>();
                unit.InitTask(condition, key, dic[key]);
                // Reset cleared dicTasks and the keys come from a dictionary, so Add meets no
                // duplicate here.
                dicTasks.Add(key, unit);
                i++;

            }
        }
    
    }

    public void ShowTask()
    {
        goOther.SetActive(true);
        foreach (int key in dicTasks.Keys)
        {
            dicTasks[key].PlayAnim();
        }

    }


    public void SetTarget()
    {
        int i = 0;
        tranTarget.DestroyAllChildren();
        dicTargetObjs.Clear();

        // The single COMB icon is not stored in dicTargetObjs, so JumpTargets moves nothing for
        // COMB.
        if (condition == Condition.COMB)
        {
            GameObject go = Instance.InitByLP("TargetUnit", i.ToString(), tranTarget, new Vector3(-450, 5, 0));
            go.GetComponent<TargetUnit>().Show("rank_combo" );
        }
        else if (condition == Condition.SCORE)
        {

        }
        else
        {
            foreach (int key in dicTargets.Keys)
            {
                // Icons sit 150 apart centred on -450: with 2 targets x is -525 and -375.
                GameObject go = Instance.InitByLP("TargetUnit", i.ToString(), tranTarget, new Vector3(-450 + (1 - dicTargets.Count) * 75 + i * 150, 5, 0));
                go.GetComponent<TargetUnit>().Show(SpriteHelper.GetSprite(condition, key));
                i++;

                dicTargetObjs.Add(key, go);
            }
        }
    }

    /// <summary>
    /// 目标飞向任务栏的动画
    /// </summary>
    public void JumpTargets()
    {
        foreach (int key in dicTargetObjs.Keys)
        {
            int type = key;
            // type copies the key for the closure; each target's completion runs ShowTask and
            // plays the alpha tween again, once per target.
            LeanTween.move(dicTargetObjs[type], dicTasks[type].transform.position, 0.5f).setDelay(1f).setOnComplete(()=>
            {
                Destroy(dicTargetObjs[type]);
                ShowTask();
                targetAlphaTween.PlayForward();
            });
        }
    }

    /// <summary>
    /// 重置任务
    /// </summary>
    public void Reset()
    {
        // Task objects are destroyed only while goOther is active in the hierarchy; dicTasks is
        // cleared either way.
        if (goOther.activeInHierarchy)
        {
            goOther.transform.DestroyAllChildren();
        }
        dicTasks.Clear();
    }

    public Vector3 GetPos(int type = 6)
    {
        // SCORE and COMB have no task unit, so the origin is returned; other conditions throw if
        // type is not a task key.
        if (_condition == Condition.SCORE || _condition == Condition.COMB)
        {
            return Vector3.zero;
        }
        return dicTasks[type].transform.position;
    }

    public void UpdateValue(int updateNum,int type = 6)
    {
        if (_condition == Condition.SCORE)
        {
            // The cast avoids integer division: 150 of a 300 target gives 0.5.
            targetBar.value = (float)updateNum / targetNum;
			Mathf.Clamp01(targetBar.value);
        }
        else if (_condition == Condition.COMB)
        {

        }
        else
        {
            // Counts only go down: an updateNum above the unit's current count is ignored, so 3
            // after 2 leaves 2.
            if (dicTasks[type].GetNum() < updateNum)
            {
                return;
            }
            dicTasks[type].UpdateTask(updateNum);
        }
    }
}
