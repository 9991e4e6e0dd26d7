/*
 * Drives the bag window: two tabs (props and materials), a scrolling grid and a detail panel for
 * the selected item. Init builds one grid cell per config item with a nonzero subType and keys it
 * by item id in dicBagItem. UpdateUI hides every cell, then shows only those that the chosen
 * BagData tab holds with a count above 0. The selection is the first entry with a positive count;
 * it is tracked in curSelectBagItemID and pushed to ComponentSelectItemDetails. FirstOpen
 * subscribes UpdateItem to ItemData changes and rebuilds BagData, so later single-item count
 * changes patch both the cached tab and the item's cell.
 */
using UnityEngine;
using System.Collections.Generic;

//背包界面
public class BagMediator : BaseMediator
{

    private CButton btn_close;//关闭
    private CButton btn_prop;//道具
    private CSprite sp_select_prop;//选中道具

    private CButton btn_material;//材料
    private CSprite sp_select_material;//选中材料

    private CScrollPanel spl_item;//物品列表


    private CGameObject go_info_empty;//详情为空提示
    private CGameObject item_details;//物品详情

    private CLabel label_prop;//道具标签
    private CLabel label_material;//材料标签
    private CLabel label_empty_tip;//空提示
    private CLabel label_empty_tip_none;//None

    /// <summary>
    /// None until a tab is shown, so the first UpdateUI call for either tab always runs the full
    /// tab switch.
    /// </summary>
    private BagItemType curBagItemType = BagItemType.None;//当前打开的页面
    /// <summary>
    /// Starts at 0, and -1 means nothing is selected; RefreshSelectUI skips its work when the
    /// requested id equals this value.
    /// </summary>
    private int curSelectBagItemID;//当前选中的物品详情
    /// <summary>
    /// One cell per config item with a nonzero subType, keyed by item id; switching tabs hides and
    /// shows cells but never removes them.
    /// </summary>
    private Dictionary<int, ComponentBagItem> dicBagItem = new Dictionary<int, ComponentBagItem>();//存储包包中数据

    //选中的物品详情展示
    private ComponentSelectItemDetails selectItemDetailsView;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/bag/panel_bag");
    }

    protected override void GetCom()
    {
        this.btn_close = panel.GetCom("(Button)btn_close") as CButton;
        this.btn_prop = panel.GetCom("(Button)btn_prop") as CButton;
        this.sp_select_prop = panel.GetCom("(Sprite)sp_select_prop") as CSprite;
        this.btn_material = panel.GetCom("(Button)btn_material") as CButton;
        this.sp_select_material = panel.GetCom("(Sprite)sp_select_material") as CSprite;
        this.spl_item = panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
        this.item_details = panel.GetCom("(GameObject)item_details");
        this.go_info_empty = panel.GetCom("(GameObject)go_info_empty");

        this.label_prop = panel.GetCom("(Label)label_prop") as CLabel;
        this.label_material = panel.GetCom("(Label)label_material") as CLabel;
        this.label_empty_tip = panel.GetCom("(Label)label_empty_tip") as CLabel;
        this.label_empty_tip_none = panel.GetCom("(Label)label_empty_tip_none") as CLabel;
    }
    protected override void Init()
    {
        // Must run first, because every later step uses the fields it fills.
        GetCom();
        SetFix(36);
        InitDefaultLabel();
        btn_prop.SetClickDelegate(BtnClickProp);
        btn_material.SetClickDelegate(BtnClickMaterial);
        btn_close.SetClickDelegate(Close);
        //创建物品详情
        CreateSelectItemDetailsView();
        //对制作物品列表UI进行初始化操作
        InitCreateItemListUI();
    }

    /// <summary>
    ///创建选中的物品详情
    /// </summary>
    private void CreateSelectItemDetailsView()
    {
        // Clearing first leaves exactly one details component after the window is rebuilt.
        item_details.ClearItem();
        ComponentSelectItemDetails comSelectItemDetailsItem = item_details.AddItem<ComponentSelectItemDetails>();
        // The Use button is routed through BtnClickUse, so the current tab and selection are
        // copied into the details view before the action runs.
        comSelectItemDetailsItem.btn_use.SetClickDelegate(BtnClickUse);
        selectItemDetailsView = comSelectItemDetailsItem;
    }

    //首次加载打开
    protected override void FirstOpen()
    {
        // Reset to None so the next UpdateUI call performs a full tab switch instead of only
        // re-selecting.
        curBagItemType = BagItemType.None;
        // From here on, every ItemData count change calls UpdateItem.
        ItemData.Ins.updateItemDelegate += UpdateItem;
        // Rebuilds the bag cache before any tab is drawn from it.
        BagData.Ins.UpdateBagData();
    }


    private void InitDefaultLabel()
    {
        label_prop.Text = Language.GetTextByLanguageId(1560);
        label_material.Text = Language.GetTextByLanguageId(1561);
        label_empty_tip.Text = Language.GetTextByLanguageId(1562);
        label_empty_tip_none.Text = Language.GetTextByLanguageId(154);
    }

    /// <summary>
    /// 道具打开按钮
    /// </summary>
    private void BtnClickProp(CButton resource)
    {
        // Clicking the tab already shown does nothing.
        if (curBagItemType == BagItemType.PropType)
        {
            return;
        }
        UpdateUI(BagItemType.PropType);
    }

    /// <summary>
    /// 材料打开按钮
    /// </summary>
    private void BtnClickMaterial(CButton resource)
    {
        if (curBagItemType == BagItemType.MaterialType)
        {
            return;
        }
        UpdateUI(BagItemType.MaterialType);

    }

    private void BtnClickUse(CButton resource)
    {
        if (selectItemDetailsView != null)
        {
            // The details view acts on the tab and item that are on screen at the moment of the
            // click.
            selectItemDetailsView.curBagItemType = this.curBagItemType;
            selectItemDetailsView.curSelectBagItemID = this.curSelectBagItemID;
            selectItemDetailsView.BtnClickUse(resource);
        }
    }

    /// <summary>
    /// 外界打开界面调用
    /// </summary>
    public void RefreshUIByTagType(BagItemType type)
    {
        //打开界面
        Open();
        // If the requested tab is already current, UpdateUI only recomputes the selection.
        UpdateUI(type);
    }


    //初始化UI物品
    void InitCreateItemListUI()
    {
        List<ItemConfigVo> items = ConfigManager.Ins.GetList<ItemConfigVo>();
        SortUtil.Sort(items);
        spl_item.ClearItem();
        dicBagItem.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go with the list's
        for (int i = 0; i < items.Count; i++)
        {
            // Only config items with a nonzero subType get a cell; an item without a cell can
            // never appear in either tab.
            if (items[i].subType != 0)
            {
                //创建ui
                ComponentBagItem comBagItem = spl_item.AddItem<ComponentBagItem>();
                dicBagItem.Add(items[i].id, comBagItem);
                comBagItem.curItemId = items[i].id;
            }
        }

        // Lays out the cells once after they are built; UpdateUI lays them out again after
        // changing which cells are visible.
        spl_item.Reposition(true);
    }

    /// <summary>
    /// 更新UI 刷新物品显示 刷新选中的物品展示
    /// </summary>
    void UpdateUI(BagItemType type)
    {
        // Read before the tab check because both paths below use it.
        List<BagItemVo> tempBagItemVoList = BagData.Ins.GetBagItemVoList(type);
        //打开的页面一样
        if (curBagItemType == type)
        {
            // Same tab: cell visibility is left as it is, and only the selection is recomputed.
            ShowSelectBatItemDetails(ref tempBagItemVoList);
            return;
        }
        curBagItemType = type;
        //设置选中图标显示
        if (type == BagItemType.PropType)
        {
            sp_select_prop.SetActive(true);
            sp_select_material.SetActive(false);
        }
        else
        {
            sp_select_prop.SetActive(false);
            sp_select_material.SetActive(true);
        }
        //先隐藏所有物品
        foreach (ComponentBagItem itemCs in dicBagItem.Values)
        {
            // Every cell is hidden first, because the grid holds the cells of both tabs.
            itemCs.SetActive(false);
        }
        if (BagData.Ins.dic_bagItems.ContainsKey(type)) //包包里面含有的道具
        {
            if (tempBagItemVoList != null && tempBagItemVoList.Count > 0)
            {
                for (int i = 0; i < tempBagItemVoList.Count; i++)
                {
                    // A cell is shown only if it exists and its count is above 0; a material with
                    // count 0, for example, stays hidden.
                    if (dicBagItem.ContainsKey(tempBagItemVoList[i].itemId) && tempBagItemVoList[i].number > 0)
                    {
                        dicBagItem[tempBagItemVoList[i].itemId].SetActive(true);
                        dicBagItem[tempBagItemVoList[i].itemId].ShowItem(tempBagItemVoList[i].itemId, tempBagItemVoList[i].number, 1f);
                    }
                }
            }
            //刷新物品列表的位置
            spl_item.Reposition(true);
        }
        //选中的道具详情
        ShowSelectBatItemDetails(ref tempBagItemVoList);
    }



    /// <summary>
    /// 显示选中的道具详情
    /// </summary>
    void ShowSelectBatItemDetails(ref List<BagItemVo> bagItemVoList)
    {
        if (selectItemDetailsView != null)
        {
            // The selection is reset to the first positive entry of the tab, so a switch or
            // recount never keeps an earlier pick.
            int currentId = GetCurSelectBagItemID(bagItemVoList);
            //加载选中的物品详情
            selectItemDetailsView.ShowSelectItemDetailView(currentId, ref go_info_empty);
            RefreshSelectUI(currentId);
        }
    }

    /// <summary>
    /// 获取当前选中
    /// </summary>
    int GetCurSelectBagItemID(List<BagItemVo> bagItemVoList)
    {
        // Returns the first entry in tab order whose count is above 0; counts [0, 3, 5] give the
        // second entry's id, and an all-zero or empty list gives -1.
        for (int i = 0; i < bagItemVoList.Count; i++)
        {
            if (bagItemVoList[i].number > 0)
            {
                return bagItemVoList[i].itemId;
            }
        }
        return -1;
    }
    public void RefreshSelectUI(int id)
    {
        // Returns early on an unchanged id, so the highlight and the details are only redone on a
        // real change.
        if (curSelectBagItemID == id)
        {
            return;
        }
        //刷新选中图标
        RefreshItemSelectBox(id);
        if (selectItemDetailsView != null)
        {
            // curSelectBagItemID takes the value the details view returns, not id directly.
            curSelectBagItemID = selectItemDetailsView.RefreshSelectItemDetail(id, curBagItemType, ref go_info_empty);
        }
    }
    /// <summary>
    /// 刷新选中图标显示
    /// </summary>
    void RefreshItemSelectBox(int id)
    {
        // Reads the old curSelectBagItemID to clear its highlight, so it has to run before that
        // field is reassigned.
        if (dicBagItem.ContainsKey(curSelectBagItemID))
        {
            dicBagItem[curSelectBagItemID].RefreshSelectUI(false);
        }
        if (dicBagItem.ContainsKey(id))
        {
            dicBagItem[id].RefreshSelectUI(true);
        }
    }
    /// <summary>
    /// 单个物品的刷新
    /// </summary>
    void UpdateItem(int itemId)
    {
        // Ids with no cell are ignored.
        if (dicBagItem.ContainsKey(itemId))
        {
            ItemVo vo = ItemData.Ins.GetItem(itemId);
            // With no ItemData entry, nothing is updated, not even to a zero count.
            if (vo == null)
            {
                return;
            }
            //更新物品配列表缓存数据
            ItemConfigVo itemVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (itemVo != null)
            {
                // The same material rule as in UpdateBagData decides which cached tab receives the
                // new count.
                if (itemVo.eItemTopType == ItemTopType.equipment && itemVo.subType == 2) //强化石子
                {
                    if (BagData.Ins.dic_bagItems[BagItemType.MaterialType].ContainsKey(itemId))
                    {
                        //更新数据
                        BagData.Ins.dic_bagItems[BagItemType.MaterialType][itemId].number = vo.messageVo.itemNum;
                    }

                }
                else //正常物品
                {
                    if (BagData.Ins.dic_bagItems[BagItemType.PropType].ContainsKey(itemId))
                    {
                        //更新数据
                        BagData.Ins.dic_bagItems[BagItemType.PropType][itemId].number = vo.messageVo.itemNum;
                    }
                }
            }

            // A positive count redraws the cell only when the item belongs to the visible tab;
            // cells of the other tab are left as they are.
            if (vo.messageVo.itemNum > 0) //有的话
            {
                //界面正常显示
                if (itemVo != null)
                {
                    if (curBagItemType == BagItemType.MaterialType)//精炼石
                    {
                        if (itemVo.eItemTopType == ItemTopType.equipment && itemVo.subType == 2)
                        {
                            dicBagItem[itemId].ShowItem(vo.id, vo.messageVo.itemNum, 1f);
                        }
                    }
                    else //正常物品
                    {
                        if (!(itemVo.eItemTopType == ItemTopType.equipment && itemVo.subType == 2))
                        {
                            dicBagItem[itemId].ShowItem(vo.id, vo.messageVo.itemNum, 1f);
                        }
                    }
                }

            }
            else //无了
            {
                //刷新选中
                List<BagItemVo> tempBagItemVoList = BagData.Ins.GetBagItemVoList(curBagItemType);
                //界面提示为空
                dicBagItem[itemId].ShowItem(vo.id, vo.messageVo.itemNum, 1f);
                //寻找显示排序后的ID
                int currentId = GetCurSelectBagItemID(tempBagItemVoList);
                // When a count drops to 0, the selection is recomputed from the visible tab, so a
                // depleted selected item hands the selection to the next positive entry, or to -1.
                RefreshSelectUI(currentId);
            }
            //刷新物品列表的位置
            spl_item.Reposition(true);
            // If the changed item is still the selection, its highlight and details are redrawn
            // here; RefreshSelectUI would skip this because the id has not changed.
            if (curSelectBagItemID == itemId) //如果当前界面显示的物品发生变化了，那么就进行更新
            {
                RefreshItemSelectBox(curSelectBagItemID);
                if (selectItemDetailsView != null)
                {
                    curSelectBagItemID = selectItemDetailsView.RefreshSelectItemDetail(curSelectBagItemID, curBagItemType, ref go_info_empty);
                }
            }
        }
    }
}
