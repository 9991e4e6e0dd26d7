/*
 * Client-side store of wheel discs and grain printings, reached through Ins from DataManager.
 * Receive handlers feed server messages into UpdateWheelDisc(s) and UpdateGrainPrint(s). These
 * merge each message into an existing entry or create a new one, call UpdateInfo, and fire a
 * delegate with the key so UI can refresh. The Send methods only build and send requests; local
 * state changes when replies reach those update methods. The class also formats attribute bonus
 * text and maps type numbers to localized names and icons. Init seeds four wheel discs, and Reset
 * empties both dictionaries and drops listeners.
 */
using System.Collections.Generic;
using System.Text;
using System;

public class GrainPrintingData : BaseData
{
    public static GrainPrintingData Ins { get { return DataManager.Ins.GetBaseData<GrainPrintingData>(); } }

    /// <summary>
    /// Each listener slot is a single Action field, so assigning with = replaces any earlier
    /// listener. UpdateWheelDisc, UpdateGrainPrint, LevelUpGrainPrintDel and
    /// UnlockWheelDiscSlotReceive fire them.
    /// </summary>
    public Action<int> updateWheelDiscDelegate;
    public Action<int> UpdateGrainPrintingsDelegate;
    public Action<int> UpdateGrainPrintingsInfoDelegate;
    public Action<int, int[]> UnLockSlotSuccessDelegate;
    public Action<bool> LevelUpGrainPrintDelegate;

    public int curSelectWheelDiscType;

    //纹印槽
    public Dictionary<int, WheelDiscVo> dicWheelDiscType_Vo = new Dictionary<int, WheelDiscVo>();

    //纹印
    public Dictionary<int, GrainPrintingVo> dicGrainPrintType_Vo = new Dictionary<int, GrainPrintingVo>();


    public override void Init()
    {
        // Seeds wheel disc types 1 to 4 with -1 in each of five positions, so GetWheelDisc returns
        // a value before any server state arrives. All four seed messages hold this same d2 array.
        int[] d2 = { -1, -1, -1, -1, -1 };

        AddWheelDisc(1, d2);
        AddWheelDisc(2, d2);
        AddWheelDisc(3, d2);
        AddWheelDisc(4, d2);
    }

    /// <summary>
    /// Creates an entry only when the id is absent. Otherwise it returns the existing entry and
    /// discards the freshly built message, so a second Init keeps the earlier state.
    /// </summary>
    private WheelDiscVo AddWheelDisc(int WheelDiscId, int[] defaultState)
    {
        WheelDiscMessageVo messageVo = new WheelDiscMessageVo();
        messageVo.wheelDiscType = WheelDiscId;
        messageVo.grainPrintsId = defaultState;

        if (!dicWheelDiscType_Vo.ContainsKey(WheelDiscId))
        {
            WheelDiscVo vo = new WheelDiscVo(WheelDiscId, messageVo);
            dicWheelDiscType_Vo.Add(WheelDiscId, vo);
        }
        return dicWheelDiscType_Vo[WheelDiscId];
    }

    public override void Reset()
    {
        // Init is not called here, so after a Reset the four seeded wheel discs are gone until
        // Init runs again or the server sends them.
        dicWheelDiscType_Vo.Clear();
        dicGrainPrintType_Vo.Clear(); 
        UpdateGrainPrintingsDelegate = null;
        updateWheelDiscDelegate = null;
        UnLockSlotSuccessDelegate = null;
        LevelUpGrainPrintDelegate = null;
        curSelectWheelDiscType = 0;
    }
    //@@@@@@@@@@@@ START  WheelDisc Relative Functions@@@@@@@@@@@@@@
    public void UpdateWheelDiscs(List<WheelDiscMessageVo> wheelDiscList)
    {
        // A null list throws on foreach; a null item is skipped inside UpdateWheelDisc.
        foreach (var item in wheelDiscList)
        {
            UpdateWheelDisc(item);
        }
    }

    /// <summary>
    /// Merges by wheelDiscType. An entry with a message gets UpdateData, an entry without one
    /// adopts the incoming message, and an unknown type gets a new WheelDiscVo. Returns null only
    /// when the message is null.
    /// </summary>
    public WheelDiscVo UpdateWheelDisc(WheelDiscMessageVo wheelDiscMessageVo)
    {
        if (wheelDiscMessageVo == null)
        {
            return null;
        }
        int wd_type = wheelDiscMessageVo.wheelDiscType;
        if (dicWheelDiscType_Vo.ContainsKey(wd_type))
        {
            if (dicWheelDiscType_Vo[wd_type].messageVo != null)
            {
                dicWheelDiscType_Vo[wd_type].messageVo.UpdateData(wheelDiscMessageVo);
            }
            else
            {
                dicWheelDiscType_Vo[wd_type].messageVo = wheelDiscMessageVo;
            }
        }
        else
        {
            WheelDiscVo vo = new WheelDiscVo(wd_type, wheelDiscMessageVo);
            dicWheelDiscType_Vo.Add(wd_type, vo);
        }

        // UpdateInfo runs before the delegate so that listeners read the recomputed state of the
        // disc whose type they receive.
        dicWheelDiscType_Vo[wd_type].UpdateInfo();
        if (updateWheelDiscDelegate != null)
        {
            updateWheelDiscDelegate(wd_type);
        }
        return dicWheelDiscType_Vo[wd_type];
    }



    public WheelDiscVo GetWheelDisc(int wd_type)
    {
        // Returns null for an unknown type; types 1 to 4 exist once Init has run.
        if (dicWheelDiscType_Vo.ContainsKey(wd_type))
        {
            return dicWheelDiscType_Vo[wd_type];
        }
        return null;
    }

    public List<WheelDiscVo> GetWheelDiscList()
    {
        // New list filled in dictionary enumeration order. Changing the list leaves the store
        // alone, but the WheelDiscVo objects in it are the stored ones.
        List<WheelDiscVo> list = new List<WheelDiscVo>();
        foreach (var item in dicWheelDiscType_Vo.Values)
        {
            list.Add(item);
        }

        return list;
    }

    //@@@@@@@@@@@@ END  WheelDisc Relative Functions @@@@@@@@@@@@@@@@



    //@@@@@@@@@@@@ START  GrainPrinting Relative Functions @@@@@@@@@@@@@@@@

    public void UpdateGrainPrintings(List<GrainPrintingMessageVo> grainPrintList)
    {
        // Same pattern as UpdateWheelDiscs: a null list throws, and UpdateGrainPrintingsDelegate
        // fires once per non-null item.
        foreach (var item in grainPrintList)
        {
            UpdateGrainPrint(item);
        }
    }
    /// <summary>
    /// Same merge as UpdateWheelDisc, keyed by grainPrintingId. An entry whose count reaches 0
    /// stays in the dictionary; only GetGrainPrintList filters it out.
    /// </summary>
    public GrainPrintingVo UpdateGrainPrint(GrainPrintingMessageVo grainPrintMessageVo)
    {
        if (grainPrintMessageVo == null)
        {
            return null;
        }

        int id = grainPrintMessageVo.grainPrintingId;
        if (dicGrainPrintType_Vo.ContainsKey(id))
        {
            if (dicGrainPrintType_Vo[id].messageVo != null)
            {
                dicGrainPrintType_Vo[id].messageVo.UpdateData(grainPrintMessageVo);
            }
            else
            {
                dicGrainPrintType_Vo[id].messageVo = grainPrintMessageVo;
            }
        }
        else
        {
            GrainPrintingVo vo = new GrainPrintingVo(id, grainPrintMessageVo);
            dicGrainPrintType_Vo.Add(id, vo);
        }

        dicGrainPrintType_Vo[id].UpdateInfo();
        if (UpdateGrainPrintingsDelegate != null)
        {
            UpdateGrainPrintingsDelegate(id);
        }
        return dicGrainPrintType_Vo[id];
    }

    public void LevelUpGrainPrintDel(bool success)
    {
        // Fires through Ins rather than this, so the listener on the instance DataManager returns
        // is the one called.
        if (Ins.LevelUpGrainPrintDelegate != null)
        {
            Ins.LevelUpGrainPrintDelegate(success);
        }
    }

    public GrainPrintingVo GetGrainPrint(int id)
    {
        // Returns null for an unknown id. It can still return entries with a count of 0 or without
        // a config.
        if (dicGrainPrintType_Vo.ContainsKey(id))
        {
            return dicGrainPrintType_Vo[id];
        }
        return null;
    }

    public List<GrainPrintingVo> GetGrainPrintList()
    {
        List<GrainPrintingVo> list = new List<GrainPrintingVo>();
        foreach (var item in dicGrainPrintType_Vo.Values)
        {
            // Keeps only entries with a message, a config and a count above zero. For example, an
            // entry whose count dropped to 0 is left out. SortUtil.Sort decides the order.
            if (item != null && item.messageVo != null && item.configVo != null && item.messageVo.grainPrintingCount > 0)
            {
                list.Add(item);
            }
        }
        SortUtil.Sort(list);
        return list;
    }

    public GrainPrintingVo GetFirstGrainPrint()
    {
        // Builds and sorts the list twice. Returns the first entry after sorting, or null when no
        // entry qualifies.
        if (GetGrainPrintList().Count > 0)
        {
            return GetGrainPrintList()[0];
        }
        return null;
    }

    //@@@@@@@@@@@@ END  GrainPrinting Relative Functions@@@@@@@@@@@@@@



    public bool HasRedPoint(int type)
    {
        // Type 0 checks grain printings, and any other value checks wheel discs. Returns true at
        // the first entry reporting a red point, and false when none do or the store is empty.
        if (type == 0)
        {
            foreach (var item in dicGrainPrintType_Vo.Values)
            {
                if (item.HasGrainPrintRedPoint())
                {
                    return true;
                }
            }
        }
        else
        {
            foreach (var item in dicWheelDiscType_Vo.Values)
            {
                if (item.HasWheelDiscRedPoint())
                {
                    return true;
                }
            }

        }

        return false;
    }



    /// <summary>
    /// 数值属性加成描述
    /// </summary>
    /// <param name="type"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    public string GetDesc(int type, float delta)
    {
        // Builds the text for one attribute bonus from the att config of the given type. Numtype 1
        // inserts delta into %s unchanged, and numtype 2 inserts it as a percentage: delta 0.05
        // becomes "5". Any other numtype logs an error and leaves the text empty. A missing config
        // or text also yields an empty string.
        StringBuilder sb = new StringBuilder();
        string content = Language.GetTextByLanguageId(1604);
        AttConfigVo attConfigVo = ConfigManager.Ins.Get<AttConfigVo>(type);
        if (attConfigVo != null && attConfigVo.att_txt != null)
        {
            if (attConfigVo.numtype == 1)
            {
                sb.Append(attConfigVo.att_txt.Replace("%s", delta.ToString()));
            }
            else if (attConfigVo.numtype == 2)
            {
                sb.Append(attConfigVo.att_txt.Replace("%s", (delta * 100).ToString("G7")));
            }
            else
            {
                LogUtil.LogError_sys("att.csv表中配置了没有意义的数值加成类型： " + "错误id：" + type + "   错误类型：" + attConfigVo.numtype, false);
            }


            // The language 1604 text is prefixed only to non-empty descriptions, and never for
            // attribute type 28.
            if (sb.Length > 0 && type != 28)//特殊处理：不需要添加这个字段
            {
                sb.Insert(0, content);
            }
        }
        return sb.ToString();
    }


    /// <summary>
    /// Types 1 to 5 map to language ids 1581 to 1585; any other type returns an empty string.
    /// </summary>
    public string GetGrainPrintTypeStrByType(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 1:
                str = Language.GetTextByLanguageId(1581);
                break;
            case 2:
                str = Language.GetTextByLanguageId(1582);
                break;
            case 3:
                str = Language.GetTextByLanguageId(1583);
                break;
            case 4:
                str = Language.GetTextByLanguageId(1584);
                break;
            case 5:
                str = Language.GetTextByLanguageId(1585);
                break;
            default:
                break;
        }
        return str;
    }



    #region 通过类型获取（纹印槽类型、纹印类型、纹印属性类型）名  图标ICON  描述 等等...
    /// <summary>
    /// Types 1 to 4 map to language ids 1577 to 1580; any other type returns an empty string, which
    /// UnlockWheelDiscSlotReceive would insert into its tip unchanged.
    /// </summary>
    public string GetWheelDiscTypeName(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 1:
                str = Language.GetTextByLanguageId(1577);
                break;
            case 2:
                str = Language.GetTextByLanguageId(1578);
                break;
            case 3:
                str = Language.GetTextByLanguageId(1579);
                break;
            case 4:
                str = Language.GetTextByLanguageId(1580);
                break;
            default:
                break;
        }
        return str;

    }

    /// <summary>
    /// Sprite names for wheel disc types 1 to 4; any other type returns an empty string.
    /// </summary>
    public string GetWheelDiscIcon(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 1:
                str = "ui_wy_0007_01";
                break;
            case 2:
                str = "ui_wy_0008_01";
                break;
            case 3:
                str = "ui_wy_0009_01";
                break;
            case 4:
                str = "ui_wy_0010_01";
                break;
            default:
                break;
        }
        return str;
    }



    /// <summary>
    /// Joins GetDesc for each bonus with "\n" and removes the trailing newline, so two bonuses give
    /// "a\nb". A null config gives an empty string. The trailing newline is removed only when the
    /// text is longer than one character, so a single empty description leaves "\n".
    /// </summary>
    public string GetPropertyDesc(GrainPrintingConfigVo configVo)
    {
        string proDesc = string.Empty;
        if (configVo != null)
        {
            foreach (var item in configVo.propertyAddDic)
            {
                proDesc = proDesc + Ins.GetDesc(item.Key, item.Value) + "\n";
            }

            if (proDesc.Length > 1)
            {
                proDesc = proDesc.Substring(0, proDesc.Length - 1);
            }
        }


        return proDesc;
    }
    #endregion

    #region 通过接口操作  纹印盘数据    纹印数据

    //升级纹印
    public void SendUpGradeGrainPrint(int grainPrintingId, int count)
    {
        // Only sends the request; grain printing data changes when the upgrade reply reaches
        // UpdateGrainPrint.
        GrainPrintingUpgradeSendVo messageVo = new GrainPrintingUpgradeSendVo();
        messageVo.count = count;
        messageVo.grainPrintingId = grainPrintingId;
        NetManager.Ins.SendSocket(messageVo);
    }

    //安装纹印
    public void SendSetGrainPrint(int operateType, int lunPanType, int grainPrintsId = 0, int slotId = 0)
    {
        // grainPrintsId and slotId are sent as 0 when the caller omits them.
        GrainPrintingOperateAllSendVo messageVo = new GrainPrintingOperateAllSendVo();
        messageVo.lunPanType = lunPanType;
        messageVo.operateType = operateType;
        messageVo.grainPrintsId = grainPrintsId;
        messageVo.slotId = slotId;
        NetManager.Ins.SendSocket(messageVo);
    }

    //拆卸
    public void SendUnInstallGrainPrint(int operateType, int lunPanType, int slotId = 0)
    {
        // Sends the same disc, operation and slot values as SendSetGrainPrint but without a grain
        // printing id, packed as an UnInstallGrainPrintSendVo.
        UnInstallGrainPrintSendVo messageVo = new UnInstallGrainPrintSendVo();
        messageVo.wheelDiscType = lunPanType;
        messageVo.optionType = operateType;
        messageVo.slotId = slotId;
        NetManager.Ins.SendSocket(messageVo);
    }


    #endregion

}
