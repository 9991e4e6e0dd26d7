/*
 * Caches strategics entries and global property messages on the client, each in a dictionary keyed
 * by its integer type. Incoming message objects are merged into these caches, and a per-type
 * callback fires after each single update. Init seeds a fixed set of strategics entries that have
 * no message yet, and Reset clears both caches along with their callbacks. The class also builds
 * colour-tagged attribute text from StrategicsConfigVo rows, decides whether a red-point hint is
 * shown, and sends upgrade requests over the socket.
 */
using System.Collections.Generic;
using System;
using System.Text;
public class StrategicsData : BaseData
{
    /// <summary>
    /// Resolves the shared instance through DataManager on every access, so callers always reach
    /// the object that Init and Reset act on.
    /// </summary>
    public static StrategicsData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<StrategicsData>();
        }
    }

    /// <summary>
    /// Invoked with the strategics type after each single-entry update. Reset sets it to null, so
    /// listeners must subscribe again after a reset.
    /// </summary>
    public Action<int> updateStrategicsDelegate;
    /// <summary>
    /// Invoked with the property type after each global property update. Reset also sets it to
    /// null.
    /// </summary>
    public Action<int> updateStrategicsPropsDelegate;


    /// <summary>
    /// Each value is a wrapper whose messageVo stays null until the first message for that type is
    /// applied.
    /// </summary>
    private Dictionary<int, StrategicsVo> dicStrategicsType_Vo = new Dictionary<int, StrategicsVo>();
    /// <summary>
    /// Stores the received message objects themselves. The first object stored for a type is kept,
    /// and later messages are merged into it.
    /// </summary>
    private Dictionary<int, GlobalPropertyMessageVo> dicStrategicsPropsType_Vo = new Dictionary<int, GlobalPropertyMessageVo>();

    /// <summary>
    /// Pre-creates 28 entries with no message, so GetStrategics returns a non-null wrapper for
    /// these types and GetStrategicsList includes them before any data arrives.
    /// </summary>
    public override void Init()
    {
        this.AddStrategics(121);
        this.AddStrategics(122);
        this.AddStrategics(131);
        this.AddStrategics(132);
        this.AddStrategics(141);

        this.AddStrategics(221);
        this.AddStrategics(222);
        this.AddStrategics(231);
        this.AddStrategics(232);
        this.AddStrategics(241);

        this.AddStrategics(321);
        this.AddStrategics(322);
        this.AddStrategics(331);
        this.AddStrategics(332);
        this.AddStrategics(341);

        this.AddStrategics(421);
        this.AddStrategics(431);
        this.AddStrategics(511);
        this.AddStrategics(512);
        this.AddStrategics(521);
        this.AddStrategics(531);
        this.AddStrategics(532);
        this.AddStrategics(541);
        this.AddStrategics(542);

        this.AddStrategics(123);
        this.AddStrategics(223);
        this.AddStrategics(323);
        this.AddStrategics(422);
    }

    /// <summary>
    /// Leaves both dictionaries empty, so the seeded entries from Init are gone until Init runs
    /// again.
    /// </summary>
    public override void Reset()
    {
        this.dicStrategicsType_Vo.Clear();
        this.updateStrategicsDelegate = null;

        this.dicStrategicsPropsType_Vo.Clear();
        this.updateStrategicsPropsDelegate = null;
    }

    #region Strategics操作
    /// <summary>
    /// Idempotent: a type that is already present keeps its existing wrapper, and that wrapper is
    /// returned.
    /// </summary>
    private StrategicsVo AddStrategics(int strategicsType)
    {
        if (!this.dicStrategicsType_Vo.ContainsKey(strategicsType))
        {
            StrategicsVo strategicsVo = new StrategicsVo(strategicsType, null);
            this.dicStrategicsType_Vo.Add(strategicsType, strategicsVo);
        }
        return this.dicStrategicsType_Vo[strategicsType];
    }

    /// <summary>
    /// A null list throws on the foreach, while null elements are skipped by the single-item
    /// overload. The callback fires once per element.
    /// </summary>
    public void UpdateStrategics(List<StrategicsMessageVo> strategicsList)
    {
        foreach (StrategicsMessageVo strategicsScrollVo in strategicsList)
        {
            this.UpdateStrategics(strategicsScrollVo);
        }
    }

    /// <summary>
    /// A null message returns null without touching the cache or firing the callback.
    /// </summary>
    public StrategicsVo UpdateStrategics(StrategicsMessageVo strategicsMessageVo)
    {
        if (strategicsMessageVo == null)
        {
            return null;
        }
        int strategicsType = strategicsMessageVo.type;
        if (this.dicStrategicsType_Vo.ContainsKey(strategicsType))
        {
            // When a message is already attached, the incoming data is merged into that object, so
            // references held elsewhere stay current and the argument itself is not stored.
            if (this.dicStrategicsType_Vo[strategicsType].messageVo != null)
            {
                this.dicStrategicsType_Vo[strategicsType].messageVo.UpdateData(strategicsMessageVo);
            }
            else
            {
                this.dicStrategicsType_Vo[strategicsType].messageVo = strategicsMessageVo;
            }
        }
        else
        {
            // Types not seeded by Init are still accepted and get a new wrapper here.
            StrategicsVo strategicsVo = new StrategicsVo(strategicsType, strategicsMessageVo);
            this.dicStrategicsType_Vo.Add(strategicsType, strategicsVo);
        }

        // Recomputes the wrapper's derived info after every path, and this happens before
        // listeners are notified.
        this.dicStrategicsType_Vo[strategicsType].UpdateInfo();
        if (this.updateStrategicsDelegate != null)
        {
            this.updateStrategicsDelegate(strategicsType);
        }

        // Returns the cached wrapper, which may hold a different message object than the one
        // passed in.
        return this.dicStrategicsType_Vo[strategicsType];
    }

    /// <summary>
    /// Returns null for unknown types, including every type after Reset.
    /// </summary>
    public StrategicsVo GetStrategics(int strategicsType)
    {
        if (this.dicStrategicsType_Vo.ContainsKey(strategicsType))
        {
            return this.dicStrategicsType_Vo[strategicsType];
        }
        return null;
    }

    /// <summary>
    /// Returns a new list each call, so adding to or removing from it does not change the cache.
    /// </summary>
    public List<StrategicsVo> GetStrategicsList()
    {
        List<StrategicsVo> strategicsList = new List<StrategicsVo>();
        foreach (StrategicsVo strategicsVo in this.dicStrategicsType_Vo.Values)
        {
            strategicsList.Add(strategicsVo);
        }

        return strategicsList;
    }

    #endregion

    #region StrategicsProps操作

    /// <summary>
    /// A null list throws on the foreach. Each element goes through the single-item overload and
    /// triggers its own callback.
    /// </summary>
    public void UpdateGlobalProperty(List<GlobalPropertyMessageVo> strategicsPropsList)
    {
        foreach (GlobalPropertyMessageVo strategicsPropsScrollVo in strategicsPropsList)
        {
            this.UpdateGlobalProperty(strategicsPropsScrollVo);
        }
    }

    /// <summary>
    /// The null argument check is the only early return, and it skips the callback.
    /// </summary>
    public GlobalPropertyMessageVo UpdateGlobalProperty(GlobalPropertyMessageVo globalPropertyMessageVo)
    {
        if (globalPropertyMessageVo == null)
        {
            return null;
        }
        int strategicsPropsType = globalPropertyMessageVo.type;
        if (this.dicStrategicsPropsType_Vo.ContainsKey(strategicsPropsType))
        {
            if (this.dicStrategicsPropsType_Vo[strategicsPropsType] != null)
            {
                this.dicStrategicsPropsType_Vo[strategicsPropsType].UpdateData(globalPropertyMessageVo);
            }
            else
            {
                this.dicStrategicsPropsType_Vo[strategicsPropsType] = globalPropertyMessageVo;
            }
        }
        else
        {
            // The first message for a type is stored by reference, and later messages for that
            // type merge into it.
            this.dicStrategicsPropsType_Vo.Add(strategicsPropsType, globalPropertyMessageVo);
        }
        if (this.updateStrategicsPropsDelegate != null)
        {
            this.updateStrategicsPropsDelegate(strategicsPropsType);
        }

        // Returns the cached object, which after the first update is not the argument.
        return this.dicStrategicsPropsType_Vo[strategicsPropsType];
    }

    /// <summary>
    /// A missing type is logged and returns null, unlike GetStrategics, which returns null
    /// silently.
    /// </summary>
    public GlobalPropertyMessageVo GetGlobalProperty(int strategicsPropsType)
    {
        if (this.dicStrategicsPropsType_Vo.ContainsKey(strategicsPropsType))
        {
            return this.dicStrategicsPropsType_Vo[strategicsPropsType];
        }
        LogUtil.Log_sl("GetStrategicsProps Error : " + strategicsPropsType);
        return null;
    }

    public List<GlobalPropertyMessageVo> GetGlobalPropertyList()
    {
        List<GlobalPropertyMessageVo> strategicsPropsList = new List<GlobalPropertyMessageVo>();
        foreach (GlobalPropertyMessageVo strategicsPropsVo in this.dicStrategicsPropsType_Vo.Values)
        {
            strategicsPropsList.Add(strategicsPropsVo);
        }

        return strategicsPropsList;
    }
    #endregion


    /// <summary>
    /// Builds one line per recognised attribute in the config row and each line ends in a newline;
    /// unknown attribute keys add nothing.
    /// </summary>
    public string GetStrategicsAttributeDesc(int id, bool isNext)
    {
        StrategicsConfigVo configVo = ConfigManager.Ins.Get<StrategicsConfigVo>(id);
        if (configVo == null)
        {
            // 未开启
            return Language.GetTextByLanguageId(359);
        }

        // The colour chosen here applies only to the numeric value part of each line, while the
        // label wrapping uses a fixed colour.
        string nextColorStr = "fdc500";
        if (isNext)
        {
            nextColorStr = "2af00f";
        }

        StringBuilder sb = new StringBuilder();
        // Each value is turned into text with plain float-to-string, so a value of 2.5 shows as
        // "+2.5".
        foreach (KeyValuePair<int, float> kvp in configVo.dicAttributeType_Value)
        {
            switch (kvp.Key)
            {
                case 1:
                    // 城防
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(360) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                case 2:
                    // 防守
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(361) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                case 3:
                    // 攻击
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(362) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                case 4:
                    // 惩戒攻击
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(363) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                // Unlike the other cases, this one prefixes the value with a minus sign and puts
                // the label on its own line.
                case 5:
                    // 沙场纵横
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(364) + "\n" + Const.GetColorString("-" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                case 6:
                    // 擂鼓助威
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(365) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                // Appends a literal Chinese suffix after the value, not a percent sign.
                case 7:
                    // 静心凝神
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(366) + Const.GetColorString("+" + kvp.Value + "秒\n", nextColorStr), "bebeb7"));
                    break;
                case 8:
                    // 狙击要地
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(367) + Const.GetColorString("+" + kvp.Value + "\n", nextColorStr), "bebeb7"));
                    break;
                case 9:
                    // 官印抗压
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(368) + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 10:
                    // 步兵下马威
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(369) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 11:
                    // 骑兵下马威
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(370) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 12:
                    // 武官行动速度
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(371) + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                // Keys 13 and 14 share the same label text, so both produce identically labelled
                // lines.
                case 13:
                case 14:
                    // 文官行动速度
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(372) + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 15:
                    // 骑兵军心
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(373) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 16:
                    // 弓兵军心
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(374) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 17:
                    // 步兵军心
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(375) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 18:
                    // 文官军心
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(376) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 19:
                    // 奇谋伏击
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(377) + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 20:
                    // 守城强攻
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(378) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
                case 21:
                    // 攻城直捣
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(379) + "\n" + Const.GetColorString("+" + kvp.Value + "%\n", nextColorStr), "bebeb7"));
                    break;
            }
        }

        // 兵种属性提升
        if (configVo.property_up > 0)
        {
            // The army field is parsed to an int and cast to EArmyType. Army types other than the
            // four listed add no line even when property_up is positive.
            switch ((EArmyType)GameUtil.IntParse(configVo.army))
            {
                case EArmyType.qibing:
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(380) + Const.GetColorString("+" + configVo.property_up + "%\n", nextColorStr), "bebeb7"));
                    break;
                case EArmyType.bubing:
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(381) + Const.GetColorString("+" + configVo.property_up + "%\n", nextColorStr), "bebeb7"));
                    break;
                case EArmyType.gongbing:
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(382) + Const.GetColorString("+" + configVo.property_up + "%\n", nextColorStr), "bebeb7"));
                    break;
                case EArmyType.che:
                    sb.Append(Const.GetColorString(Language.GetTextByLanguageId(383) + Const.GetColorString("+" + configVo.property_up + "%\n", nextColorStr), "bebeb7"));
                    break;
            }
        }

        // Returns an empty string when no attribute matched and property_up is not positive.
        if (sb.Length == 0)
        {
            return string.Empty;
        }

        string content = sb.ToString();
        if (content != string.Empty)
        {
            // Keeps only the text before the last newline, so the trailing newline and anything
            // after it are dropped.
            content = content.Substring(0, content.LastIndexOf("\n"));
        }
        return content;
    }

    /// <summary>
    /// Needs both conditions: at least 100 of item 1030101, and at least one strategics entry that
    /// is unlocked and not at max level. A missing item or a missing message counts as 0, so the
    /// result is false.
    /// </summary>
    public bool HasRedPoint()
    {
        int num = 0;
        ItemVo itemVo = ItemData.Ins.GetItem(1030101);
        if (itemVo != null && itemVo.messageVo != null)
        {
            num = itemVo.messageVo.itemNum;
        }
        // With 99 items the loop is skipped and the result is false, whatever state the entries
        // are in.
        if(num >= 100){
            foreach (StrategicsVo strategicsVo in dicStrategicsType_Vo.Values)
            {
                if(strategicsVo.GetUnlock() && !strategicsVo.IsMaxLevel()){
                    return true;
                }
            }
        }
		return false;
	}

    // 发送升级strategicsType
    public void SendUpgradeStrategics(int strategicsType){
        // Only sends the request and leaves the local cache unchanged.
        StrategicsUpgradeSendVo upgradeSendVo = new StrategicsUpgradeSendVo();
        upgradeSendVo.strategicsType = strategicsType;
        NetManager.Ins.SendSocket(upgradeSendVo);
    }
}
