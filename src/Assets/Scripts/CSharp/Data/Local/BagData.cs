/*
 * Keeps the client's bag contents split into a prop tab and a material tab, and sends the
 * open-chest and rename requests. UpdateBagData rebuilds both tabs from the sorted item config
 * list. Each config with a nonzero useType becomes a BagItemVo: it goes to MaterialType when it is
 * an equipment item with subType 2, and to PropType otherwise. Its count comes from
 * GetBagItemNumber, which reads either a field of the current role or the ItemData entry.
 * GetBagItemVoList copies one tab out for display. Reset empties the tabs and sets the selected
 * chest id back to -1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//背包物品管理
public class BagItemVo
{
    public int itemId;
    public int number;
    public BagItemType itemType = BagItemType.None;
    public ItemConfigVo configVo;//物品配置信息
    public BagItemVo(int id, int num, BagItemType type)
    {
        this.itemId = id;
        this.number = num;
        this.itemType = type;
        // The config is looked up by item id once, here; later count changes through UpdateInfo or
        // direct writes to number leave it as it was.
        this.configVo = ConfigManager.Ins.Get<ItemConfigVo>(id);
    }

    //更新物品数量
    public void UpdateInfo(int num)
    {
        // Only the count is replaced; id, type and config keep their constructed values.
        number = num;
    }
}
//背包数据
public class BagData : BaseData
{
    public static BagData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<BagData>();
        }
    }
    /// <summary>
    /// -1 means no chest is selected, and Reset restores this value.
    /// </summary>
    public int selectBoxRewardId = -1;//当前使用宝箱id
    //背包物品数据
    public Dictionary<BagItemType, Dictionary<int, BagItemVo>> dic_bagItems = new Dictionary<BagItemType, Dictionary<int, BagItemVo>>();
    /// <summary>
    /// Clears the outer map as well, so after a Reset no tab key exists until UpdateBagData runs
    /// again, and GetBagItemVoList returns empty lists until then.
    /// </summary>
    public override void Reset()
    {
        dic_bagItems.Clear();
        selectBoxRewardId = -1;
    }

    /// <summary>
    /// Only fills in the chest id and how many to open, then hands the request to the socket; the
    /// result is applied later by OpenTreasureChestsRespReceive, not returned here.
    /// </summary>
    public void SendOpenTreasureChestsReq(int id, int num)
    {
        OpenTreasureChestsReqSendVo vo = new OpenTreasureChestsReqSendVo();
        vo.id = id;
        vo.num = num;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// The reply is applied by ReNameRespReceive, which stores the updated role and resources.
    /// </summary>
    public void SendReNameReq(string newName)
    {
        ReNameReqSendVo vo = new ReNameReqSendVo();
        vo.newName = newName;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 初始化数据或登录成功后会调用该方法修改背包数据
    /// </summary>
    public void UpdateBagData()
    {
        //移除已有缓存
        if (dic_bagItems.ContainsKey(BagItemType.PropType))
        {
            // Existing tabs are emptied, not removed, so their outer keys stay present even when
            // the rebuild then adds nothing to them.
            dic_bagItems[BagItemType.PropType].Clear();
        }
        if (dic_bagItems.ContainsKey(BagItemType.MaterialType))
        {
            dic_bagItems[BagItemType.MaterialType].Clear();
        }

        //获取背包可以使用的列表
        List<ItemConfigVo> listItems = ConfigManager.Ins.GetList<ItemConfigVo>();
        // Sorting first fixes the order in which items are inserted into each tab.
        SortUtil.Sort(listItems);
        if (listItems != null && listItems.Count > 0)
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                // useType 0 leaves the item out of the bag; any other value is also cast to
                // BagItemResourceType to choose where the count is read from.
                if (listItems[i].useType != 0) //可使用
                {
                    //重构背包数据
                    if (listItems[i].eItemTopType == ItemTopType.equipment && listItems[i].subType == 2) //精炼石
                    {
                        // Equipment items of subType 2 are filed under MaterialType; the count is
                        // read before the entry is built.
                        int num = GetBagItemNumber(listItems[i].id, (BagItemResourceType)listItems[i].useType);
                        //构建背包数据
                        BagItemVo tempBagItemVo = new BagItemVo(listItems[i].id, num, BagItemType.MaterialType);
                        if (dic_bagItems.ContainsKey(BagItemType.MaterialType))
                        {
                            // If an id appears twice in one rebuild, the first entry is kept and
                            // the later one is dropped.
                            if (!dic_bagItems[BagItemType.MaterialType].ContainsKey(tempBagItemVo.itemId))
                            {
                                dic_bagItems[BagItemType.MaterialType].Add(tempBagItemVo.itemId, tempBagItemVo);
                            }
                        }
                        else
                        {
                            // The first material item creates the tab's inner dictionary.
                            Dictionary<int, BagItemVo> dicBagItem = new Dictionary<int, BagItemVo>();
                            dicBagItem.Add(tempBagItemVo.itemId, tempBagItemVo);
                            dic_bagItems.Add(BagItemType.MaterialType, dicBagItem);
                        }
                    }
                    else
                    {
                        // Every other usable item goes to PropType, with the same first-one-wins
                        // rule for duplicate ids.
                        int num = GetBagItemNumber(listItems[i].id, (BagItemResourceType)listItems[i].useType);
                        //构建背包数据
                        BagItemVo tempBagItemVo = new BagItemVo(listItems[i].id, num, BagItemType.PropType);
                        if (dic_bagItems.ContainsKey(BagItemType.PropType))
                        {
                            if (!dic_bagItems[BagItemType.PropType].ContainsKey(tempBagItemVo.itemId))
                            {
                                dic_bagItems[BagItemType.PropType].Add(tempBagItemVo.itemId, tempBagItemVo);
                            }
                        }
                        else
                        {
                            Dictionary<int, BagItemVo> dicBagItem = new Dictionary<int, BagItemVo>();
                            dicBagItem.Add(tempBagItemVo.itemId, tempBagItemVo);
                            dic_bagItems.Add(BagItemType.PropType, dicBagItem);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取不同类型的物品数量 类型只有角色和普通物品
    /// </summary>
    public int GetBagItemNumber(int itemId, BagItemResourceType type)
    {
        // Starts at 0, so an unknown type, a null role, an unlisted role resource id or a null
        // ItemData entry all give 0.
        int num = 0;
        // The role is fetched up front even for NormalType, where it is not used.
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        switch (type)
        {
            case BagItemResourceType.None:
                num = 0;
                break;
            case BagItemResourceType.RoleType:
                // Role resources are mapped by fixed item id to one role field; for example, item
                // 1000003 returns role.food.
                if (itemId == 1000001) //银币
                {
                    if (role != null)
                    {
                        num = role.gold;
                    }
                }
                else if (itemId == 1000002) //金钱
                {
                    if (role != null)
                    {
                        num = role.coin;
                    }
                }
                else if (itemId == 1000003) //粮食
                {
                    if (role != null)
                    {
                        num = role.food;
                    }
                }
                else if (itemId == 1000004) //大理石
                {
                    if (role != null)
                    {
                        num = role.marble;
                    }
                }
                else if (itemId == 1000005) //精铁石
                {
                    if (role != null)
                    {
                        num = role.ironOre;
                    }
                }
                else if (itemId == 1000006) //经验
                {
                    if (role != null)
                    {
                        // exp is the only field here that needs an explicit cast to int.
                        num = (int)role.exp;
                    }
                }
                else
                {
                    // An unlisted role resource id is only logged, and num stays 0.
                    LogUtil.Log_soltenor("无此类型的角色资源数据");
                }
                break;
            case BagItemResourceType.NormalType:
                // NormalType reads the stack count from ItemData, and a null result counts as 0.
                ItemVo itemVo = ItemData.Ins.GetItem(itemId);
                if (itemVo != null)
                {
                    num = itemVo.messageVo.itemNum;
                }
                break;
            default:
                break;
        }
        return num;
    }

    /// <summary>
    /// 获取对应列表
    /// </summary>
    public List<BagItemVo> GetBagItemVoList(BagItemType bagItemType)
    {
        // A new list is built on each call, so callers can reorder it without touching the tab,
        // but its elements are the cached BagItemVo objects themselves; a missing tab gives an
        // empty list, never null.
        List<BagItemVo> returnList = new List<BagItemVo>();
        if (dic_bagItems.ContainsKey(bagItemType))
        {
            foreach (BagItemVo item in dic_bagItems[bagItemType].Values)
            {
                returnList.Add(item);
            }
        }
        return returnList;
    }

}
