/*
 * Random helpers backed by one shared System.Random.
 */
using System.Collections.Generic;

/// <summary>
/// 随机数
/// </summary>
public class RandomUtil
{
    /// <summary>
    /// One instance for all calls, so quick successive calls do not repeat the same time-based
    /// seed.
    /// </summary>
    private static readonly System.Random random = new System.Random();

    /// <summary>
    /// [0, max) 的随机整数 max不大于0时返回0
    /// </summary>
    public static int RandomInt(int max)
    {
        if (max <= 0)
        {
            return 0;
        }
        return random.Next(max);
    }

    /// <summary>
    /// 在[min, max]中取count个不重复的整数
    /// </summary>
    public static List<int> getNoRepeatIntList(int count, int min, int max)
    {
        // Draws without replacement from a pool of every value in range; a count above the range
        // size returns all values in random order, and min greater than max gives an empty list.
        List<int> pool = new List<int>();
        for (int i = min; i <= max; i++)
        {
            pool.Add(i);
        }
        List<int> result = new List<int>();
        while (result.Count < count && pool.Count > 0)
        {
            int index = random.Next(pool.Count);
            result.Add(pool[index]);
            pool.RemoveAt(index);
        }
        return result;
    }
}
