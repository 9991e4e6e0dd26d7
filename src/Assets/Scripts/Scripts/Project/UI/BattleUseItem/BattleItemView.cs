/*
 * Builds ten item slots in the battle UI scroll panel and decides which of them are visible for
 * the current scene type and the player's camp. Init must run first, because it creates the slots
 * that FirstOpen, Update and UpdateItem all index. FirstOpen then subscribes to ItemData item
 * changes and BattleData's use-item signal. Each item change recomputes the visible slots and
 * resizes the panel background to the number of active slots. A use-item signal resets the
 * cooldown of the slot tied to BattleData.curUseItemId.
 */
using UnityEngine;

public class BattleItemView
{
    /// <summary>
    /// Ten slots, filled once by Init. The slot indices used in UpdateItem and OnBattleUseItem must
    /// stay in step with each other.
    /// </summary>
    private ComponentBattleItemView[] itemViewArr = new ComponentBattleItemView[10];

    private CPanel panel;
    private CScrollPanel spl_items;

    private CSprite sp_itemPanel_bg;
    private CGameObject go_item_extend;
    private CLabel lbl_battle_item_tip;
    public BattleItemView()
    {

    }

    public void Init(CPanel _panel)
    {
        panel = _panel;
        GetCom();

        for (int i = 0; i < itemViewArr.Length; i++)
        {
            // Each slot is named after its index and wires its own click, long-press and release
            // handlers.
            ComponentBattleItemView itemView = spl_items.AddItem<ComponentBattleItemView>();
            itemView.go.name = i.ToString();
            itemView.btn_battle_item.SetClickDelegate(itemView.BtnClickBattleItem);
            itemView.btn_battle_item.SetLongPressDeleate(itemView.BtnLongPressBattleItem);
            itemView.btn_battle_item.SetPressUpDeleate(itemView.BtnUpBattleItem);
            itemViewArr[i] = itemView;
        }
    }

    private void GetCom()
    {
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        sp_itemPanel_bg = panel.GetCom("(Sprite)sp_itemPanel_bg") as CSprite;
        go_item_extend = panel.GetCom("(GameObject)go_item_extend");
        lbl_battle_item_tip = panel.GetCom("(Label)lbl_battle_item_tip") as CLabel;
    }

    /// <summary>
    /// Subscribes with += on each call. Each slot also gets its index through InitData.
    /// </summary>
    public void FirstOpen()
    {
        ItemData.Ins.updateItemDelegate += UpdateItem;
        BattleData.Ins.OnBattleUseItem += OnBattleUseItem;
        for (int i = 0; i < itemViewArr.Length; i++)
        {
            itemViewArr[i].InitData(i);
        }
        SetGridItemExtendShow(false);
        lbl_battle_item_tip.Text = Language.GetTextByLanguageId(1139);
    }

    public void Close()
    {
        SetGridItemExtendShow(false);
    }

    public void Update(float deltaTime)
    {
        for (int i = 0; i < itemViewArr.Length; i++)
        {
            itemViewArr[i].Update(deltaTime);
        }
    }


    /// <summary>
    /// Slots are only recomputed when the changed item's top type is a battlefield attack or
    /// defence prop. The panel size is recalculated for any item id.
    /// </summary>
    public void UpdateItem(int itemId)
    {
        ItemConfigVo config = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
        if (config != null)
        {
            if (config.eItemTopType == ItemTopType.battlefield_props_def || config.eItemTopType == ItemTopType.battlefield_props_atk)
            {
                if (BattleMgr.Ins.curSceneType == ESceneType.town)
                {
                    if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
                    {
                        // In a country war, slot i shows the i-th usable item from CountryWarData
                        // if the player holds it. Slots past the end of that list are hidden, and
                        // only the first ten entries can ever be shown.
                        int itemCount = CountryWarData.Ins.countryWarCanUseItems.Length;
                        for (int i = 0; i < itemViewArr.Length; i++)
                        {
                            if (i < itemCount)
                            {
                                ItemVo itemVo = ItemData.Ins.GetItem(CountryWarData.Ins.countryWarCanUseItems[i]);
                                if (itemVo != null)
                                {
                                    itemViewArr[i].SetActive(true);
                                    itemViewArr[i].ShowItem(itemVo.id, itemVo.messageVo.itemNum);
                                }
                                else
                                {
                                    itemViewArr[i].SetActive(false);
                                }
                            }
                            else
                            {
                                itemViewArr[i].SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Every slot is hidden first, then re-enabled selectively. Slots 0 and 1
                        // are always considered. Attackers also get slots 2 to 7 and defenders get
                        // slots 8 and 9, so a camp of none leaves only the first two.
                        for (int i = 0; i < itemViewArr.Length; i++)
                        {
                            itemViewArr[i].SetActive(false);
                        }
                       
                        ShowFunItem(1010101, 0);
                        ShowFunItem(1010201, 1);
                        // 攻守阵营的道具
                        EGroupCamp groupCamp = BattleData.Ins.GetPlayerBattleCamp();
                        if (groupCamp == EGroupCamp.attack)
                        {
                            SetItemViewShow(itemViewArr[2], 1020103, 1020102, 1020101);
                            SetItemViewShow(itemViewArr[3], 1020303, 1020302, 1020301);
                            SetItemViewShow(itemViewArr[4], 1020203, 1020202, 1020201);
                            ShowFunItem(1020401, 5);
                            ShowFunItem(1020402, 6);
                            ShowFunItem(1020403, 7);
                        }
                        else if (groupCamp == EGroupCamp.def)
                        {
                            ShowFunItem(1020404, 8);
                            ShowFunItem(1020405, 9);
                        }
                    }
                }
                else if (BattleMgr.Ins.curSceneType == ESceneType.instance)
                {
                    for (int i = 0; i < itemViewArr.Length; i++)
                    {
                        if (i == 0)
                        {
                            ShowFunItem(1010101, 0);
                        }
                        else
                        {
                            itemViewArr[i].SetActive(false);
                        }
                    }
                }
                else if (BattleMgr.Ins.curSceneType == ESceneType.arena)
                {
                    for (int i = 0; i < itemViewArr.Length; i++)
                    {
                        itemViewArr[i].SetActive(false);
                    }
                }
                else if (BattleMgr.Ins.curSceneType == ESceneType.expedition)
                {
                    for (int i = 0; i < itemViewArr.Length; i++)
                    {
                        itemViewArr[i].SetActive(false);
                    }
                    ShowFunItem(1010101, 0);
                }
                else if (BattleMgr.Ins.curSceneType == ESceneType.threeKindomsWar)
                {
                    for (int i = 0; i < itemViewArr.Length; i++)
                    {
                        itemViewArr[i].SetActive(false);
                    }
                    ShowFunItem(1010101, 0);
                }
                // Reposition is called after visibility changes so the visible slots are laid out
                // again.
                spl_items.Reposition(true);
            }
        }
        ControlItemPanelShow();
    }

    /// <summary>
    /// Counts the active slots and picks one of three background heights with a matching offset for
    /// the extend panel. For example, 5 active slots fall in the 4 to 6 band, giving height 200 and
    /// y -200. Seven or more give 240, and three or fewer give 110.
    /// </summary>
    private void ControlItemPanelShow()
    {
        int activeCount = 0;
        for (int i = 0; i < itemViewArr.Length; i++)
        {
            if (itemViewArr[i].go.activeSelf)
            {
                ++activeCount;
            }
        }
        if (activeCount > 6)
        {
            sp_itemPanel_bg.Size = new Vector2(302, 240);
            go_item_extend.Position = new Vector2(360, -165);
        }
        else if (activeCount > 3 && activeCount <= 6)
        {
            sp_itemPanel_bg.Size = new Vector2(302, 200);
            go_item_extend.Position = new Vector2(360, -200);
        }
        else
        {
            sp_itemPanel_bg.Size = new Vector2(302, 110);
            go_item_extend.Position = new Vector2(360, -280);
        }
    }

    /// <summary>
    /// Each listed item id maps to the slot that ShowFunItem places it in within UpdateItem. An id
    /// with no match resets no cooldown. Four other ids refresh the special monster UI and hide the
    /// defender special button instead.
    /// </summary>
    private void OnBattleUseItem()
    {
        int itemId = BattleData.Ins.curUseItemId;
        if (itemId == 1010101)
        {
            RefreshBattleItemCDTime(0);
        }
        if (itemId == 1020401 )
        {
            RefreshBattleItemCDTime(5);
        }
        if (itemId == 1020402 )
        {
            RefreshBattleItemCDTime(6);
        }
        if (itemId == 1020403)
        {
            RefreshBattleItemCDTime(7);
        }
        if (itemId == 1020404)
        {
            RefreshBattleItemCDTime(8);
        }
        if (itemId == 1020405)
        {
            RefreshBattleItemCDTime(9);
        }
        if (itemId == 1100101 || itemId == 1100202 || itemId == 1100203 || itemId == 1100204)
        {
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().RefreshSpeMonsterUI();
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().ShowDefenderSpeBtn(false);
        }
    }

    /// <summary>
    /// Passes 0 to SetCurItemCDTime, and an index outside the array is ignored.
    /// </summary>
    private void RefreshBattleItemCDTime(int index)
    {
        if (itemViewArr.Length > index)
        {
            itemViewArr[index].SetCurItemCDTime(0);
        }
    }

    /// <summary>
    /// The slot is shown whenever ItemData returns an entry for the id, whatever its count, and
    /// hidden when there is no entry.
    /// </summary>
    private void ShowFunItem(int itemId, int index)
    {
        ItemVo itemVo = ItemData.Ins.GetItem(itemId);
        if ( itemVo != null)
        {
            itemViewArr[index].SetActive(true);
            itemViewArr[index].ShowItem(itemVo.id, itemVo.messageVo.itemNum);
        }
        else
        {
            itemViewArr[index].SetActive(false);
        }
    }

    /// <summary>
    /// Falls back from the senior id to the middle id, then to the primary id, treating a missing
    /// entry or a count of 0 as absent. For example, a senior count of 0 and a middle count of 2
    /// show the middle id with 2. If none is held, the view is hidden.
    /// </summary>
    private void SetItemViewShow(ComponentBattleItemView itemView, int seniorID, int middleID, int primaryID)
    {
        ItemVo itemVo = ItemData.Ins.GetItem(seniorID);
        if (itemVo == null || itemVo.messageVo.itemNum == 0)
        {
            itemVo = ItemData.Ins.GetItem(middleID);
            if (itemVo == null || itemVo.messageVo.itemNum == 0)
            {
                itemVo = ItemData.Ins.GetItem(primaryID);
                if (itemVo == null || itemVo.messageVo.itemNum == 0)
                {
                    itemView.SetActive(false);
                }
                else
                {
                    //有初级令
                    itemView.ShowItem(primaryID, itemVo.messageVo.itemNum);
                }
            }
            else
            {
                //有中级令
                itemView.ShowItem(middleID, itemVo.messageVo.itemNum);
            }
        }
        else
        {
            //有高级令
            itemView.ShowItem(seniorID, itemVo.messageVo.itemNum);
        }
    }

    public void SetGridItemExtendShow(bool isShow)
    {
        go_item_extend.SetActive(isShow);
    }

    /// <summary>
    /// Reports false while BattleMediator is closed, whatever the extend object's own state.
    /// </summary>
    public bool GetGridItemExtendShow()
    {
        if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen)
        {
            return go_item_extend.GetActive();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Toggles the extend panel. While BattleMediator is closed, the state reads as false, so the
    /// call always shows the panel.
    /// </summary>
    public void OpenExtend()
    {
        SetGridItemExtendShow(!GetGridItemExtendShow());
    }
}
