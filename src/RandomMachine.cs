using System;

//随机方式决定一个结果

public class RandomMachine<T>
{
    /// <summary>
    /// Each slot holds one unit of weight. For example, with size 10, SetProbability(a, 3) and
    /// SetProbability(b, 7) give a 30% and b 70%.
    /// </summary>
    T[] values; // 用来random的T值
    public RandomMachine(int num)
    {
        values = new T[num];
    }

    public T RandomValue
    {
        get
        {
            // Rolls only once every slot is filled.
            if (index != values.Length)
            {
                UnityEngine.Debug.LogError("RandomMachine not ready, set the total probability sum equals to the total probability!");
                return default(T);
            }
            return values[UnityEngine.Random.Range(0, values.Length)];
        }
    }

    int index=0;
    public void SetProbability(T target, int probability)
    {
        // Weights must not exceed the remaining slots, or the write goes past the array.
        for (int i = index; i < index + probability; i++)
        {
            values[i] = target;
        }
        index += probability;
    }

    /// <summary>
    /// 当不传值时清空随机值
    /// </summary>
    /// <param name="totalProbability"></param>
    public void Reset(int totalProbability=-1)
    {
        // With a size, the array is replaced. Without one, the array is emptied. Either way filling
        // starts over at slot zero.
        if (totalProbability!=-1)
        {
            values = new T[totalProbability];
            index = 0;
        }
        else
        {
            index = 0;
        
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = default(T);
            }
        }
    }
}
