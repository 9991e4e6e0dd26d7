/*
 * Groups the FightingConfigVo rows by their type field, 1 to 8, so each power-up screen can fetch
 * its own list of items. Reset empties the grouping and InitDicDateFromConfig fills it from
 * config.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoData : BaseData
{
    //给界面基础战力界面提升的item字典
    //为什么使用字典，而不是列表，是为了根据不同界面的刷新提供刷新对应itemUI的方法
    public Dictionary<int, List<FightingConfigVo>> dicFightingType_Vo = new Dictionary<int, List<FightingConfigVo>>();


    public static PlayerInfoData Ins
    {
        get { return DataManager.Ins.GetBaseData<PlayerInfoData>(); }
    }

    public override void Reset()
    {
        dicFightingType_Vo.Clear();
    }



    /// <summary>
    /// Rows with a type outside 1–8 are dropped. A type key that is already present keeps its old
    /// list, so a second call without Reset does not refresh it.
    /// </summary>
    public void InitDicDateFromConfig()
    {
        var fightingList = ConfigManager.Ins.GetList<FightingConfigVo>();
        if (fightingList != null)
        {
            for (int i = 1; i <= 8; i++)
            {
                List<FightingConfigVo> tempList = new List<FightingConfigVo>();
                for (int j = 0; j < fightingList.Count; j++)
                {
                    if (fightingList[j].type == i)
                    {
                        tempList.Add(fightingList[j]);
                    }
                }

                if (!dicFightingType_Vo.ContainsKey(i))
                    dicFightingType_Vo.Add(i, tempList);
            }
        }

    }
}
