/*
 * Keeps one level record per technology type, built at Init from the technology config table and
 * split into military entries (rows with cost_point above 0) and extension entries. Config ids
 * encode type*100+level, so every step groups rows by id / 100 and reads the level from id % 10.
 * Military levels change only through UpdateMilitaryTechnology, which the receivers call with
 * server ids, and ClearMilitaryTechnologyVo; both fire updateMilitaryTechnologyDelegate. Extension
 * levels are recomputed from building data in UpdateExtendTechnology. The bonus getters look up
 * the config row for a type's current id and parse value1 or value2, falling back to a fixed
 * default while the level is 0.
 */
using System.Collections.Generic;


public class BuildingTechnologyData:BaseData{

    /// <summary>
    /// Invoked with no arguments once military levels change in UpdateMilitaryTechnology or
    /// ClearMilitaryTechnologyVo, but not after UpdateExtendTechnology; Reset sets it to null,
    /// which drops every subscriber.
    /// </summary>
    public System.Action updateMilitaryTechnologyDelegate;

    /// <summary>
    /// Keyed by technology type (config id / 100); each entry holds the current id and level plus
    /// the highest level found in config for that type.
    /// </summary>
    private Dictionary<int, MilitaryTechnologyVo> dicMilitaryTechType_Vo = new Dictionary<int, MilitaryTechnologyVo>(); //军事科技列表
    /// <summary>
    /// Same layout as the military dictionary, filled from config rows whose cost_point is 0 or
    /// below.
    /// </summary>
    private Dictionary<int, ExtendTechnologyVo> dicExtendTechType_Vo = new Dictionary<int, ExtendTechnologyVo>(); //扩展科技列表 

    public BuildingTechnologyData()
    {
        
    }

    public static BuildingTechnologyData Ins
    {
        get
        {
            // Resolved through DataManager on every access rather than cached, so the getters
            // below that go through Ins read whichever instance DataManager currently holds.
            return DataManager.Ins.GetBaseData<BuildingTechnologyData>();
        }
    }

    public override void Init()
    {
        // Each config row is visited once; several rows share one type, so each Add call either
        // creates the type's entry or widens its maxLevel.
        List<BuildingTechnologyConfigVo> list = ConfigManager.Ins.GetList<BuildingTechnologyConfigVo>();
        for (int i = 0; i < list.Count; i++)
        {
            BuildingTechnologyConfigVo vo = list[i];

            // A row with a research cost counts as military and anything else, including a cost of
            // 0, as extension; a type whose rows fall on both sides would get an entry in each
            // dictionary.
            if (vo.cost_point > 0)
            {
                AddMilitaryTechnology(vo.id);
            }
            else
            {
                AddExtendTechnology(vo.id);
            }
        }
    }

    public override void Reset()
    {
        // Both dictionaries are emptied, so getters return null and log errors until Init runs
        // again; Init is the only method in this class that adds entries.
        dicMilitaryTechType_Vo.Clear();
        updateMilitaryTechnologyDelegate = null;

        dicExtendTechType_Vo.Clear();
    }

    #region ==========The Nine Military techonlogy ===========
    //异常情况，如果科技表中缺了了某个科技，程序会出问题。

    //建立9大军事科技数据（技术表中的军事科技大分类）
    private void AddMilitaryTechnology(int militaryTechId)
    {
        // Example: id 3102 gives type 31 here and level 2 below; grouping by hundreds requires
        // every type's ids to stay within one block of 100.
        int militaryTechType = militaryTechId / 100;
        // A repeated type only widens maxLevel; the stored id and level keep their starting
        // values.
        if (dicMilitaryTechType_Vo.ContainsKey(militaryTechType))
        {
            MilitaryTechnologyVo vo = dicMilitaryTechType_Vo[militaryTechType];
            // Only the last digit is taken as the level, so a type's levels run 0 to 9; maxLevel
            // ends as the largest last digit among the type's rows, whatever order the rows come
            // in.
            int level = militaryTechId % 10;
            if (level > vo.maxLevel)
            {
                vo.maxLevel = level;
            }
        }
        else
        {
            // The first row seen for a type creates the entry at level 0 with its id pointing at
            // level 1, so id and level disagree until the first update.
            MilitaryTechnologyVo newVo = new MilitaryTechnologyVo();
            newVo.type = militaryTechType; //军事类型
            newVo.id = militaryTechType * 100 + 1; //默认第一等级 因为不可能为0
            newVo.level = 0; //默认等级为0
            newVo.maxLevel = militaryTechId % 10; //最大等级
            dicMilitaryTechType_Vo.Add(militaryTechType, newVo);
        }   
    }

    /// <summary>
    /// 更新军事科技等级
    /// </summary>
    /// <param name="militaryTechIdList"></param>
    public void UpdateMilitaryTechnology(List<int> militaryTechIdList)
    {
        // An id is applied only when it is not below the stored id, so the list can come in any
        // order; example: stored 3101 at level 0, then inputs 3103 and 3102 leave id 3103 and
        // level 3, because 3102 is below 3103.
        for (int i = 0; i < militaryTechIdList.Count; i++)
        {
            int id = militaryTechIdList[i];
            int type = id / 100;
            if (dicMilitaryTechType_Vo.ContainsKey(type))
            {
                MilitaryTechnologyVo vo = dicMilitaryTechType_Vo[type];
                // A fresh entry already holds type*100+1, so an input ending in 0 for that type is
                // below it and changes nothing; within this class, levels go back down only
                // through ClearMilitaryTechnologyVo.
                if (id >= vo.id)
                {
                    vo.id = id;
                    vo.level = id % 10;
                }  
            }
            else
            {
                // An id whose type is not in config is logged and skipped; the remaining ids are
                // still applied.
                LogUtil.LogError_sys("Update MilitaryTechnology techId Error : " + id);
            }
        }

        // Listeners are notified once after the whole list is applied, not once per id.
        if (updateMilitaryTechnologyDelegate != null)
        {
            updateMilitaryTechnologyDelegate();
        }
        //刷新等级相关属性
        if (RoleData.Ins.GetCurRole() != null)
        {
            // The current role's experience rate is recomputed after the listeners run, and
            // skipped when no role is set.
            RoleData.Ins.GetCurRole().UpdateExpRate();
        }
    }

    //列表
    public List<MilitaryTechnologyVo> GetMilitaryTechnologyVoList()
    {
        // A new list is returned on each call, so callers may reorder or trim it; the entries are
        // the live objects from the dictionary, and the order is the Dictionary's enumeration
        // order, which is not guaranteed to match config order.
        List<MilitaryTechnologyVo> techVoList = new List<MilitaryTechnologyVo>();
        techVoList.AddRange(dicMilitaryTechType_Vo.Values);
        return techVoList;
    }

    //Get
    public MilitaryTechnologyVo GetMilitaryTechnologyVo(int techType)
    {
        // An unknown type logs an error and yields null, so callers must check for null, as the
        // bonus getters do.
        if (dicMilitaryTechType_Vo.ContainsKey(techType))
        {
            return dicMilitaryTechType_Vo[techType];
        }
        else
        {
            LogUtil.LogError_sys("GetBuildingTechnologyVo techType Error : " + techType);
        }
        return null;
    }

    //生存之月结束，重置军事科技等级
    public void ClearMilitaryTechnologyVo()
    {
        // Every military entry returns to its starting state, id type*100+1 and level 0, while
        // maxLevel stays; unlike UpdateMilitaryTechnology, the role's experience rate is not
        // recomputed here.
        foreach (MilitaryTechnologyVo vo in dicMilitaryTechType_Vo.Values)
        {
            vo.id = vo.type * 100 + 1;
            vo.level = 0;
        }

        if (updateMilitaryTechnologyDelegate != null)
        {
            updateMilitaryTechnologyDelegate();
        }
    }

    /// <summary>
    /// 请求军事科技列表
    /// </summary>
    public void SendGetTechnologyList()
    {
        // The request has no fields and local data is not touched; levels change only when a reply
        // reaches UpdateMilitaryTechnology.
        GetTechnologyListSendVo vo = new GetTechnologyListSendVo();
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 请求升级军事科技
    /// </summary>
    /// <param name="tectype"></param>
    public void SendUpgradeTechnology(int tectype)
    {
        UpgradeTechnologySendVo vo = new UpgradeTechnologySendVo();
        // The request names only the type; local levels stay as they are until a reply is applied,
        // as UpgradeTechnologyReceive does through UpdateMilitaryTechnology.
        vo.techType = tectype;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 重置科技
    /// </summary>
    public void SendResetTechnology()
    {
        // Local entries are reset only when ClearMilitaryTechnologyVo runs, as
        // ResetTechnologyReceive does.
        ResetTechnologySendVo vo = new ResetTechnologySendVo();
        NetManager.Ins.SendSocket(vo);
    }
    #endregion
    

    #region ===========The Twelfth Extend Technology ===============
    //建立12个扩展科技数据
    private void AddExtendTechnology(int extendTechId)
    {
        // Same grouping as AddMilitaryTechnology: id / 100 is the type and id % 10 the level, so
        // extension ids follow the same type*100+level scheme.
        int extendTechType = extendTechId / 100;
        if (dicExtendTechType_Vo.ContainsKey(extendTechType))
        {
            ExtendTechnologyVo vo = dicExtendTechType_Vo[extendTechType];
            int level = extendTechId % 10;
            if (level > vo.maxLevel)
            {
                vo.maxLevel = level;
            }
        }
        else
        {
            ExtendTechnologyVo newVo = new ExtendTechnologyVo();
            newVo.type = extendTechType; //扩展科技类型
            newVo.id = extendTechType * 100 + 1; //默认第一等级 因为不可能为0
            newVo.level = 0; //默认等级为0
            newVo.maxLevel = extendTechId % 10; //最大等级
            dicExtendTechType_Vo.Add(extendTechType, newVo);
        }
    }

    //每次更新建筑信息时，都需要刷新12项科技信息
    public void UpdateExtendTechnology()
    {
        //1,获取12项科技等级
        List<int> techIds = new List<int>();
        // Extension levels are derived from the building list: each building that has message data
        // contributes the first extLevel ids of its config technologyList.
        List<BuildingVo> buildingList = BuildingData.Ins.GetBuildingList();
        for (int i = 0; i < buildingList.Count; i++)
        {
            BuildingVo buildingVo = buildingList[i];
            if (buildingVo != null && buildingVo.messageVo != null)
            {
                // Example: extLevel 2 with technologyList [1201, 1301, 1202] yields 1201 and 1301;
                // an extLevel beyond the list length is cut off by the check below.
                for (int j = 0; j < buildingVo.extLevel; j++)
                {
                    if (j < buildingVo.configVo.technologyList.Count)
                    {
                        int techId = buildingVo.configVo.technologyList[j];
                        techIds.Add(techId);
                    }
                }
            }
        }

        //2, 刷新科技数据
        for (int i = 0; i < techIds.Count; i++)
        {
            int id = techIds[i];
            int type = id / 100;
            if (dicExtendTechType_Vo.ContainsKey(type))
            {
                ExtendTechnologyVo vo = dicExtendTechType_Vo[type];
                // As with military entries, a level is only raised here, never lowered, and no
                // listener is notified.
                if (id >= vo.id)
                {
                    vo.id = id;
                    vo.level = id % 10;
                }
            }
            else
            {
                // An id whose type has no extension entry, for example a type whose rows all have
                // cost_point above 0, is logged and skipped.
                LogUtil.LogError_sys("Update ExtendTechnology techId Error : " + id);
            }
        }
    }

    /// <summary>
    ///获取扩展科技信息
    /// </summary>
    private ExtendTechnologyVo GetExtendTechnologyVo(int techType)
    {
        // Same null-and-log behaviour as GetMilitaryTechnologyVo, for extension types.
        if (dicExtendTechType_Vo.ContainsKey(techType))
        {
            return dicExtendTechType_Vo[techType];
        }
        else
        {
            LogUtil.LogError_sys("GetBuildingTechnologyVo techType Error : " + techType);
        }
        return null;
    }

    /// <summary>
    /// 每小时生产粮草和银币增加额度
    /// </summary>
    public int MarketProduceAdd
    {
        // Pattern shared by the bonus getters below: find the type's entry and, only when its
        // level is above 0, read the config row for its current id and parse value1; a missing
        // entry, level 0 or a missing row leaves the default, here 0.
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.ChangSheng);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 每小时生产粮草额度增加 增加额度
    /// </summary>
    public int FarmProduceAdd
    {
        // Same pattern for the FarmLand type, default 0.
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.FarmLand);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);   
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 军队储量上限
    /// </summary>
    public int GrainCapacityAdd
    {
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.Grain);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 银钱储量上限
    /// </summary>
    public int SilverCapacityAdd
    {
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.Silver);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 君主令币的掉落额度增加
    /// </summary>
    public int MonarchRewardCoinAdd
    {
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.MonarchGold);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    //交易次数
    public int TradeLimitAdd
    {
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.Trade);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 出征队列数量
    /// </summary>
    public int ExpeditionCount
    {
        get
        {
            // Unlike the additive getters, the default is 1 and the config value replaces it
            // instead of being added, so value1 holds the full count at that level.
            int add = 1;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.Account);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 每小时产出的名册数量
    /// </summary>
    public int StrategicBookProductionAdd
    {
        get
        {
            int add = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.ArchiveRoom);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    /// 是否拥有击杀领主名册获得科技
    /// </summary>
    public bool HasExpeditionStrategicBookRewardTech
    {
        get
        {
            // Only the level is checked and no config row is read, so this is true from level 1
            // even if the row for the current id is missing.
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.BounsArchive);
            if (vo != null && vo.level > 0)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 玩家等级达到哪一级可以获得名册 
    /// </summary>
    public int ExpeditionStrategicBookRewardPlayerLevel
    {
        get
        {
            // Reads value1 of the same BounsArchive row whose value2 gives the multiplier below; 0
            // while that technology is at level 0.
            int level = 0;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.BounsArchive);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    level = GameUtil.IntParse(techConfig.value1);
                }
            }
            return level;
        }
    }

    /// <summary>
    /// 击杀领主名册获得倍率
    /// </summary>
    public float ExpeditionStrategicBookRewardMultiplying
    {
        get
        {
            // Default 1 while the level is 0; otherwise value2 of the BounsArchive row, parsed as
            // a float.
            float multiplying = 1f;
            ExtendTechnologyVo vo = GetExtendTechnologyVo((int)BuildTecType.BounsArchive);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    multiplying = GameUtil.FloatParse(techConfig.value2);
                }
            }

            return multiplying;
        }
    }

    /// <summary>
    /// 当出征护送帝国钱粮马车达到指定回合数时，提升获得奖励。
    /// </summary>
    public List<int> ExpeditionRewardRoundList
    {
        get
        {
            // value1 holds round numbers separated by '|'; empty pieces are dropped, so "3|6|"
            // gives [3, 6], and while the level is 0 an empty list is returned rather than null.
            List<int> roundList = new List<int>();
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.EscortIncrease);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    string[] strList = techConfig.value1.Split(new char[] { '|' });
                    for (int i = 0; i < strList.Length; i++)
                    {
                        string valueStr = strList[i];
                        if (valueStr != string.Empty)
                        {
                            roundList.Add(GameUtil.IntParse(valueStr));
                        }
                    }
                }
            }
            return roundList;
        }
    }

    /// <summary>
    /// 当出征护送帝国钱粮马车达到指定回合时，提升获得奖励倍率
    /// </summary>
    public int ExpeditionRewardMultiplying
    {
        get
        {
            // Reads value2 of the same EscortIncrease row that supplies the round list; default 1.
            int multiplying = 1;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.EscortIncrease);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    multiplying = GameUtil.IntParse(techConfig.value2);
                }
            }
            return multiplying;
        }
    }

    //名册产量增加倍率
    public int StrategicBookProductionMultiplying
    {
        get
        {
            // Default 1; at level 1 or above the ArchiveMultiply row's value1 replaces it.
            int multiplying = 1;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.ArchiveMultiply);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    multiplying = GameUtil.IntParse(techConfig.value1);
                }
            }
            return multiplying;
        }
    }

    /// <summary>
    /// 强化成功率增加
    /// </summary>
    public float EquipReinforceAddRate
    {
        get
        {
            // Rate parsed as a float from value1; 0 while the level is 0.
            float rate = 0f;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.StrengTrainRate);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    rate = GameUtil.FloatParse(techConfig.value1);
                }
            }

            return rate;
        }
    }

    #endregion

    #region ========== MilitaryTechnologyVo ==========

    /// <summary>
    /// 第十四(14)项 增加武将卡经验倍率
    /// </summary>
    public int TacticsExpMultiplying
    {
        get
        {
            // The military getters follow the same pattern on the military dictionary, whose
            // lookup logs an error for an unknown type; default 1 here.
            int multiplying = 1;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.SoldierExpMultiply);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    multiplying = GameUtil.IntParse(techConfig.value1);
                }
            }

            return multiplying;
        }
    }

    /// <summary>
    /// 第十五(15)项 建设进度条范围 最小值random_min
    /// </summary>
    public float ClaimMilitaryExploitMinRate
    {
        get
        {
            // value2 is read as "min|max" and used only when it splits into exactly two pieces, so
            // "0.2|0.5" gives 0.2 here and any other shape leaves 0.
            float rage = 0f;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ClaimMilitaryExploitMin);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {

                    //value2=random_min|random_max
                    string[] strArr = techConfig.value2.Split(new char[] { '|' });
                    if (strArr.Length == 2 && strArr[0] != string.Empty)
                    {
                        rage = GameUtil.FloatParse(strArr[0]);
                    }
                }
            }

            return rage;
        }
    }

    /// <summary>
    /// 第十五(15)项 建设进度条范围 最大值random_max
    /// </summary>
    public float ClaimMilitaryExploitMaxRate
    {
        get
        {
            // Takes the second piece of the same value2 string; with "0.2|0.5" this gives 0.5.
            float multiplying = 0f;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ClaimMilitaryExploitMin);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    //value2=random_min|random_max
                    string[] strArr = techConfig.value2.Split(new char[] { '|' });
                    if (strArr.Length == 2 && strArr[1] != string.Empty)
                    {
                        multiplying = GameUtil.FloatParse(strArr[1]);
                    }
                }
            }

            return multiplying;
        }
    }



    /// <summary>
    /// 第十六(16)项 攻占城池额外增加等级
    /// </summary>
    public int AtkCityRankAdd
    {
        get
        {
            int add = 0;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ArmyCityEnhance);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    ///  第十七(17)项 任务军功倍率
    /// </summary>
    public int TaskMilitaryExploitMultiplying
    {
        get
        {
            // Looks up military type 17 by literal number and parses value2 of its row; default 1.
            int multiplying = 1;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo(17);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    multiplying = GameUtil.IntParse(techConfig.value2);
                }
            }
            return multiplying;
        }
    }

    /// <summary>
    /// 第十八(18)项 占领城池最高攻占等级
    /// </summary>
    public int AtkCityRankMaxGrade
    {
        get
        {
            // The config value replaces the starting grade instead of being added to it.
            int grade = 3; //初始等级为三
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ArmyCityGradeMax);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    grade = GameUtil.IntParse(techConfig.value1);
                }
            }

            return grade;
        }
    }

    /// <summary>
    /// 第十九(19)项 出征城池胜利后带回的武将体力额外增加百分比 (出征成功增加武将经验)
    /// </summary>
    public float AtkCityExpAddRate
    {
        get
        {
            // Default 0; value1 parsed as a float.
            float rate = 0f;

            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ExpeditionExpAdd);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    rate = GameUtil.FloatParse(techConfig.value1);

                }
            }

            return rate;
        }
    }

    /// <summary>
    /// 第二十(20)项 竟技场胜利后带回的武将体力额外增加百分比 (竞技场成功增加武将经验)
    /// </summary>
    public float ArenaExpAddRate
    {
        get
        {
            float addRate = 0f;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ArenaExpAdd);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    addRate = GameUtil.FloatParse(techConfig.value1);
                }
            }

            return addRate;
        }
    }

    /// <summary>
    /// 第二十一(21)项 出征溢出休整增加的时间
    /// </summary>
    public int ExpFlagTimeAdd
    {
        get
        {
            // Default 0; value1 parsed as an int.
            int add = 0;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.SoldierExpFlagTimeAdd);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    /// <summary>
    ///第二十二(22)项 出征溢出休整增加的时间 
    /// </summary>
    public int MilitaryExploitFlagTimeAdd
    {
        get
        {
            int add = 0;
            MilitaryTechnologyVo vo = Ins.GetMilitaryTechnologyVo((int)MilitaryTechnologyConst.ExpeditionMilitaryFlagTimeAdd);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    add = GameUtil.IntParse(techConfig.value1);
                }
            }
            return add;
        }
    }

    #endregion 

    #region ==========RedTechnologyVo ==========

    /// <summary>
    /// 当护送帝国钱粮马车出征达到指定回合数时，提升获得的奖励
    /// </summary>
    public List<int> MonarchRewardGiftRoundList
    {
        get
        {
            // Same parsing as ExpeditionRewardRoundList, but from value2 of the RedTech row.
            List<int> roundList = new List<int>();
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.RedTech);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    string[] strList = techConfig.value2.Split(new char[] { '|' });
                    for (int i = 0; i < strList.Length; i++)
                    {
                        string valueStr = strList[i];
                        if (valueStr != string.Empty)
                        {
                            roundList.Add(GameUtil.IntParse(valueStr));
                        }
                    }
                }
            }
            return roundList;
        }
    }

    /// <summary>
    /// 护送成功可获得珍稀奖励资源包
    /// </summary>
    public bool IsPreciousGift
    {
        get
        {
            // True only when the level is above 0 and a config row exists for the current id; no
            // value is read from the row.
            bool is_preciousGift = false;
            ExtendTechnologyVo vo = Ins.GetExtendTechnologyVo((int)BuildTecType.RedTechPrecious);
            if (vo != null && vo.level > 0)
            {
                BuildingTechnologyConfigVo techConfig = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(vo.id);
                if (techConfig != null)
                {
                    is_preciousGift = true;
                }
            }
            return is_preciousGift;
        }
    }

    #endregion

    //是否解锁
    public bool IsTechUnLock(int type)
    {

        // Walks the military building's technologyList and, at the first id whose id / 100 equals
        // type, compares the building level with extendBuildingLevelList at the same index, so the
        // two lists must stay parallel.
        BuildingVo buildingVo = BuildingData.Ins.GetBuilding((int)EBuildingType.military);
        if (buildingVo != null && buildingVo.configVo != null)
        {
            for (int i = 0; i < buildingVo.configVo.technologyList.Count; i++)
            {
                int techId = buildingVo.configVo.technologyList[i];
                int militaryTechType = techId / 100;
                if (militaryTechType == type)
                {
                    // Example: technologyList[2] is 3101 and extendBuildingLevelList[2] is 5, so
                    // type 31 counts as unlocked once the building reaches level 5.
                    return buildingVo.level >= buildingVo.configVo.extendBuildingLevelList[i];
                }
            }
        }
        // A missing building or config, or no matching id, yields false.
        return false;
    }
}
