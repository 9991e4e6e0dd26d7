/*
 * Turns a reward config row's ';'-separated item and number strings into lists of integers when
 * Init runs.
 */
using System;
using System.Collections.Generic;

public class ActivityRewardConfigVo : BaseConfigVo
{
    public int require;
    public string item;
    public string number;

    public List<int> rewardIDList;//提交道具id列表

    public List<int> rewardNumList;//提交道具数量列表

    /// <summary>
    /// Both item and number must be non-null. Example: item "101;102" and number "5;1" give [101,
    /// 102] and [5, 1]; the lengths of the two lists are not compared.
    /// </summary>
    public override void Init()
    {
        //道具id
        string[] itemStr = item.Split(';');
        rewardIDList = new List<int>();
        for (int i = 0; i < itemStr.Length; i++)
        {
            rewardIDList.Add(GameUtil.IntParse(itemStr[i]));
        }

        //道具数量
        string[] numberStr = number.Split(';');
        rewardNumList = new List<int>();
        for (int i = 0; i < numberStr.Length; i++)
        {
            rewardNumList.Add(GameUtil.IntParse(numberStr[i]));
        }
    }
}
