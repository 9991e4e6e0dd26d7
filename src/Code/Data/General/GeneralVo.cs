/*
 * Wraps one general: a type, an optional server message and the leader config row they resolve to.
 * From these, plus the global StrategicsData, RoleData, ConfigManager, ItemData, EquipData,
 * GemData and CurConfigManager singletons, it derives stats, a combat rating, a team position,
 * equipment suit tiers and red-point flags. The constructor runs Init, which chooses the config
 * id; UpdateInfo redoes that after the message changes. Each stat getter starts from the message
 * value when there is one (the config value otherwise) and adds bonuses, and GetFighting combines
 * the getters. The red-point checks read messageVo and configVo directly, so they need both set.
 */
using UnityEngine;
using System;

public class GeneralVo
{
    public int type;
    public int id;
    public GeneralMessageVo messageVo;
    public LeaderConfigVo configVo;

    /// <summary>
    /// generalMessageVo may be null. Init then derives the config id from the type alone.
    /// </summary>
    public GeneralVo(int generalType, GeneralMessageVo generalMessageVo)
    {
        type = generalType;
        messageVo = generalMessageVo;
        Init();
    }

    private void Init()
    {
        if (messageVo == null)
        {
            // With no server data, the config id is type * 100; for example, type 12 gives 1200.
            id = type * 100;
        }
        else
        {
            id = messageVo.leaderId;
        }
        // Null when no row matches, in which case every stat getter returns 0.
        configVo = ConfigManager.Ins.Get<LeaderConfigVo>(id);
    }

    public void UpdateInfo()
    {
        // Re-derives id and configVo from the current type and messageVo, for example after
        // messageVo.leaderId changes.
        Init();
    }

    /// <summary>
    /// 攻击=攻击（实际值）+攻击加成
    /// </summary>
    /// <returns></returns>
    public int GetAtk()
    {
        int atk = 0;
        if (configVo != null)
        {
            //初始值=基础值+全局属性加成+玩家等级对应的数值
            // 攻击=初始值+升级升阶加的
            if (messageVo != null)
            {
                atk = messageVo.attack;
            }
            else
            {
                atk = configVo.atk;
            }
            // Adds the global bonus for this general's job. It is skipped when StrategicsData has
            // none for that job.
            GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(configVo.job);
            if (globalProperty != null)
            {
                atk += globalProperty.atkAdd;
            }
            if (RoleData.Ins.GetCurRole() != null)
            {
                // Adds the attack value from the player-level table row keyed by the current role
                // level. GetAtk and GetDef add this, GetHp and GetCommand do not. Example: message
                // attack 200, job bonus 15 and level row 30 give 245.
                PlayersLevelConfigVo playersLevelConfigVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level);
                if (playersLevelConfigVo != null)
                {
                    atk += playersLevelConfigVo.atk;
                }
            }
        }
        return atk;
    }

    /// <summary>
    /// 防御=防御（实际值）+防御加成
    /// </summary>
    /// <returns></returns>
    public int GetDef()
    {
        int def = 0;
        if (configVo != null)
        {
            if (messageVo != null)
            {
                def = messageVo.defense;
            }
            else
            {
                def = configVo.def;
            }
            GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(configVo.job);
            if (globalProperty != null)
            {
                def += globalProperty.defAdd;
            }
            if (RoleData.Ins.GetCurRole() != null)
            {
                // Same level-row bonus as in GetAtk, here taken from the row's def value.
                PlayersLevelConfigVo playersLevelConfigVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level);
                if (playersLevelConfigVo != null)
                {
                    def += playersLevelConfigVo.def;
                }
            }
        }
        return def;
    }

    /// <summary>
    /// 体力=体力（实际值）+体力加成
    /// </summary>
    /// <returns></returns>
    public int GetHp()
    {
        int hp = 0;
        if (configVo != null)
        {
            if (messageVo != null)
            {
                hp = messageVo.hp;
            }
            else
            {
                hp = configVo.hp;
            }
            // HP gets only the job bonus, with no level-row bonus.
            GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(configVo.job);
            if (globalProperty != null)
            {
                hp += globalProperty.hpAdd;
            }
        }
        return hp;
    }

    /// <summary>
    /// 统帅=统帅（实际值）+统帅加成
    /// </summary>
    /// <returns></returns>
    public int GetCommand()
    {
        int commander = 0;
        if (configVo != null)
        {
            if (messageVo != null)
            {
                commander = messageVo.commander;
            }
            else
            {
                commander = configVo.commander;
            }
            // Command also gets only the job bonus.
            GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(configVo.job);
            if (globalProperty != null)
            {
                commander += globalProperty.commanderAdd;
            }
        }
        return commander;
    }

    public int GetBrave()
    {
        int courage = 0;
        if (configVo != null)
        {
            // Unlike the other getters there is no config fallback. Without messageVo, courage
            // starts at 0 and only the job bonus is added.
            if (messageVo != null)
            {
                courage = messageVo.courage;
            }
            GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(configVo.job);
            if (globalProperty != null)
            {
                courage += globalProperty.courageAdd;
            }
        }
        return courage;
    }

    public int GetMaxLoyal()
    {
        // Independent of this general: the base cap from CurConfigManager plus the global property
        // for job -1. For example, base 100 plus loyalLimitAdd 20 gives 120.
        int value = Singleton<CurConfigManager>.Ins.GeneralBaseMaxLoyal;
        GlobalPropertyMessageVo globalProperty = StrategicsData.Ins.GetGlobalProperty(-1);
        if (globalProperty != null)
        {
            value += globalProperty.loyalLimitAdd;
        }
        return value;
    }

    public int GetFighting()
    {
        float fighting = 0;
        //策略相关
        if (configVo != null && messageVo!=null)
        {
            float f = 0;
            float fighting2 = 0;
            float fighting3 = 0;
            float fighting4 = 0;
            float fighting5 = 0;
            float fighting6 = 0;
            float fighting7 = 0;

            // qibing, bubing and gongbing each read six strategics with the same scheme: two added
            // values /3, two /2, and two levels divided by config params. che reads a value /4, a
            // full value and 542. teshu reads only 542. A type not listed leaves f at 0.
            switch (configVo.eArmyType)
            {
                case EArmyType.qibing:
                    StrategicsVo strategicsVo = StrategicsData.Ins.GetStrategics(121);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting2 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(122);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting3 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(131);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting4 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(132);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting5 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(141);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting6 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingStrategicsParam;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(542);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting7 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingAngerStrategicsParam;
                    }
                    break;
                case EArmyType.bubing:
                    strategicsVo = StrategicsData.Ins.GetStrategics(221);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting2 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(222);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting3 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(231);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting4 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(232);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting5 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(241);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting6 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingStrategicsParam;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(542);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting7 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingAngerStrategicsParam;
                    }
                    break;
                case EArmyType.gongbing:
                    strategicsVo = StrategicsData.Ins.GetStrategics(321);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting2 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(322);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting3 = strategicsVo.configVo.strategicsAddValue / 3f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(331);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting4 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(332);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting5 = strategicsVo.configVo.strategicsAddValue / 2f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(341);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting6 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingStrategicsParam;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(542);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting7 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingAngerStrategicsParam;
                    }
                    break;
                case EArmyType.che:
                    strategicsVo = StrategicsData.Ins.GetStrategics(421);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting2 = strategicsVo.configVo.strategicsAddValue / 4f;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(431);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting3 = strategicsVo.configVo.strategicsAddValue;
                    }
                    strategicsVo = StrategicsData.Ins.GetStrategics(542);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting7 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingAngerStrategicsParam;
                    }
                    break;
                case EArmyType.teshu:
                    strategicsVo = StrategicsData.Ins.GetStrategics(542);
                    if (strategicsVo != null && strategicsVo.configVo != null)
                    {
                        fighting7 = strategicsVo.configVo.level / Singleton<CurConfigManager>.Ins.FightingAngerStrategicsParam;
                    }
                    break;
            }
            // Any strategics or config that is missing contributes 0 to this sum.
            f = fighting2 + fighting3 + fighting4 + fighting5 + fighting6 + fighting7;

            //水的加成 不用刷新
            float additionWater = 0;
            StrategicsVo strategicsWater = StrategicsData.Ins.GetStrategics(512);
            if (strategicsWater != null && strategicsWater.configVo != null)
            {
                // A flat addend applied after the main product, scaled by the level of strategics
                // 512.
                additionWater = Singleton<CurConfigManager>.Ins.FightingWineValue * strategicsWater.configVo.level;
            }

            //统帅策略的参数 不用刷新
            float additionCommand = 0;
            StrategicsVo strategicsCommand = StrategicsData.Ins.GetStrategics(532);
            if (strategicsCommand != null && strategicsCommand.configVo != null)
            {
                // A second flat addend, scaled by the level of strategics 532.
                additionCommand = Singleton<CurConfigManager>.Ins.FightingCommanderValue * strategicsCommand.configVo.level;
            }

            //公式配置
            float temp = 1 + (2 * GetBrave() * Singleton<CurConfigManager>.Ins.BraveAddDamageRate + configVo.skill_add + f) / 2;

            // temp = 1 + (2 * brave * BraveAddDamageRate + skill_add + f) / 2, and it is squared
            // on the HP term. For example, brave 10, rate 0.01, skill_add 0 and f 0 give temp 1.1
            // and an HP factor of 1.21. che halves attack. The stat sum is multiplied by (command
            // + FightingCommanderParam) and FightingScaleRate, and then the two flat addends are
            // added.
            if (configVo.eArmyType == EArmyType.che)
            {
                fighting = (GetAtk() / 2f + GetDef() + Singleton<CurConfigManager>.Ins.FightingHpParam * GetHp() * temp * temp) * (GetCommand() + Singleton<CurConfigManager>.Ins.FightingCommanderParam) * Singleton<CurConfigManager>.Ins.FightingScaleRate + additionWater + additionCommand;
            }
            else
            {
                fighting = (GetAtk() + GetDef() + Singleton<CurConfigManager>.Ins.FightingHpParam * GetHp() * temp * temp) * (GetCommand() + Singleton<CurConfigManager>.Ins.FightingCommanderParam) * Singleton<CurConfigManager>.Ins.FightingScaleRate + additionWater + additionCommand;
            }
        }
        // Rounded up, so 1234.2 becomes 1235.
        return (int)Math.Ceiling(fighting);
    }

    public int GetTeamIndex()
    {
        // Only a general with state 1 is searched for. The result is its position in GeneralData's
        // team array, matched by type, or -1 if it is not found or not in that state.
        if (messageVo != null && messageVo.state == 1)
        {
            int[] arr = GeneralData.Ins.GetTeam();
            for (int i = 0; i < arr.Length; i++)
            {
                int tmpTypeId = arr[i];
                if (type == tmpTypeId)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取符合的升品等级
    /// </summary>
    /// <returns></returns>
    public EquipSuitConfigVo GetSuitQuality()
    {
        if (messageVo == null)
        {
            return null;
        }
        // hasGet is never reset. The first method-1 entry that any equipment fails therefore stops
        // every later entry from being checked. The result is the last passing method-1 entry
        // before that point, in config list order. Example: if entries A, B and C are all method 1
        // and the equipment meets A and B but not C, the result is B. An empty equipArr passes
        // every method-1 entry.
        bool hasGet = true;
        EquipSuitConfigVo configVo = null;
        foreach (EquipSuitConfigVo tmpConfigVo in ConfigManager.Ins.GetList<EquipSuitConfigVo>())
        {
            if (hasGet)
            {
                if (tmpConfigVo.method == 1)
                {
                    foreach (long tmpEquipId in messageVo.equipArr)
                    {
                        EquipVo tmpEquipVo = EquipData.Ins.GetEquip(tmpEquipId);
                        // A slot whose equip lookup returns null fails the tier.
                        if (tmpEquipVo == null || tmpEquipVo.configVo.quality < tmpConfigVo.quality || tmpEquipVo.levelConfigVo.star_level < tmpConfigVo.star_level)
                        {
                            hasGet = false;
                            break;
                        }
                    }
                    if(hasGet)
                    {
                        configVo = tmpConfigVo;
                    }
                }
            }
        }
        return configVo;
    }

    /// <summary>
    /// 强化等级
    /// </summary>
    /// <returns></returns>
    public EquipSuitConfigVo GetSuitReinforce()
    {
        if (messageVo == null)
        {
            return null;
        }
        // Same scan as GetSuitQuality, but over method-2 entries, comparing strengthenLevel
        // against reinforce_level.
        bool hasGet = true;
        EquipSuitConfigVo configVo = null;
        foreach (EquipSuitConfigVo tmpConfigVo in ConfigManager.Ins.GetList<EquipSuitConfigVo>())
        {
            if (hasGet)
            {
                if (tmpConfigVo.method == 2)
                {
                    foreach (long tmpEquipId in messageVo.equipArr)
                    {
                        EquipVo tmpEquipVo = EquipData.Ins.GetEquip(tmpEquipId);
                        if (tmpEquipVo == null || tmpEquipVo.messageVo.strengthenLevel < tmpConfigVo.reinforce_level)
                        {
                            hasGet = false;
                            break;
                        }
                    }
                    if(hasGet)
                    {
                        configVo = tmpConfigVo;
                    }
                }
            }
        }
        return configVo;
    }

    public bool HasGrantRedPoint()
    {
        bool result = false;

        // Only grantState 1 can light this. Each of the two listed rarities needs its own specific
        // item with a positive count.
        if (messageVo.grantState == 1)
        {
            if (configVo.eGeneralRare == ERare.cheng)
            {
                ItemVo tmpItemVo = ItemData.Ins.GetItem(1050101);
                if (tmpItemVo != null && tmpItemVo.messageVo != null && tmpItemVo.messageVo.itemNum > 0)
                {
                    result = true;
                }
            }
            else if (configVo.eGeneralRare == ERare.hong)
            {
                ItemVo tmpItemVo = ItemData.Ins.GetItem(1050102);
                if (tmpItemVo != null && tmpItemVo.messageVo != null && tmpItemVo.messageVo.itemNum > 0)
                {
                    result = true;
                }
            }
        }
        return result;
    }

    public bool HasUpgradeRedPoint()
    {
        bool result = false;

        // The next upgrade is the config row with id + 1, and with no such row there is no red
        // point. It also needs role level ≥ that row's needLevel and coin ≥ the current row's
        // strongCost.
        LeaderConfigVo tmpConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(configVo.id + 1);
        if (tmpConfigVo != null && RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= tmpConfigVo.needLevel && RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().coin >= configVo.strongCost)
        {
            result = true;
        }
        return result;
    }

    public bool HasLoyalRedPoint()
    {
        bool result = false;

        int max = GetMaxLoyal();
        // Needs loyalty below GetMaxLoyal and an advancedLevel at or above the open level. Item
        // 1030202 is checked first, then 1030201, and a nonzero count of either lights the point.
        if (messageVo.loyal < max && configVo.advancedLevel >= Singleton<CurConfigManager>.Ins.GeneralLoyalOpenGeneralLevel)
        {
            ItemVo tmpItemVo = ItemData.Ins.GetItem(1030202);
            if (tmpItemVo != null && tmpItemVo.configVo != null && tmpItemVo.messageVo != null && tmpItemVo.messageVo.itemNum != 0)
            {
                result = true;
            }
            else
            {
                tmpItemVo = ItemData.Ins.GetItem(1030201);
                if (tmpItemVo != null && tmpItemVo.configVo != null && tmpItemVo.messageVo != null && tmpItemVo.messageVo.itemNum != 0)
                {
                    result = true;
                }
            }
        }
        return result;
    }

    public bool HasGemRedPoint()
    {
        bool result = false;

        if(RoleData.Ins.GetCurRole()!=null && RoleData.Ins.GetCurRole().level>=Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
        {
            foreach (GemVo tmpGemVo in GemData.Ins.GetGemList())
            {
                // A gem with an id above the equipped gemId and a positive count counts as
                // available. The loop stops at the first one found.
                if (tmpGemVo.id > messageVo.gemId && tmpGemVo.messageVo != null && tmpGemVo.messageVo.gemcount > 0)
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 是否有比当前装备更好的装备
    /// </summary>
    /// <returns></returns>
    public bool HasEquipRedPoint()
    {
        bool result = false;
        long[] arr = messageVo.equipArr;
        for (int i = 0; i < arr.Length; i++)
        {
            EquipVo itemVo = EquipData.Ins.GetEquip(arr[i]);
            // Array position i maps to equip type i + 1, so equipArr order must follow EEquipType
            // numbering. The loop still runs every slot after a hit.
            EEquipType equipType = (EEquipType)(i + 1);
            if (EquipData.Ins.HasPowerfulEquip(equipType, configVo.eArmyType, itemVo))
            {
                result = true;
            }
        }
        return result;
    }

    public bool HasRedPoint()
    {
        // The checks run in this order and stop at the first true.
        if (HasGrantRedPoint() || HasUpgradeRedPoint() || HasLoyalRedPoint() || HasGemRedPoint() || HasEquipRedPoint())
        {
            return true;
        }
        return false;
    }
}
