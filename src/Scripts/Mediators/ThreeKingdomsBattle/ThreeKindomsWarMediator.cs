/*
 * Drives the war-type selection panel. It builds one list item per InstanceWarTypeConfigVo,
 * highlights the selected one and enables the enter button when the role level allows. It also
 * shows coin, food, gold and tiger-token bars. FirstOpen binds the components, subscribes to the
 * general-supply, war-progress, role, item and tiger-number delegates, and draws the initial
 * values. Open then restores the saved selection, or falls back to id 1. Update ticks the
 * general-supply view each frame. The tiger-token add button checks the VIP daily buy_limit before
 * offering a purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThreeKindomsWarMediator : BaseMediator
{
    /// <summary>
    /// Item id of the token behind the marble bar and the purchase flow. Every tiger-specific
    /// handler compares against it.
    /// </summary>
    private const int TigerTokenItemId = 1080101;

    // 关卡列表
    private Dictionary<int, ComponentThreeKindomsWarItem> dicThreeKindomsWarItem = new Dictionary<int, ComponentThreeKindomsWarItem>();

    // 资源界面相关
    private CProgressBar pb_coin = null;
    private CSprite sp_coin_bg = null;
    private CSprite sp_coin_image = null;
    private CLabel lbl_coin_num = null;
    private CGameObject go_coin_full = null;
    private CProgressBar pb_food = null;
    private CSprite sp_food_bg = null;
    private CSprite sp_food_image = null;
    private CLabel lbl_food_num = null;
    private CGameObject go_food_full = null;
    private CProgressBar pb_marble = null;
    private CSprite sp_marble_bg = null;
    private CSprite sp_marble_image = null;
    private CLabel lbl_marble_num = null;
    private CButton btn_marble_add = null;
    private CGameObject go_marble_full = null;
    private CSprite sp_gold_image = null;
    private CLabel lbl_gold_num = null;
    private CButton btn_gold_add = null;

    // 其他信息/按钮
    private CButton btn_close = null;
    private CLabel lbl_tip = null;
    private CScrollPanel spl_items = null;
    private CButton btn_enter = null;
    private CSprite sp_war_bg = null;
    private CGameObject go_general_supply = null;
    private CLabel lbl_btn = null;

    /// <summary>
    /// Created in FirstOpen. Update checks it for null, so no tick runs before it exists.
    /// </summary>
    private ComponentGeneralSupplyView generalSupplyView = null;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/three_kindoms_war/panel_three_kindoms_war");
    }

    protected override void GetCom()
    {
        pb_coin = panel.GetCom("(ProgressBar)pb_coin") as CProgressBar;
        sp_coin_bg = panel.GetCom("(Sprite)sp_coin_bg") as CSprite;
        sp_coin_image = panel.GetCom("(Sprite)sp_coin_image") as CSprite;
        lbl_coin_num = panel.GetCom("(Label)lbl_coin_num") as CLabel;
        go_coin_full = panel.GetCom("(GameObject)go_coin_full");
        pb_food = panel.GetCom("(ProgressBar)pb_food") as CProgressBar;
        sp_food_bg = panel.GetCom("(Sprite)sp_food_bg") as CSprite;
        sp_food_image = panel.GetCom("(Sprite)sp_food_image") as CSprite;
        lbl_food_num = panel.GetCom("(Label)lbl_food_num") as CLabel;
        go_food_full = panel.GetCom("(GameObject)go_food_full");
        pb_marble = panel.GetCom("(ProgressBar)pb_marble") as CProgressBar;
        sp_marble_bg = panel.GetCom("(Sprite)sp_marble_bg") as CSprite;
        sp_marble_image = panel.GetCom("(Sprite)sp_marble_image") as CSprite;
        lbl_marble_num = panel.GetCom("(Label)lbl_marble_num") as CLabel;
        btn_marble_add = panel.GetCom("(Button)btn_marble_add") as CButton;
        go_marble_full = panel.GetCom("(GameObject)go_marble_full");
        sp_gold_image = panel.GetCom("(Sprite)sp_gold_image") as CSprite;
        lbl_gold_num = panel.GetCom("(Label)lbl_gold_num") as CLabel;
        btn_gold_add = panel.GetCom("(Button)btn_gold_add") as CButton;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        btn_enter = panel.GetCom("(Button)btn_enter") as CButton;
        sp_war_bg = panel.GetCom("(Sprite)sp_war_bg") as CSprite;
        go_general_supply = panel.GetCom("(GameObject)go_general_supply");
        lbl_btn = panel.GetCom("(Label)lbl_btn") as CLabel;
    }

    protected override void FirstOpen()
    {
        // Must come first, because every later step dereferences the bound fields.
        GetCom();
        SetFix(50);
        generalSupplyView = go_general_supply.AddItem<ComponentGeneralSupplyView>();
        GeneralData.Ins.generalSupplyStartDelegate += generalSupplyView.UpdateGeneralSupply;
        GeneralData.Ins.generalSupplyCompleteDelegate += generalSupplyView.GeneralSupplyComplete;
        // Called directly after subscribing, so the view shows the current supply state without
        // waiting for an event.
        generalSupplyView.UpdateGeneralSupply();
        btn_close.SetClickDelegate(BtnClickClose);
        btn_enter.SetClickDelegate(BtnClickEnter);
        InitCreateTitleItem();
        // Cleared before refilling, so each config's chapter count appears once, in config list
        // order.
        ThreeKindomsWarData.Ins.MaxChapterNum.Clear();
        List<InstanceWarTypeConfigVo> warTypeConfigList = ConfigManager.Ins.GetList<InstanceWarTypeConfigVo>();
        for (int i = 0; i < warTypeConfigList.Count; i++)
        {
            ThreeKindomsWarData.Ins.MaxChapterNum.Add(warTypeConfigList[i].number);
        }
        ThreeKindomsWarData.Ins.UpdateThreeKindomsWarProgressDelegate += UpdateThreeKindomsWarProgress;
        btn_gold_add.SetClickDelegate(BtnClickGoldAdd);
        RoleData.Ins.updateRoleDelegate += UpdateResource;
        ItemData.Ins.updateItemDelegate += UpdateItemResoure;
        RoleData.Ins.updateRoleLevelDelegate += UpdateRoleLevel;
        ThreeKindomsWarData.Ins.UpdateTigerNumberDelegate += UpdateTigerItemAddSelfNumber;
        // Order matters here. UpdateItemResoure writes the owned count and the bar, then
        // UpdateTigerItemAddSelfNumber overwrites only the text with owned plus addTigerNumber.
        // For example, owned 3, pending 2 and max 10 show "5/10" while the bar stays at 0.3.
        UpdateItemResoure(TigerTokenItemId);
        UpdateResource();
        UpdateTigerItemAddSelfNumber(TigerTokenItemId);
        btn_marble_add.SetClickDelegate(BtnClickAddTigerNum);
        lbl_btn.Text = Language.GetTextByLanguageId(228);
    }

    public override void Open()
    {
        base.Open();
        // The resources panel stays closed while this panel is up, and BtnClickClose reopens it.
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Close();
        SelectThreeKindomsWarVo selectVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
        // A null selection or a zero curSelectWarId falls back to war id 1.
        if (selectVo != null && selectVo.curSelectWarId != 0)
        {
            RefreshBySelectID(selectVo.curSelectWarId);
        }
        else
        {
            RefreshBySelectID(1);
        }
    }

    public override void Update(float deltaTime)
    {
        if (generalSupplyView != null)
        {
            generalSupplyView.UpdateData();
        }
    }

    private void BtnClickClose(CButton source)
    {
        Close();
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Open();
    }

    private void BtnClickEnter(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelMediator>().Open();
    }

    //点击增加虎牌数量按钮
    private void BtnClickAddTigerNum(CButton resource)
    {
        // Remaining purchases are buy_limit minus purchases made so far. With buy_limit 5 and 2
        // bought, 3 remain and the cost confirmation opens. With 5 bought, 0 remain and the VIP
        // popup opens. If the role or its VIP config is missing, the click does nothing.
        int buyNumber = ThreeKindomsWarData.Ins.GetBuyNumber(TigerTokenItemId);
        int vo_diamondConsume = ThreeKindomsWarData.Ins.GetConsumeNumByItemID(TigerTokenItemId);
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo != null)
        {
            VipConfigVo vipConfig = ConfigManager.Ins.Get<VipConfigVo>(vo.vipLevel);
            if (vipConfig != null)
            {
                int remainNum = vipConfig.buy_limit - buyNumber;
                if (remainNum > 0)
                {
                    // The cost is checked against Const.ITEM_GOLD. Confirming sends a buy request
                    // for one token. Text 116 is formatted with purchases made, purchases left and
                    // the cost.
                    MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                    {
                        ItemData.Ins.SendBuyReq(TigerTokenItemId, 1);
                    }, Const.ITEM_GOLD, vo_diamondConsume,
                    Language.GetTextByLanguageId(116, buyNumber, remainNum, vo_diamondConsume), 
                    Language.GetTextByLanguageId(117), true, default(int), default(bool), CanelOder);
                }
                else
                {
                    string str = Language.GetTextByLanguageId(118, buyNumber);
                    // The second popup's confirm action opens the VIP panel so the player can
                    // raise the limit.
                    MediatorManager.Ins.OpenPopUpMediatorTwo(str, () =>
                    {
                        MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
                    }, CanelOder, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(117), (int)RulePromtType.VipLevel, default(int), true);
                }
            }
        }
    }

    private void CanelOder()
    {
        MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close();
    }

    private void InitCreateTitleItem()
    {
        // Both the scroll items and the dictionary are cleared, so a rebuild starts empty.
        // Dictionary.Add would still throw if two configs shared an id.
        spl_items.ClearItem();
        dicThreeKindomsWarItem.Clear();
        List<InstanceWarTypeConfigVo> warTypeConfigList = ConfigManager.Ins.GetList<InstanceWarTypeConfigVo>();
        for (int i = 0; i < warTypeConfigList.Count; i++)
        {
            ComponentThreeKindomsWarItem commonItem = spl_items.AddItem<ComponentThreeKindomsWarItem>() as ComponentThreeKindomsWarItem;
            dicThreeKindomsWarItem.Add(warTypeConfigList[i].id, commonItem);
            commonItem.RefreshItem(warTypeConfigList[i].id, false);
        }
        // Runs once after all items are added, so the list is laid out a single time.
        spl_items.Reposition(true);
    }

    public void RefreshBySelectID(int id)
    {
        // Before initialisation, nothing changes, including the stored selection.
        if (!isInit)
        {
            return;
        }
        // If id is not a key, no highlight changes, but the selection is still stored and the UI
        // refreshed below.
        foreach (ComponentThreeKindomsWarItem item in dicThreeKindomsWarItem.Values)
        {
            if (dicThreeKindomsWarItem.ContainsKey(id))
            {
                if (item.curId == id)
                {
                    item.sp_select_icon.SetActive(true);
                    InstanceWarTypeConfigVo vo = ConfigManager.Ins.Get<InstanceWarTypeConfigVo>(id);
                    if (vo != null)
                    {
                        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                        // Enter is enabled only when the role level is at least openlevel. For
                        // example, level 20 against openlevel 25 disables it, and a missing role
                        // also disables it. A missing war config leaves the button as it was.
                        if (roleVo != null && roleVo.level >= vo.openlevel)
                        {
                            btn_enter.SetEnable(true);
                        }
                        else
                        {
                            btn_enter.SetEnable(false);
                        }
                    }
                }
                else
                {
                    item.sp_select_icon.SetActive(false);
                }
            }
        }
        // The id is stored as a WarLevelType, so a later Open restores this selection.
        ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.UpdateInfo((WarLevelType)id);
        RefreshUIByID(id);
    }

    private void RefreshUIByID(int id)
    {
        // A missing config leaves the previous background and tip in place.
        InstanceWarTypeConfigVo vo = ConfigManager.Ins.Get<InstanceWarTypeConfigVo>(id);
        if (vo != null)
        {
            string name = vo.pic;
            sp_war_bg.SetSpriteName(name);
            lbl_tip.Text = Language.AddLineBreak(vo.descInstance);
        }
    }

    void LoadDelegateTexture(string interim, Object asset)
    {
    }

    void UpdateThreeKindomsWarProgress(int warID)
    {
        // Progress events for ids without a list item are ignored.
        if (dicThreeKindomsWarItem.ContainsKey(warID))
        {
            dicThreeKindomsWarItem[warID].RefreshProgressUI(warID);
        }
    }

    void UpdateItemResoure(int itemID)
    {
        // Only the tiger token redraws this bar. Other item ids are ignored.
        if (itemID == TigerTokenItemId)
        {
            ItemVo vo = ItemData.Ins.GetItem(itemID);
            if (vo != null && vo.messageVo != null && vo.configVo != null)
            {
                lbl_marble_num.Text = vo.messageVo.itemNum + "/" + vo.configVo.max;
                // At or above max, the label turns yellow, the full marker shows and border
                // variant _02 is used. The bar takes itemNum/max, so 4 of 8 gives 0.5.
                if (vo.messageVo.itemNum >= vo.configVo.max)
                {
                    go_marble_full.SetActive(true);
                    lbl_marble_num.Color = Const.yellowTextColor;
                    sp_marble_bg.SetSpriteName("border_ty_0006_02");
                }
                else
                {
                    go_marble_full.SetActive(false);
                    lbl_marble_num.Color = Const.whiteTextColor;
                    sp_marble_bg.SetSpriteName("border_ty_0006_01");
                }
                float w = (float)vo.messageVo.itemNum / (float)vo.configVo.max;
                pb_marble.SetValue(w);
            }
            else
            {
                // The fallback when the item or its data is absent shows 0/max from ItemConfigVo,
                // or empty text if even that config is missing.
                go_marble_full.SetActive(false);
                lbl_marble_num.Color = Const.whiteTextColor;
                sp_marble_bg.SetSpriteName("border_ty_0006_01");
                ItemConfigVo configVo = ConfigManager.Ins.Get<ItemConfigVo>(itemID);
                if (configVo != null)
                {
                    lbl_marble_num.Text = 0 + "/" + configVo.max;
                    pb_marble.SetValue(0);
                }
                else
                {
                    lbl_marble_num.Text = string.Empty; 
                }
            }
        }
    }

    private void UpdateResource()
    {
        // The gold add button is shown on every refresh, even when there is no role.
        btn_gold_add.SetActive(true);
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo != null)
        {
            lbl_coin_num.Text = Language.GetBigValueString(vo.coin);
            lbl_food_num.Text = Language.GetBigValueString(vo.food);
            lbl_gold_num.Text = Language.GetBigValueString(vo.gold);

            // Fill is the amount over capacity, so 1500 coins in 3000 capacity gives 0.5. Reaching
            // capacity switches to the yellow full styling. Food follows the same rule with
            // grain_capacity.
            float cw = (float)vo.coin / (float)vo.silver_capacity;
            pb_coin.SetValue(cw);
            if (vo.coin >= vo.silver_capacity)
            {
                go_coin_full.SetActive(true);
                lbl_coin_num.Color = Const.yellowTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                go_coin_full.SetActive(false);
                lbl_coin_num.Color = Const.whiteTextColor;
                sp_coin_bg.SetSpriteName("border_ty_0006_01");
            }
            float lw = (float)vo.food / (float)vo.grain_capacity;
            pb_food.SetValue(lw);
            if (vo.food >= vo.grain_capacity)
            {
                go_food_full.SetActive(true);
                lbl_food_num.Color = Const.yellowTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_02");
            }
            else
            {
                go_food_full.SetActive(false);
                lbl_food_num.Color = Const.whiteTextColor;
                sp_food_bg.SetSpriteName("border_ty_0006_01");
            }
        }
    }

    public void UpdateTigerItemAddSelfNumber(int itemID)
    {
        // Skipped while the panel is not open. Unlike UpdateItemResoure, only the text changes,
        // not the bar or the styling.
        if (isNoOpen)
        {
            return;
        }
        if (itemID == TigerTokenItemId)
        {
            ItemVo vo = ItemData.Ins.GetItem(itemID);
            if (vo != null && vo.messageVo != null && vo.configVo != null)
            {
                // Shows the owned count plus ThreeKindomsWarData's pending addTigerNumber against
                // the item max.
                lbl_marble_num.Text = (vo.messageVo.itemNum + ThreeKindomsWarData.Ins.addTigerNumber) + "/" + vo.configVo.max;
            }
        }
    }

    void BtnClickGoldAdd(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
    }

    void UpdateRoleLevel()
    {
        // A role level change redraws every item's open state.
        foreach (ComponentThreeKindomsWarItem item in dicThreeKindomsWarItem.Values)
        {
            item.RefreshOpenStateUI();
        }
    }
}
