/*
 * Weighted random choice: it sums the weights, draws a number in [0, sum], and walks the entries
 * subtracting weights until the draw fits. Example: with {a:1, b:3}, a draw of 2.5 exceeds 1,
 * leaves 1.5, which is at most 3, so b is returned. An empty map returns default(T).
 */
using System;
using System.Collections.Generic;

public class FMath
{
    public FMath()
    {
    }

    /// <summary>
    /// 按权值表随机选取一项
    /// </summary>
    public static T GetRandomByWeightedFrequencyList<T>(Dictionary<T, float> F)
    {
        T result = default(T);

        float sum = 0;
        foreach (KeyValuePair<T, float> pair in F)
        {
            sum += pair.Value;
        }
        double randNum = GetRandomRange(0, sum);//从0(0f)加到sum

        foreach (KeyValuePair<T, float> pair in F)
        {
            if (randNum <= pair.Value)
            {
                result = pair.Key;
                break;
            }
            randNum -= pair.Value;
        }

        return result;
    }

    public static float GetRandomRange(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
