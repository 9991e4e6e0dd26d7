/*
 * Runs the instance-type list window. It holds one tab per instance type, kept in dicInsTypeItem
 * and keyed by type id, plus a general-supply view that is ticked every frame. FirstOpen builds
 * the tabs, subscribes to data delegates and draws the current state once. The delegates cover
 * instance type updates, role level, general supply, arena red points, item changes, the tiger
 * number and day change. Later changes reach the tabs only through those subscriptions. The type 7
 * tab carries the arena red point, and the type 8 tab shows the count for item 1080101.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;

public class InstanceMediator : BaseMediator
{
    private CButton btn_close;
    private CButton btn_help;
    private CScrollPanel spl_items;

    private CGameObject go_general_supply;
    private ComponentGeneralSupplyView generalSupplyView;
    /// <summary>
    /// The key is the instance type id. GetTargetPos, however, picks a tab by its position in this
    /// dictionary's key sequence, not by type id.
    /// </summary>
    public Dictionary<int, ComponentInsTypeItemView> dicInsTypeItem = new Dictionary<int, ComponentInsTypeItemView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/instance/panel_instance");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        go_general_supply = panel.GetCom("(GameObject)go_general_supply");
    }

    protected override void Init()
    {
        GetCom();
        SetFix(48);
        generalSupplyView = go_general_supply.AddItem<ComponentGeneralSupplyView>();
        btn_close.SetClickDelegate(Close);
        btn_help.SetClickDelegate(HelpBtnClick);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f, false);

    }

    /// <summary>
    /// All subscriptions are made here, after the tabs exist, because every handler looks tabs up
    /// in dicInsTypeItem.
    /// </summary>
    protected override void FirstOpen()
    {
        CreateInstanceTypeItemList();
        InstanceData.Ins.UpdateInstanceTypeDelegate += UpdateInstanceType;
        RoleData.Ins.updateRoleLevelDelegate += UpdateInstanceTypeByLevel;

        GeneralData.Ins.generalSupplyStartDelegate += generalSupplyView.UpdateGeneralSupply;
        GeneralData.Ins.generalSupplyCompleteDelegate += generalSupplyView.GeneralSupplyComplete;
        // The delegates fire only on later changes, so the current supply state is drawn once
        // here.
        generalSupplyView.UpdateGeneralSupply();
        ArenaData.Ins.UpdateRedPointDelegate += UpdateRedPoint;
        // Draws the red point once for the current arena state.
        UpdateRedPoint();

        ThreeKindomsWarData.Ins.UpdateTigerNumberDelegate += UpdateTigerItemAddSelfNumber;
        //虎符获得
        ItemData.Ins.updateItemDelegate += UpdateTigerItem;
        // Both calls draw the item 1080101 count. When the item is owned, the second call runs
        // last and shows itemNum plus addTigerNumber.
        UpdateTigerItem(1080101);
        UpdateTigerItemAddSelfNumber(1080101);
        // On a day change, the window asks the server for fresh instance info.
        Game.Ins.CheckAcrossDayDelegate += CheckAcrossDay;
    }

    public override void Update(float deltaTime)
    {
        // Ticked every frame so the supply view can update its own timing.
        if (generalSupplyView != null)
        {
            generalSupplyView.UpdateData();
        }
    }

    private void HelpBtnClick(CButton source)
    {
        var vo = ConfigManager.Ins.Get<HelpConfigVo>(110);
        if (vo != null)
        {
            string helpContent = Singleton<HelpManager>.Ins.instance;
            MediatorManager.Ins.OpenPopUpMediatorOne(helpContent, null, Language.GetTextByLanguageId(1), vo.title, 22);
        }
    }

    private void CreateInstanceTypeItemList()
    {
        // Seeds types 3 to 8 from config, so tabs exist even before any server data has arrived.
        InstanceData.Ins.InitRefreshDicInstanceDate();
        // The scroll panel and the dictionary are both cleared, so a rebuild never leaves stale
        // tabs or duplicate keys.
        spl_items.ClearItem();
        dicInsTypeItem.Clear();
        var instanceTypeList = InstanceData.Ins.GetInstanceTypeList();
        for (int i = 0; i < instanceTypeList.Count; i++)
        {
            var tab = spl_items.AddItem<ComponentInsTypeItemView>();
            tab.btn_Bg.SetClickDelegate(tab.BtnClick);
            dicInsTypeItem.Add(instanceTypeList[i].id, tab);
            tab.RefreshItem(instanceTypeList[i].id);
        }
        spl_items.Reposition(true);
    }

    public void UpdateInstanceType(int insType)
    {
        // Updates for types that have no tab are ignored.
        if (dicInsTypeItem.ContainsKey(insType))
        {
            dicInsTypeItem[insType].RefreshItem(insType);
        }
    }
    //根据等级变化刷新副本 
    public void UpdateInstanceTypeByLevel()
    {
        foreach(var item in dicInsTypeItem.Values)
        {
            item.RefreshItem(item.insType);
        }
    }
    //刷新竞技场红点处理
    public void UpdateRedPoint()
    {
        foreach (var item in ArenaData.Ins.dicShowRedPointState.Values)
        {
            if (item == true)
            {
                if (dicInsTypeItem.ContainsKey(7))
                {
                    dicInsTypeItem[7].sp_redPoint.SetActive(true);
                    return;
                }
            }
        }
        dicInsTypeItem[7].sp_redPoint.SetActive(false);

    }

    public void CheckAcrossDay()
    {
        InstanceData.Ins.SendGetDupInfosReq();
    }

    //获得副本对应的位置
    public Vector2 GetTargetPos(int index)
    {
        List<int> strKeys = new List<int>(dicInsTypeItem.Keys);
        // The index is converted to a key by position, and the screen position of that tab's
        // GameObject is returned.
        return AssistantMgr.Ins.GetGoPos(dicInsTypeItem[strKeys[index]].go.transform);
    }

    //滚动到固定位置
    public void ScrollToPos(int offset)
    {
        // Only the horizontal drag offset is set; the vertical component is 0.
        spl_items.dragOffset = new Vector2(offset, 0);

    }
    
    #region 虎符
    /// <summary>
    /// 虎符显示
    /// </summary>
    /// <param name="itemID"></param>
    public void UpdateTigerItem(int itemID)
    {
        // While isNoOpen is set, the method returns before touching any tab.
        if(isNoOpen)
        {
            return;
        }
        // Only item 1080101 is handled; every other item change is ignored.
        if (itemID == 1080101)
        {
            // The tiger time data is updated before the count is read.
            ThreeKindomsWarData.Ins.SetTigerDataTime(itemID);
            var itemVo = ItemData.Ins.GetItem(itemID);
            // There are three fallbacks for the type 8 display. An owned item with both message
            // and config shows itemNum/max. With no owned item but a config row, it shows 0 over
            // the config max. With no config either, it shows 0/24.
            if (itemVo != null&&itemVo.messageVo!=null&&itemVo.configVo!=null)
            {
                if (dicInsTypeItem.ContainsKey(8))
                {
                    dicInsTypeItem[8].RefreshTigerResourceUI(itemVo.messageVo.itemNum,itemVo.configVo.max);
                }
            }
            else
            {
                var configVo = ConfigManager.Ins.Get<ItemConfigVo>(itemID);
                if (configVo != null)
                {
                    if (dicInsTypeItem.ContainsKey(8))
                    {
                        dicInsTypeItem[8].RefreshTigerResourceUI(0, configVo.max);
                    }
                }
                else
                {
                    if (dicInsTypeItem.ContainsKey(8))
                    {
                        dicInsTypeItem[8].RefreshTigerResourceUI(0, 24);
                    }
                }
            }
        }


    }

    public void UpdateTigerItemAddSelfNumber(int itemID)
    {
        if(isNoOpen)
        {
            return;
        }
        if (itemID == 1080101)
        {
            var itemVo = ItemData.Ins.GetItem(itemID);
            if (itemVo != null && itemVo.messageVo != null && itemVo.configVo != null)
            {
                if (dicInsTypeItem.ContainsKey(8))
                {
                    // Unlike UpdateTigerItem, this adds ThreeKindomsWarData.addTigerNumber to the
                    // owned count. For example, 5 owned plus 2 gives 7.
                    dicInsTypeItem[8].RefreshTigerResourceUI(itemVo.messageVo.itemNum+ ThreeKindomsWarData.Ins.addTigerNumber, itemVo.configVo.max);
                }
            }
            else
            {
                var configVo = ConfigManager.Ins.Get<ItemConfigVo>(itemID);
                if (configVo != null)
                {
                    if (dicInsTypeItem.ContainsKey(8))
                    {
                        dicInsTypeItem[8].RefreshTigerResourceUI(0, configVo.max);
                    }
                }
                else
                {
                    if (dicInsTypeItem.ContainsKey(8))
                    {
                        dicInsTypeItem[8].RefreshTigerResourceUI(0, 24);
                    }
                }
            }
        }
    }
    #endregion
}
