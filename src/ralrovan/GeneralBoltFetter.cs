/*
 * Reads bond configuration rows, handles the server push that a bond was reached, and chooses
 * which bond level to show for a bond type. FetterConfigVo.Init turns the semicolon lists into
 * leader ids and attribute entries. GeneralFetterNotify looks up a row by preId, stores the rob
 * flag on it and queues it for the achievement popup. FetterMgr is one static instance that
 * filters rows by pre_type_id, sorts them with SortUtil and counts owned generals against
 * level_parameter, reusing its scratch list and string fields on every call.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 羁绊配置
/// </summary>
public class FetterConfigVo : BaseConfigVo
{
    public int pre_type_id;//羁绊type类型
    public string pre_name;
    public string pre_nameEnglish;
    public string pre_nameKorean;
    public string pre_nameTw;

    public string name
    {
        get { return GetStrByType(pre_name, pre_nameEnglish, pre_nameKorean, pre_nameTw); }
    }

    public string leader;
    public int level;
    public int level_parameter;
    public string att;
    public string att_rob;
    public string Reach;


    /// <summary>
    /// Filled by Init from leader, e.g. "101;102" gives {101, 102}; every entry must parse as an
    /// int or Init throws, so an empty leader string fails as well.
    /// </summary>
    public int[] leaderArr;
    /// <summary>
    /// Raw "type|value" entries from att, split on ';' by Init and parsed later by
    /// FetterMgr.GetFetterAttrStr; addAttrs_Rob holds the same kind of entries from att_rob.
    /// </summary>
    public string[] addAttrs;

    public string[] addAttrs_Rob;

    /// <summary>
    /// Set by GeneralFetterNotify from the push's rob flag before the row is queued.
    /// </summary>
    public bool isShowAttrRob;


    public override void Init()
    {
        string[] leaderStrArr = leader.Split(';');
        leaderArr = new int[leaderStrArr.Length];
        for (int i = 0; i < leaderArr.Length; i++)
        {
            leaderArr[i] = int.Parse(leaderStrArr[i]);
        }

        addAttrs = att.Split(';');
        addAttrs_Rob = att_rob.Split(';');
    }
}
/// <summary>
/// 武将羁绊
/// </summary>
public class GeneralFetterNotifyMsgVo : BaseMessageVo
{
    [MessageMember(1)]
    public int preId;
    [MessageMember(2)]
    public bool rob;
}

/// <summary>
/// 武将羁绊达成推送 3910
/// </summary>
public class GeneralFetterNotify : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralFetterNotifyMsgVo generalFetterNotifyMsgVo = baseMessageVo as GeneralFetterNotifyMsgVo;
        FetterConfigVo configVo = ConfigManager.Ins.Get<FetterConfigVo>(generalFetterNotifyMsgVo.preId);
        if (configVo != null)
        {
            configVo.isShowAttrRob = generalFetterNotifyMsgVo.rob;
            AchieveData.Ins.newAchieves.Enqueue(configVo);
        }
        // Checks the whole queue rather than this message, so entries queued earlier still open
        // the popup even when preId matched no row.
        if (AchieveData.Ins.newAchieves.Count > 0)
        {
            MediatorManager.Ins.GetBaseMediator<AchieveReachMediator>().ShowAchieveReach();

        }
    }
}


public class FetterMgr
{

    public static readonly FetterMgr Ins = new FetterMgr();

    /// <summary>
    /// Side output of GetFetterConfigVo: reach when some row's requirement is met, not when none
    /// is; GetMaxLevelFetterConfigVo leaves it unchanged.
    /// </summary>
    public FetterReachType curFetterReachType;

    /// <summary>
    /// Both lookup methods clear and refill this list, so each call replaces what the previous one
    /// collected.
    /// </summary>
    private List<FetterConfigVo> filterSameTypeList = new List<FetterConfigVo>();

    private string[] attrs;

    private string resultTips;


    //获取等级最低的羁绊预设
    public FetterConfigVo GetFetterConfigVo(int fetterType)
    {
        List<FetterConfigVo> list = ConfigManager.Ins.GetList<FetterConfigVo>();
        filterSameTypeList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pre_type_id == fetterType)
            {
                filterSameTypeList.Add(list[i]);
            }
        }
        if (filterSameTypeList.Count <= 0)
        {
            return null;
        }


        SortUtil.Sort(filterSameTypeList);
        // Walks rows in sort order and returns the first whose owned leaders reach
        // level_parameter; e.g. leaders {101,102,103} with 101 and 103 owned count 2, enough when
        // level_parameter is 2. Here ownership only needs MGetGeneral to be non-null, while
        // IsShowGrabTips also needs isExist.
        for (int i = 0; i < filterSameTypeList.Count; i++)
        {
            int[] leaderArr = filterSameTypeList[i].leaderArr;
            int ownLeaderCount = 0;
            for (int j = 0; j < leaderArr.Length; j++)
            {
                if (GeneralData.Ins.MGetGeneral(leaderArr[j]) != null)
                {
                    ownLeaderCount++;
                }
            }
            if (ownLeaderCount >= filterSameTypeList[i].level_parameter)
            {
                curFetterReachType = FetterReachType.reach;
                return filterSameTypeList[i];
            }
        }
        curFetterReachType = FetterReachType.not;
        // No row is satisfied, so report not and fall back to the last row in sort order.
        return filterSameTypeList[filterSameTypeList.Count - 1];
    }

    //获取等级最高的羁绊预设
    public FetterConfigVo GetMaxLevelFetterConfigVo(int fetterType)
    {
        List<FetterConfigVo> list = ConfigManager.Ins.GetList<FetterConfigVo>();
        filterSameTypeList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pre_type_id == fetterType)
            {
                filterSameTypeList.Add(list[i]);
            }
        }
        if (filterSameTypeList.Count <= 0)
        {
            return null;
        }

        SortUtil.Sort(filterSameTypeList);
        // Same filter and sort as GetFetterConfigVo, but returns the first row without checking
        // ownership or setting curFetterReachType.
        return filterSameTypeList[0];
    }


    //通过武将id来判断抢夺属性是否显示
    public bool IsShowGrabTips(FetterConfigVo fetterConfigVo)
    {
        if (fetterConfigVo == null)
        {
            return false;
        }
        int leaderCount = 0;
        GeneralVo generalVo = null;
        for (int i = 0; i < fetterConfigVo.leaderArr.Length; i++)
        {
            generalVo = GeneralData.Ins.MGetGeneral(fetterConfigVo.leaderArr[i]);
            if (generalVo != null && generalVo.messageVo.isExist)
            {
                leaderCount++;
            }
        }
        // True when fewer existing leaders than level_parameter are counted, e.g. 2 found where 3
        // are required.
        return leaderCount < fetterConfigVo.level_parameter;
    }

    public string GetFetterAttrStr(FetterConfigVo fetterConfigVo, bool showGrabTips)
    {
        resultTips = string.Empty;
        if (showGrabTips)
        {
            attrs = fetterConfigVo.addAttrs_Rob;
        }
        else
        {
            attrs = fetterConfigVo.addAttrs;
        }
        //5001|3;5002|8;5005|7
        for (int i = 0; i < attrs.Length; i++)
        {
            // Each entry is "type|value"; the type selects an AttConfigVo whose txt has "%s"
            // replaced by value times 100, so 0.5 shows as 50. Entries with fewer than two parts
            // or an unknown type add only the separator.
            string[] attrConfig = attrs[i].Split('|');
            int type = 0;
            if (attrConfig.Length >= 2)
            {
                type = int.Parse(attrConfig[0]);
                AttConfigVo attConfigVo = ConfigManager.Ins.Get<AttConfigVo>(type);
                if (attConfigVo != null)
                {
                    float value = float.Parse(attrConfig[1]) * 100;//默认是0.12
                    resultTips += attConfigVo.txt.Replace("%s", value.ToString());

                }
            }
            // Appended after every entry, so the result ends with a space.
            resultTips += " ";
        }
        return resultTips;
    }

}
