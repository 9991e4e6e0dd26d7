/*
 * Keeps the client's item inventory as a dictionary from item id to ItemVo. Each ItemVo pairs the
 * server's ItemMessageVo with the ItemConfigVo looked up when the entry is created. UpdateItem
 * merges incoming messages into the dictionary, fires updateItemDelegate on every update, and
 * fires onGetItemDelegate when an item is new or its count rises; GetItem, GetItemList and
 * GetItemCount read the dictionary. IsFull checks a cap per item, using role or merit fields for
 * the fixed ids 1000001 to 1000008 and the config max, with a VIP bonus for two ids, for all other
 * items. SendBuyReq and UpdateBuyTigerUI handle buying item 1080101 through a popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具
/// </summary>
public class ItemVo
{
    /// <summary>
    /// ItemVo
    /// </summary>
    public ItemVo(int itemId, ItemMessageVo itemMessageVo)
    {
        // The config is looked up only once, here; later UpdateItem calls change messageVo but
        // never refresh configVo.
        id = itemId;
        messageVo = itemMessageVo;
        configVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
    }

    /// <summary>
    /// Same value as the dictionary key this ItemVo is stored under.
    /// </summary>
    public int id;
    /// <summary>
    /// messageVo
    /// </summary>
    public ItemMessageVo messageVo;
    /// <summary>
    /// configVo
    /// </summary>
    public ItemConfigVo configVo;

    /// <summary>
    /// UpdateInfo
    /// </summary>
    public void UpdateInfo()
    {
    }
}

/// <summary>
/// 道具
/// </summary>
public class ItemData : BaseData
{
    /// <summary>
    /// ItemData
    /// </summary>
    public ItemData()
        : base()
    {
    }

    /// <summary>
    /// Looked up through DataManager on every access; nothing is cached here.
    /// </summary>
    public static ItemData Ins { get { return DataManager.Ins.GetBaseData<ItemData>(); } }

    /// <summary>
    /// Called with the item id after each UpdateItem of a non-null message.
    /// </summary>
    public Action<int> updateItemDelegate;
    /// <summary>
    /// Called with the item id only when the item is new or its count rose.
    /// </summary>
    public Action<int> onGetItemDelegate;

    /// <summary>
    /// dicItemId_Vo
    /// </summary>
    private Dictionary<int, ItemVo> dicItemId_Vo = new Dictionary<int, ItemVo>();

    /// <summary>
    /// Reset
    /// </summary>
    public override void Reset()
    {
        // Clears the stored items and updateItemDelegate; onGetItemDelegate keeps its subscribers.
        dicItemId_Vo.Clear();
        updateItemDelegate = null;
    }

    /// <summary>
    /// UpdateItem
    /// </summary>
    public void UpdateItem(List<ItemMessageVo> itemList)
    {
        // Each entry goes through the single-item overload, so both delegates may fire once per
        // item. Null entries are skipped by that overload.
        foreach (ItemMessageVo itemMessageVo in itemList)
        {
            UpdateItem(itemMessageVo);
        }
    }

    public ItemVo UpdateItem(ItemMessageVo itemMessageVo)
    {
        // A null message changes nothing and fires no delegate.
        if (itemMessageVo == null)
        {
            return null;
        }
        int itemId = itemMessageVo.itemid;
        bool isFirstGet = false;
        // For an existing entry, isFirstGet is true only when the new count is higher. For
        // example, stored 3 with incoming 5 gives true, while incoming 3 or 2 gives false. The
        // stored message object is kept and updated from the new one through UpdateData.
        if (dicItemId_Vo.ContainsKey(itemId))
        {
            if (dicItemId_Vo[itemId].messageVo != null)
            {
               isFirstGet = itemMessageVo.itemNum > dicItemId_Vo[itemId].messageVo.itemNum;
               dicItemId_Vo[itemId].messageVo.UpdateData(itemMessageVo);
            }
            else
            {
                // An entry with no stored message takes the incoming object itself. isFirstGet
                // stays false here even though there was no earlier count.
                dicItemId_Vo[itemId].messageVo = itemMessageVo;
            }
        }
        else
        {
            // A never-seen id always counts as a first get and builds a new ItemVo, which also
            // looks up the item's config.
            isFirstGet = true;
            ItemVo itemVo = new ItemVo(itemId, itemMessageVo);
            dicItemId_Vo.Add(itemId, itemVo);
        }
        dicItemId_Vo[itemId].UpdateInfo();

        // updateItemDelegate fires for every non-null message, whether or not the count changed,
        // and always before onGetItemDelegate.
        if (updateItemDelegate != null)
        {
            updateItemDelegate(itemId);
        }
        if (isFirstGet && onGetItemDelegate != null)
        {
            onGetItemDelegate(itemId);
        }
        // Returns the dictionary entry. For a known id this is the existing ItemVo, not one built
        // from the passed message.
        return dicItemId_Vo[itemId];
    }

    /// <summary>
    /// GetItem
    /// </summary>
    public ItemVo GetItem(int itemId)
    {
        // Returns null for an id that was never stored or was cleared by Reset.
        if (dicItemId_Vo.ContainsKey(itemId))
        {
            return dicItemId_Vo[itemId];
        }
        return null;
    }

    /// <summary>
    /// GetItemList
    /// </summary>
    public List<ItemVo> GetItemList()
    {
        // Builds a new list on each call, so callers can change the list without touching the
        // store, although the ItemVo objects are shared. Order follows the dictionary's
        // enumeration.
        List<ItemVo> list = new List<ItemVo>();
        foreach (ItemVo item in dicItemId_Vo.Values)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// 依据道具星级设置星级，包括出现几个星星和星星颜色
    /// </summary>
    public void SetStar(CSprite[] starArr, CGrid grid, int starCount)
    {
        // Stars come in groups of three per colour: color = (starCount - 1) / 3 and starNum =
        // starCount - color * 3. For example, 5 gives color 1 and 2 stars; 3 gives color 0 and 3
        // stars; 12 gives color 3 and 3 stars. 0 gives color 0, because C# truncates -1 / 3 to 0,
        // and no stars.
        int color = (starCount - 1) / 3;
        int starNum = starCount - color * 3;
        // Every star in the array is visited, so stars beyond starNum are hidden rather than left
        // over from an earlier call.
        for (int i = 0; i < starArr.Length; i++)
        {
            if (i < starNum)
            {
                starArr[i].SetActive(true);
                // Colours 0 to 3 each pick one of four sprite names. A higher colour, from
                // starCount 13 on, keeps whatever sprite the star already had.
                switch (color)
                {
                    case 0:
                        starArr[i].SetSpriteName("xing_lan");
                        break;
                    case 1:
                        starArr[i].SetSpriteName("xing_zi");
                        break;
                    case 2:
                        starArr[i].SetSpriteName("xing_huang");
                        break;
                    case 3:
                        starArr[i].SetSpriteName("xing_hong");
                        break;
                }
            }
            else
            {
                starArr[i].SetActive(false);
            }
        }
        // The grid layout is redone after the set of active stars changes.
        grid.Reposition();
    }
    /// <summary>
    /// 是否道具是否已满
    /// </summary>
    public bool IsFull(int itemId)
    {
        // Without a current role, every id reports not full, including the config-based items in
        // the default branch.
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            switch (itemId)
            {
                // Ids 1000001, 1000006 and 1000008 are never reported full.
                case 1000001:
                    return false;
                case 1000002:
                    // Full once coin reaches silver_capacity. For example, with a capacity of
                    // 5000, coin 5000 is full and 4999 is not.
                    if (roleMessageVo.coin >= roleMessageVo.silver_capacity)
                    {
                        return true;
                    }
                   else
                    {
                        return false;
                    }
                case 1000003:
                    // food against grain_capacity, and marble against marble_capacity below, use
                    // the same at-or-above rule.
                    if (roleMessageVo.food >= roleMessageVo.grain_capacity)
                    {
                        return true;
                    }
                    return false;
                case 1000004:
                    if (roleMessageVo.marble >= roleMessageVo.marble_capacity)
                    {
                        return true;
                    }
                    return false;
                case 1000005:
                    // The iron cap is config 2013's parameter parsed as an int. If that config is
                    // missing, the ore is never reported full.
                    CurConfigConfigVo ironConfig = ConfigManager.Ins.Get<CurConfigConfigVo>(2013);
                    if (ironConfig != null && roleMessageVo.ironOre >= GameUtil.IntParse(ironConfig.parameter))
                    {
                        return true;
                    }
                    return false;
                case 1000006:
                    return false;
                case 1000007:
                    MeritMessageVo merit = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
                    if (merit != null)
                    {
                        // The merit cap is the merit level's number multiplied by the military
                        // value of the role's player level; for example, number 1.5 and military
                        // 10 give a cap of 15. With no merit record, the item is not full.
                        float max = ConfigManager.Ins.Get<MilitaryConfigVo>((int)merit.meritLevel).number;
                        int cur_level = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level).military;
                        if (merit.levelMerirt >= max * cur_level)
                        {
                            return true;
                        }
                    }
                    return false;
                case 1000008:
                    return false;
                default:
                    {
                        ItemVo itemVo = GetItem(itemId);
                        // Items without a stored entry, message or config are never reported full.
                        if (itemVo != null && itemVo.messageVo != null && itemVo.configVo != null)
                        {
                            // The base config max is checked first; only counts at or above it go
                            // on to the VIP-adjusted cap.
                            if (itemVo.messageVo.itemNum >= itemVo.configVo.max)
                            {
                                int realMax = 0;
                                // Ids 1010201 and 1010101 add a VIP bonus, lig_max or Alc_max,
                                // from the config for the role's VIP level. For example, max 10,
                                // bonus 5 and count 12 pass the first check but stay below realMax
                                // 15, so the item is not full. If the VIP config is missing,
                                // realMax stays 0 and the item counts as full.
                                if (itemVo.id == 1010201)
                                {
                                    VipConfigVo vipConf = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                                    if (vipConf != null)
                                    {
                                        realMax = itemVo.configVo.max + vipConf.lig_max;
                                    }
                                }
                                else if (itemVo.id == 1010101)
                                {
                                    VipConfigVo vipConf = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                                    if (vipConf != null)
                                    {
                                        realMax = itemVo.configVo.max + vipConf.Alc_max;
                                    }
                                }
                                else
                                {
                                    realMax = itemVo.configVo.max;
                                }

                                if (itemVo.messageVo.itemNum >= realMax)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    return false;
            }

        }
        return false;
    }

    /// <summary>
    /// Builds a fresh request on each call and sends it over the socket; count defaults to 1.
    /// </summary>
    public void SendBuyReq(int id, int count = 1)
    {
        BuyReqSendVo buyReqSendVo = new BuyReqSendVo();
        buyReqSendVo.id = id;
        buyReqSendVo.count = count;
        NetManager.Ins.SendSocket(buyReqSendVo);
    }

    public void UpdateBuyTigerUI(ResourceMessageVo resource)
    {
        // Acts only while the popup window is open and the resource update lists item 1080101;
        // each match rebuilds the popup's contents.
        if (resource != null && resource.items != null && MediatorManager.Ins.GetBaseMediator<PopUpMediator>().IsOpen)
        {
            for (int i = 0; i < resource.items.Count; i++)
            {
                if (resource.items[i].itemid == 1080101)
                {
                    // The count already bought and the vigor cost for item 1080101 both come from
                    // ThreeKindomsWarData.
                    int curBuyNum = ThreeKindomsWarData.Ins.GetBuyNumber(1080101);
                    int consumeVigor = ThreeKindomsWarData.Ins.GetConsumeNumByItemID(1080101);
                    RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                    if (roleVo != null)
                    {
                        PopUpVo vo = new PopUpVo();
                        vo.isTwo = true;
                        vo.strSure = Language.GetTextByLanguageId(1);
                        vo.strTitle = Language.GetTextByLanguageId(117);
                        vo.fontSize = 22;
                        vo.consumeTipId = 0;
                        // If the role's VIP config is missing, content and the button delegates
                        // are left unset on the vo, which is still passed to the popup.
                        VipConfigVo conf = ConfigManager.Ins.Get<VipConfigVo>(roleVo.vipLevel);
                        if (conf != null)
                        {
                            // Remaining purchases are buy_limit minus curBuyNum. For example, a
                            // limit of 5 with 3 bought leaves 2, so text 116 gets (3, 2,
                            // consumeVigor), and confirming sends another single purchase while
                            // the window stays open.
                            if (conf.buy_limit -curBuyNum > 0)
                            {
                                vo.content = Language.GetTextByLanguageId(116, curBuyNum, conf.buy_limit-curBuyNum, consumeVigor);
                                vo.delegateSure = (() =>
                                {
                                    ItemData.Ins.SendBuyReq(1080101, 1);
                                });
                                vo.delegateCanel = (() =>
                                {
                                    MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close();
                                });
                                vo.isCloseCurWin = false;
                            }
                            else
                            {
                                // At or over the limit, text 113 is shown with the number bought,
                                // and confirming opens the VIP window; isCloseCurWin is true in
                                // this branch.
                                vo.content = Language.GetTextByLanguageId(113, curBuyNum);
                                vo.delegateSure = (() =>
                                {
                                    MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
                                });
                                vo.delegateCanel = (() =>
                                {
                                    MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close();
                                });
                                vo.isCloseCurWin = true;
                            }
                        }
                        MediatorManager.Ins.GetBaseMediator<PopUpMediator>().UpdateWin(vo);

                        // The tip with text 1165 is shown after each popup update, whichever
                        // branch was taken.
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(1165));
                    }

                }
            }
        }
    }

    /// <summary>
    /// 道具数量
    /// </summary>
    public int GetItemCount(int itemId)
    {
        // Unknown ids, and entries without a message, count as 0.
        ItemVo itemVo = GetItem(itemId);
        if(itemVo != null && itemVo.messageVo != null)
        {
            return itemVo.messageVo.itemNum;
        }
        return 0;
    }
}
