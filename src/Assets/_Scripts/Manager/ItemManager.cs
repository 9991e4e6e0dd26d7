/*
 * Returns how many of an item the player has, as a long. Ids 1000001 to 1000008, except 1000007,
 * read fields of the current role. 1000007 reads the current merit record, and any other id reads
 * the count stored in ItemData. A missing role, merit record or item entry yields 0.
 */
using UnityEngine;

/// <summary>
/// 道具管理类
/// </summary>
public class ItemManager
{
    /// <summary>
    /// Created once when the type is first used. The constructor is public, so other instances can
    /// still be made, and they all read the same shared data.
    /// </summary>
    public static readonly ItemManager Ins = new ItemManager();

    public ItemManager()
    {
    }

    /// <summary>
    /// needNum starts at 0 and is set only when the needed source exists, so every missing role,
    /// merit record or item yields 0.
    /// </summary>
    public long GetItemNum(int itemId)
    {
        long needNum = 0;
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        switch (itemId)
        {
            case 1000001:
                if (role != null)
                {
                    needNum = role.gold;
                }
                break;
            case 1000002:
                if (role != null)
                {
                    needNum = role.coin;
                }
                break;
            case 1000003:
                if (role != null)
                {
                    needNum = role.food;
                }
                break;
            case 1000004:
                if (role != null)
                {
                    needNum = role.marble;
                }
                break;
            case 1000005:
                if (role != null)
                {
                    needNum = role.ironOre;
                }
                break;
            case 1000006:
                if (role != null)
                {
                    needNum = role.exp;
                }
                break;
            case 1000007:
                // Merit comes from MilitaryExploitsData and does not need a current role.
                MeritMessageVo merit = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
                if (merit != null)
                {
                    // The config lookup only gates the result: levelMerirt is returned when a
                    // MilitaryConfigVo exists for the merit level, and 0 otherwise.
                    MilitaryConfigVo militaryConfigVo = ConfigManager.Ins.Get<MilitaryConfigVo>((int)merit.meritLevel);
                    if (militaryConfigVo != null)
                    {
                        needNum = merit.levelMerirt;
                    }
                }
                break;
            case 1000008:
                if (role != null)
                {
                    needNum = role.vipExp;
                }
                break;
            default:
                {
                    // Other ids fall back to ItemData's stored count, the same value
                    // ItemData.GetItemCount returns, widened to long.
                    ItemVo itemVo = ItemData.Ins.GetItem(itemId);
                    if (itemVo != null && itemVo.messageVo != null)
                    {
                        needNum = itemVo.messageVo.itemNum;
                    }
                }
                break;
        }
        return needNum;
    }
}
