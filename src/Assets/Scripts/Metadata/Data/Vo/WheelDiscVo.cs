/*
 * Wraps one wheel disc type and its server message, whose grainPrintsId array holds the
 * grain-print id in each slot. The constructor and UpdateInfo both look up the config row with id
 * type*1000+1. Most queries resolve each slot id through ConfigManager into a
 * GrainPrintingConfigVo and then count, sum or sort those rows. The red-point check also compares
 * slots against the bag list from GrainPrintingData. Cap and slot unlock values come from
 * ';'-separated strings in CurConfigManager entries 8306 and 8303.
 */
using System.Collections.Generic;

public class WheelDiscVo
{
    public int wheelDiscType;
    public WheelDiscMessageVo messageVo;
    public WheelDiscConfigVo configVo;

    public WheelDiscVo (int _wheelDiscType,WheelDiscMessageVo _messageVo)
    {
        this.wheelDiscType = _wheelDiscType;
        this.messageVo = _messageVo;
        Init();
    }

    private void Init()
    {
        // For example, type 3 gives id 3001, which is the same id/1000 grouping that
        // GetUnLockAttributeList tests against.
        int id = this.wheelDiscType*1000+1;
        WheelDiscConfigVo vo = ConfigManager.Ins.Get<WheelDiscConfigVo>(id);
        if(vo != null)
        {
            this.configVo = vo;
        }
        else
        {
            LogUtil.LogError_sys("WheelDiscVo Init WheelDiscConfigVo 未找到：id = " + id,false);
        }
    }

    public void UpdateInfo()
    {
        Init();
    }

    /// <summary>
    /// A slot id of 0 alone is enough for the red point; otherwise the result comes from the bag
    /// comparison. Returns false when there is no message.
    /// </summary>
    public bool HasWheelDiscRedPoint()
    {
        if(this.messageVo == null)
        {
            return false;
        }
        for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
        {
            if(messageVo.grainPrintsId[i] == 0)
            {
                return true;
            }
        }

        return IsHaveHighQualityGrianPrintInBag();
    }

    /// <summary>
    /// Chooses the first type with three or more prints on this disc. For each slotted print found
    /// in GrainPrintingData, it then scans the whole bag and returns true if any bag print's id%100
    /// is higher than the one it is compared with.
    /// </summary>
    public bool IsHaveHighQualityGrianPrintInBag()
    {
        //拿到要升级的溢印Type
        int type = -1;
        int[] countArr = GetCountByType();
        // The type is the index plus one, so three prints counted at index 1 give type 2. It stays
        // -1 when no type reaches three.
        for (int i = 0; i < countArr.Length; i++)
        {
            if(countArr[i] >= 3)
            {
                type = i + 1;

                break;
            }    
        }
        List<GrainPrintingVo> allBagGrainPrintList = GrainPrintingData.Ins.GetGrainPrintList();
        bool hasRedPoint = false;
        for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
        {
            GrainPrintingVo grainPrintVo = GrainPrintingData.Ins.GetGrainPrint(messageVo.grainPrintsId[i]);

            if (grainPrintVo != null && grainPrintVo.configVo != null && grainPrintVo.messageVo != null)
            {
                for (int j = 0; j < allBagGrainPrintList.Count; j++)
                {
                    // Bag prints of the chosen type are compared with every slotted print of that
                    // type. All other bag prints, and every bag print when type is -1, are
                    // compared with the current slot's print.
                    if (allBagGrainPrintList[j].configVo.wenyintype == type&&type!=-1)
                    {
                        List<GrainPrintingConfigVo> list = GetOneGrainPrintListByType(allBagGrainPrintList[j].configVo.wenyintype);
                        for (int k = 0; k < list.Count; k++)
                        {
                            // Only the last two digits of the ids are compared, so 2105 (05) beats
                            // 2103 (03). The break leaves only the k loop, and the outer scans
                            // continue.
                            if(allBagGrainPrintList[j].configVo.id%100 > list[k].id%100)
                            {
                                hasRedPoint = true;
                                break;
                            }

                        }
                    }
                    else
                    {
                        if (allBagGrainPrintList[j].configVo.id%100 > grainPrintVo.configVo.id%100)
                        {
                            hasRedPoint = true;
                        }
                    }
                }
            }
        }
        return hasRedPoint;
    }
    /// <summary>
    /// 获得此轮盘槽中此类型的溢印列表
    /// </summary>
    /// <param name="type">溢印类型1-5</param>
    public List<GrainPrintingConfigVo> GetOneGrainPrintListByType(int type)
    {
        List<GrainPrintingConfigVo> configVoList = new List<GrainPrintingConfigVo>();
        if (messageVo != null)
        {
            for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
            {
                GrainPrintingConfigVo grainPrintVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(messageVo.grainPrintsId[i]);
                if (grainPrintVo != null && grainPrintVo.wenyintype == type)
                {
                    configVoList.Add(grainPrintVo);
                }
            }
        }
        if(configVoList.Count > 1)
        {
            // The comparer puts higher wenyinquality first; for example, qualities 1, 3 and 2 sort
            // to 3, 2, 1.
            configVoList.Sort((GrainPrintingConfigVo a,GrainPrintingConfigVo b)=>{
                if(a.wenyinquality > b.wenyinquality)
                {
                    return -1;
                }
                else if(a.wenyinquality < b.wenyinquality)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            });
        }
        return configVoList;
    }
    /// <summary>
    /// 轮盘Vo的某个溢印类型 以及对应的数量
    /// </summary>
    /// <param name="type"></param>溢印类型1-5
    /// <returns></returns>
    public int GetSetGrainDiscCountByType(int type)
    {
        int num = 0;
        if (messageVo != null)
        {
            for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
            {
                GrainPrintingConfigVo grainPrintVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(messageVo.grainPrintsId[i]);
                if (grainPrintVo != null && grainPrintVo.wenyintype == type)
                {
                    num++;
                }

            }
        }
        return num;
    }
    /// <summary>
    /// 轮盘Vo的所有类型 以及对应的数量
    /// </summary>
    public int[] GetCountByType()
    {
        int[] countArr = new int[5];
        if (messageVo != null)
        {
            for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
            {
                GrainPrintingConfigVo grainPrintVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(messageVo.grainPrintsId[i]);
                if (grainPrintVo != null)
                {
                    switch (grainPrintVo.wenyintype)
                    {
                        case (int)GrainPrintingType.Gold:
                            countArr[0]++;
                            break;
                        case (int)GrainPrintingType.Wood:
                            countArr[1]++;
                            break;
                        case (int)GrainPrintingType.Water:
                            countArr[2]++;
                            break;
                        case (int)GrainPrintingType.Fire:
                            countArr[3]++;
                            break;
                        case (int)GrainPrintingType.Soil:
                            countArr[4]++;
                            break;
                        default:
                            break;
                    }

                }

            }
        }
        return countArr;

    }
    /// <summary>
    /// 轮盘Vo的某个溢印类型是否达到最大
    /// </summary>
    public bool isReachMaxCount(int type)
    {
        int num = GetSetGrainDiscCountByType(type);
        string str = CurConfigManager.Ins.GetCurCurConfigValue(8306);
        string[] arr = str.Split(';');
        if (arr.Length > 0)
        {
            return num >= System.Convert.ToInt32(arr[0]);
        }
        return false;
    }
    /// <summary>
    /// 轮盘获得所有溢印的总等级
    /// </summary>
    public int GetGrainPrintTotalLevel()
    {
        int totalLevel = 0;

        if (messageVo != null)
        {
            for (int i = 0; i < messageVo.grainPrintsId.Length; i++)
            {
                GrainPrintingConfigVo grainPrintVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(messageVo.grainPrintsId[i]);
                if (grainPrintVo != null)
                {
                    totalLevel += grainPrintVo.wenyinlevel;
                }
            }
        }
        return totalLevel;
    }

    /// <summary>
    /// 轮盘详情中的装备加成介绍 和 解锁条件
    /// </summary>
    public List<AttributeInfo> GetUnLockAttributeList(int level)
    {
        List<AttributeInfo> infos = new List<AttributeInfo>();
        List<WheelDiscConfigVo> vos = ConfigManager.Ins.GetList<WheelDiscConfigVo>();
        foreach (var item in vos)
        {
            if (item.id / 1000 == GrainPrintingData.Ins.curSelectWheelDiscType)
            {
                int i = 0;
                foreach (var item1 in item.propertyAddDic)
                {
                    // Only the first property of a row (i == 0) carries the level, number and lock
                    // markers. For example, unlocklevel 10 against level 8 marks the row locked
                    // and uses the first colour code for all of its lines.
                    AttributeInfo info = new AttributeInfo()
                    {
                        showNumInfo = i == 0,
                        level = item.lunpanlevel,
                        attrDesc = GrainPrintingData.Ins.GetDesc(item1.Key, item1.Value),
                        showLevelInfo = i == 0,
                        showLock = item.unlocklevel > level && i == 0,
                        color = item.unlocklevel > level ? "bebeb7" : "16bc0a",
                        unLockLevel = item.unlocklevel
                    };
                    i++;
                    infos.Add(info);
                }
            }

        }
        return infos;
    }

    /// <summary>
    /// 目前轮盘五个卡槽的开启条件 根据slotId 得到此卡槽开启的轮盘等级，所有轮盘等级相加要满足条件才能打开
    /// </summary>
    /// <returns>The wheel disc slot unlock level.</returns>
    /// <param name="slotId">Slot identifier.</param>
    public int GetWheelDiscSlotUnlockLevel(int slotId)
    {
        string str = CurConfigManager.Ins.GetCurCurConfigValue(8303);
        string[] arr = str.Split(';');
        int wheelDiscLevel = 0;
        if (arr.Length >= slotId)
        {
            wheelDiscLevel = System.Convert.ToInt32(arr[slotId - 1]);
        }
        return wheelDiscLevel;
    }
    /// <summary>
    /// The scan runs from the last config row to the first and returns the first row of the type
    /// whose unlocklevel is within totalLevel. If rows are stored in ascending unlock order, this
    /// is the highest tier reached: unlock levels 0, 10 and 20 with totalLevel 15 give the 10 row.
    /// Returns null when no row qualifies.
    /// </summary>
    public WheelDiscConfigVo GetWheelDiscName(int type, int totalLevel)
    {
        List<WheelDiscConfigVo> wheelDiscConfigList = new List<WheelDiscConfigVo>();
        List<WheelDiscConfigVo> list = ConfigManager.Ins.GetList<WheelDiscConfigVo>();
        list.Reverse();
        foreach (var item in list)
        {
            if (System.Convert.ToInt32(item.lunpantype) == type)
            {
                wheelDiscConfigList.Add(item);
            }
        }
        foreach (var item in wheelDiscConfigList)
        {
            if (item.unlocklevel <= totalLevel)
            {
                return item;
            }
        }
        return null;

    }

    /// <summary>
    /// Uses the same reversed, type-filtered scan to map a disc level to that row's unlocklevel.
    /// Returns -1 when no row of the type has that lunpanlevel.
    /// </summary>
    public int ConvertWheelDiscLevelToGrainPrintLevel(int type, int wheelDiscLevel)
    {
        List<WheelDiscConfigVo> wheelDiscConfigList = new List<WheelDiscConfigVo>();
        List<WheelDiscConfigVo> list = ConfigManager.Ins.GetList<WheelDiscConfigVo>();
        list.Reverse();
        foreach (var item in list)
        {
            if (System.Convert.ToInt32(item.lunpantype) == type)
            {
                wheelDiscConfigList.Add(item);
            }
        }
        for (int i = 0; i < wheelDiscConfigList.Count; i++)
        {
            if(wheelDiscConfigList[i].lunpanlevel == wheelDiscLevel)
            {
                return wheelDiscConfigList[i].unlocklevel;
            }
        }
        return -1;
    }
}
