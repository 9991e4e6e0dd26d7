/*
 * Wraps one owned equipment: the server message plus the configuration rows found from it.
 * UpdateInfo must run whenever messageVo changes. It resolves configVo from equipid, levelConfigVo
 * from level and reinforceConfigVo from strengthenLevel. If a row is missing, the previous
 * reference stays in place, and the first two lookups also log an error. The two red-point checks
 * combine these rows with coin, item and building data to decide whether reinforcing or starring
 * up can be afforded right now.
 */
using System.Collections.Generic;

public class EquipVo
{
    public long id;  //装备唯一Id
    public EquipMessageVo messageVo;    //装备服务器信息
    public EquipConfigVo configVo;    //装备模板信息
    public EquipLevelConfigVo levelConfigVo;    //装备强化等级信息
    public EquipReinforceConfigVo reinforceConfigVo;    //强化等级信息

    /// <summary>
    /// Overwritten by EquipData.UpdateEquip on every update.
    /// </summary>
    public bool isNew = false;

    public EquipVo(long id, EquipMessageVo equipMessageVo)
    {
        this.id = id;
        this.messageVo = equipMessageVo;
    }

    public void UpdateInfo()
    {
        EquipConfigVo equipConfigVo = ConfigManager.Ins.Get<EquipConfigVo>(messageVo.equipid);
        if (equipConfigVo != null)
        {
            configVo = equipConfigVo;
        }
        else
        {
            LogUtil.LogError_sys("EquipVo UpdateInfo EquipConfigVo 未找到 id = " + messageVo.equipid, false);
        }

        EquipLevelConfigVo equipLevelConfigVo = ConfigManager.Ins.Get<EquipLevelConfigVo>(messageVo.level);
        if (equipLevelConfigVo != null)
        {
            levelConfigVo = equipLevelConfigVo;
        }
        else
        {
            LogUtil.LogError_sys("EquipVo UpdateInfo EquipLevelConfigVo 未找到 id = " + messageVo.level, false);
        }

        EquipReinforceConfigVo equipReinforceConfigVo = ConfigManager.Ins.Get<EquipReinforceConfigVo>(messageVo.strengthenLevel);
        if (equipReinforceConfigVo != null)
        {
            reinforceConfigVo = equipReinforceConfigVo;
        }
    }

    public bool HasReinforceRedPoint()
    {
        if (messageVo == null || configVo == null || reinforceConfigVo == null)
        {
            return false;
        }

        // Reinforcing stops at the rarity limit from EquipData. An unlisted rarity gives a limit
        // of 0, so no point is ever shown for it.
        if (messageVo.strengthenLevel >= EquipData.Ins.GetRareReinforceLimit(configVo.eEquipRare))
        {
            return false;
        }

        // The coin cost is doubled for wuqi, cut by enhanced_reduction from building 15, then
        // truncated. For example, cost 100 on a wuqi with reduction 0.1 gives 200 × 0.9 = 180.
        float costCoin = reinforceConfigVo.cost;
        if (configVo.eEquipType == EEquipType.wuqi)
        {
            costCoin = reinforceConfigVo.cost * 2;
        }

        float reductionNum = 0;
        BuildingVo buildingVo = BuildingData.Ins.GetBuilding(15);
        if (buildingVo != null && buildingVo.currentSubConfigVo != null)
        {
            BuildingForgingConfigVo buildingForgingConfigVo = buildingVo.currentSubConfigVo as BuildingForgingConfigVo;

            if (buildingForgingConfigVo != null)
            {
                reductionNum = buildingForgingConfigVo.enhanced_reduction;
            }
        }

        costCoin = costCoin * (1 - reductionNum);
        costCoin = (int)costCoin;

        // With no current role, coin counts as 0, so any positive cost fails.
        int coin = 0;
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            coin = roleMessageVo.coin;
        }

        if (coin < costCoin)
        {
            return false;
        }

        return true;
    }

    public bool HasStarUpRedPoint()
    {
        if (messageVo == null || configVo == null || levelConfigVo == null)
        {
            return false;
        }

        // Star-up needs a next level row to exist, but the costs checked are those of the current
        // level.
        EquipLevelConfigVo nextLevelConfigVo = ConfigManager.Ins.Get<EquipLevelConfigVo>(messageVo.level + 1);
        if (nextLevelConfigVo == null)
        {
            return false;
        }

        // Items missing from item config are skipped. wuqi doubles each count, and an item the
        // player does not hold counts as 0.
        foreach (KeyValuePair<int, int> dicCostItemId_Num in levelConfigVo.dicCostItemId_Num)
        {
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(dicCostItemId_Num.Key);
            if (itemConfigVo != null)
            {
                int costItemNum = dicCostItemId_Num.Value;
                if (configVo.eEquipType == EEquipType.wuqi)
                {
                    costItemNum = dicCostItemId_Num.Value * 2;
                }

                int num = 0;
                ItemVo itemVo = ItemData.Ins.GetItem(itemConfigVo.id);
                if (itemVo != null)
                {
                    num = itemVo.messageVo.itemNum;
                }

                if (num < costItemNum)
                {
                    return false;
                }
            }
        }

        // The coin cost is cost2, doubled for wuqi, with no building reduction.
        int costCoin = levelConfigVo.cost2;
        if (configVo.eEquipType == EEquipType.wuqi)
        {
            costCoin = levelConfigVo.cost2 * 2;
        }

        int coin = 0;
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            coin = roleMessageVo.coin;
        }

        if (coin < costCoin)
        {
            return false;
        }

        return true;
    }
}
