/*
 * Weighted random choice. Certain items have fixed percentages, and extra items split whatever is
 * left of 100. Every change rebuilds integer weights, then consecutive half-open ranges, each
 * mapped to its item. RandomValue draws an integer and returns the item whose range holds it, or
 * default(T) when none does.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Range
{
    /// <summary>
    /// Treated as inclusive; max is exclusive in GetRandomValue, so ranges [0,800) and [800,1400)
    /// do not overlap.
    /// </summary>
    public int min;
    public int max;

    public Range(int min, int max)
    {
        this.min = min;
        this.max = max;
    }
}
public class YRandom<T>
{
    // 1 确定随机物品的生存几率；2 没被设置随机几率的变量将平分剩余几率 3 有几任何不可用数字，一切返回default（T）

    private Dictionary<T, float> dicCertainRadio = new Dictionary<T, float>();//绑定的概率
    private List<T> listExtreRadio = new List<T>();       // 额外随机的值

    private Dictionary<T, int> dicAllRadio = new Dictionary<T, int>(); // 最总随机值

    private Dictionary<Range, T> dicStartRandomValue = new Dictionary<Range, T>(); //level , value startRandomValue

    private float certainPer = 0;           // 已知几率总和
    private float extrePer = MAX_PERCENTAGE;// 额外几率总和

    private int elementLength = 0;          // random机的实体数量


    public YRandom()
    {
    }

    static readonly float MAX_PERCENTAGE = 100;

    private int extreLength
    {
        get
        {
            // Counts the extra items but gives 1 when there are none, so multiplying by it never
            // zeroes the certain weights or the draw range.
            if (listExtreRadio.Count == 0) return 1;
            else
                return listExtreRadio.Count;
        }
    }

    /// <summary>
    /// 获取某项的已知几率
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public float this[T obj]
    {
        get
        {
            // Extra items and unknown items both read as 0 here.
            if (!dicCertainRadio.ContainsKey(obj))
            {
                return 0;
            }
            return dicCertainRadio[obj];
        }
    }
    /// <summary>
    /// 重置最总随机
    /// </summary>
    private void Reset()
    {
        dicAllRadio.Clear();

        // 获取已知的物体随机几率值
        foreach (KeyValuePair<T, float> pair in dicCertainRadio)
        {
            // Certain weights are scaled by the number of extras so that each extra's leftover
            // weight is shared. Example: A=40 with extras B and C gives A 40*2*10=800, B and C 600
            // each, total 2000: 40%, 30%, 30%.
            dicAllRadio.Add(pair.Key, (int)(pair.Value * extreLength * 10));
        }

        // 升级额外的物体随机几率值
        foreach (T obj in this.listExtreRadio)
        {
            // Each extra gets the full leftover times 10; the scaling of certain weights above
            // makes these equal shares of the total.
            dicAllRadio.Add(obj, (int)(extrePer * 10));
        }

        // 确定物体价值的随机区域范围 
        int start = 0;
        dicStartRandomValue.Clear();
        foreach (KeyValuePair<T, int> pair in dicAllRadio)
        {
            // Ranges are laid end to end from 0 in dictionary enumeration order, so the last range
            // ends at the total weight.
            dicStartRandomValue.Add(new Range(start, start + pair.Value), pair.Key);
            start += pair.Value;
        }
    }

    #region 设置选项

    /// <summary>
    /// 删除随机项
    /// </summary>
    /// <param name="elements"></param>
    public void Remove(params T[] elements)
    {
        foreach (T element in elements)
        {
            if (this.dicCertainRadio.ContainsKey(element))
            {
                this.dicCertainRadio.Remove(element);
            }
            else if (this.listExtreRadio.Contains(element))
            {
                this.listExtreRadio.Remove(element);

            }
            else
            {
                // Returning here skips the rebuild below, so elements removed earlier in the same
                // call stay removed while the ranges still hold them until the next change.
                Debug.LogError(element + ", No such random element exists! ");
                return;
            }
        }

        this.SetCertainPer();
        this.Reset();

    }


    /// <summary>
    /// 添加随机项的生存概率
    /// </summary>
    /// <param name="certainElements">0,10,1,10,2,10</param>
    public void SetCertain(params object[] certainElements)
    {
        if (certainElements.Length % 2 != 0)
        {
            Debug.LogError("the params should be in pair,the first is the random object ,the next is its random percentage!");
        }
        for (int i = 0; i < certainElements.Length; i += 2)
        {
            // Arguments alternate key then value. Each value must be a boxed float such as 10f,
            // because unboxing an int with (float) throws.
            T key = (T)certainElements[i];
            float value = (float)certainElements[i + 1];
            // Values must lie in [0,100) and the key must not already be an extra. On rejection,
            // pairs stored earlier in this call stay stored but the ranges are not rebuilt.
            if (value < 0 || value >= 100 || this.listExtreRadio.Contains(key))
            {
                Debug.LogError("wrong in probability!");
                return;
            }

            if (this.dicCertainRadio.ContainsKey(key))
            {
                this.dicCertainRadio[key] = value;
            }
            else
            {
                this.dicCertainRadio.Add(key, value);
            }
        }
        this.SetCertainPer();
        this.Reset();
    }

    /// <summary>
    /// 添加额外的随机项
    /// </summary>
    /// <param name="extreElements"></param>
    public void SetExtra(params T[] extreElements)
    {
        foreach (T element in extreElements)
        {
            // An element that is already an extra or a certain item is skipped.
            if (this.listExtreRadio.Contains(element) || this.dicCertainRadio.ContainsKey(element)) continue;
            this.listExtreRadio.Add(element);
        }
        // The leftover percentage is not recomputed here; it keeps its last value, 100 when no
        // certain item has been set.
        this.Reset();
    }

    /// <summary>
    /// 一切几率总和
    /// </summary>
    private void SetCertainPer()
    {
        this.certainPer = 0;
        foreach (KeyValuePair<T, float> pair in dicCertainRadio)
        {
            this.certainPer += pair.Value;
        }

        extrePer = MAX_PERCENTAGE - certainPer;
        if (extrePer < 0)
        {
            Debug.LogError("totol Percentage should less than 100");
            // A total over 100 drops every certain item, but the leftover keeps its negative value
            // until the next recompute.
            dicCertainRadio.Clear();
            return;
        }
    }
    #endregion



    #region 功能性函数
    /// <summary>
    /// 返回随机值
    /// </summary>
    public T RandomValue
    {
        get
        {
            // Draws from [0, 1000 * extra count). With no extras and certain items summing under
            // 100, e.g. only A=40, A covers [0,400) and draws of 400 to 999 return default(T).
            return this.GetRandomValue(UnityEngine.Random.Range(0, (int)(MAX_PERCENTAGE * 10 * extreLength)));
        }
    }

    private T GetRandomValue(int randomValue)
    {
        foreach (KeyValuePair<Range, T> pair in this.dicStartRandomValue)
        {
            // Linear scan of all ranges; the first range containing the draw wins.
            if (randomValue < pair.Key.max && randomValue >= pair.Key.min)
            {
                return pair.Value;
            }
        }

        return default(T);
    }


    #endregion
}
