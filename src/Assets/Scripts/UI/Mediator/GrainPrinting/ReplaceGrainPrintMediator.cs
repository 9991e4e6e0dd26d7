/*
 * Drives a popup for one wheel disc slot with two sub-windows. The info view shows a slotted grain
 * print's name, icon and property lines with uninstall and replace buttons, and the list view
 * shows bag prints to pick from. OpenReplaceWin and OpenSetGrainPrintWin record the disc type and
 * slot that the later button handlers use. The list recycles five pooled item views through
 * UIWrapContent, whose OnItemUpdate callback binds each visible view to one entry of the bag list.
 * Picking an entry checks the disc's per-type cap before the set request is sent, and closing
 * resets the slot and type to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReplaceGrainPrintMediator : BaseMediator
{
    private CLabel lbl_grain_print_name;
    private CSprite sp_item_icon;
    private CButton cb_unistall;
    private CLabel label_unistall;
    private CSprite sp_redpoint_cb_unistall;
    private CButton cb_replace;
    private CLabel label_level_replace;
    private CSprite sp_redpoint_cb_replace;
    private CGameObject replace_info_win;
    private CGameObject replace_grainPrinting_win;
    private CScrollPanel scrollView_grainPrint;
    private CGameObject wrap_grain_print;
    private CButton bg;
    private CLabel lbl_name;
    private CButton btn_close;
    private CScrollPanel scrollView_desc;

    /// <summary>
    /// This is the size of the view pool. Longer lists reuse these views as the wrap content
    /// scrolls.
    /// </summary>
    private const int defaultCreateGrainPrintCount = 5;
    private UIWrapContent wrapGrainPrint;

    /// <summary>
    /// The slot id is 1-based; SetGrianPrint reads grainPrintsId at curSelectSlotId - 1.
    /// </summary>
    public int curSelectSlotId;
    public int curLunPanType;
    /// <summary>
    /// Never assigned in this class; it is passed unchanged to SendSetGrainPrint.
    /// </summary>
    public int optionType;
    /// <summary>
    /// Each view's position in this list equals the number used as its GameObject name, which
    /// OnItemUpdate parses back to find the view.
    /// </summary>
    private List<ComponentSetGrainPrintView> grainPrintItemList = new List<ComponentSetGrainPrintView>();
    /// <summary>
    /// Holds the bag prints shown in the list view. It is replaced each time OpenSetGrainPrintWin
    /// runs.
    /// </summary>
    private List<GrainPrintingVo> list = new List<GrainPrintingVo>();

    public ReplaceGrainPrintMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/grain_printing/panel_replace_info");
    }

    protected override void GetCom()
    {
        replace_info_win = this.panel.GetCom<CGameObject>("replace_info_win");
        lbl_grain_print_name = this.panel.GetCom<CLabel>("lbl_grain_print_name");
        sp_item_icon = this.panel.GetCom<CSprite>("sp_item_icon");
        cb_unistall = this.panel.GetCom<CButton>("cb_unistall");
        label_unistall = this.panel.GetCom<CLabel>("label_unistall");
        sp_redpoint_cb_unistall = this.panel.GetCom<CSprite>("sp_redpoint_cb_unistall");
        cb_replace = this.panel.GetCom<CButton>("cb_replace");
        label_level_replace = this.panel.GetCom<CLabel>("label_level_replace");
        sp_redpoint_cb_replace = this.panel.GetCom<CSprite>("sp_redpoint_cb_replace");
        replace_grainPrinting_win = this.panel.GetCom<CGameObject>("replace_grainPrinting_win");
        bg = this.panel.GetCom<CButton>("bg");
        scrollView_grainPrint = this.panel.GetCom<CScrollPanel>("scrollView_grainPrint");
        lbl_name = this.panel.GetCom<CLabel>("lbl_name");
        btn_close = this.panel.GetCom<CButton>("btn_close");
        scrollView_desc = this.panel.GetCom<CScrollPanel>("scrollView_desc");
        wrap_grain_print = this.panel.GetCom<CGameObject>("wrap_grain_print");
    }

    protected override void FirstOpen()
    {
        // Clicking the mask has the same effect as the close button: the popup closes and the slot
        // state resets.
        maskView.btn_mask.SetClickDelegate(new ClickDelegate(OnMaskClick));
    }

    protected override void Init()
    {
        GetCom();
        SetFix(142);
        SetMaskActive(true);
        InitDefaultLabel();

        cb_unistall.SetClickDelegate(new ClickDelegate(UnInstallBtnClick));
        cb_replace.SetClickDelegate(new ClickDelegate(ReplaceBtnClick));
        btn_close.SetClickDelegate(new ClickDelegate(OnMaskClick));

        // The pool is emptied before five new item views are added, so the list only ever holds
        // the views created in this run.
        grainPrintItemList.Clear();
        wrapGrainPrint = wrap_grain_print.Go.GetComponent<UIWrapContent>();
        for (int i = 0; i < defaultCreateGrainPrintCount; i++)
        {
            ComponentSetGrainPrintView itemView = this.wrap_grain_print.AddItem<ComponentSetGrainPrintView>();
            itemView.go.name = i.ToString();
            itemView.go.SetActive(true);
            grainPrintItemList.Add(itemView);
        }
        // From here on, UIWrapContent calls OnItemUpdate for each item it repositions.
        wrapGrainPrint.onInitializeItem = OnItemUpdate;
    }

    public void UnInstallBtnClick(CButton source)
    {
        if (source == cb_unistall)
        {
            // The popup closes right after the request is sent, without waiting for a reply.
            GrainPrintingData.Ins.SendUnInstallGrainPrint(1, curLunPanType, curSelectSlotId);
            OnMaskClick(null);
        }
    }

    public void ReplaceBtnClick(CButton source)
    {
        if (source == cb_replace)
        {
            OpenSetGrainPrintWin(curLunPanType, curSelectSlotId);
        }
    }

    /// <summary>
    /// Clearing the slot and type after closing means the next open has to set them again.
    /// </summary>
    private void OnMaskClick(CButton btn)
    {
        Close(null);
        curSelectSlotId = 0;
        curLunPanType = 0;
    }

    /// <summary>
    /// The source is expected to be the set button of one of the pooled views. The popup closes
    /// even when SetGrianPrint returns early.
    /// </summary>
    private void SetGrianPrintBtnClick(CButton source)
    {
        ComponentSetGrainPrintView selectView = null;
        foreach (var item in grainPrintItemList)
        {
            if (source == item.set_grian_print)
            {
                selectView = item;
                break;
            }
        }
        SetGrianPrint(selectView.grainPrintVo.id);
        OnMaskClick(null);
    }

    private void InitDefaultLabel()
    {
        label_unistall.Text = Language.GetTextByLanguageId(680);
        label_level_replace.Text = Language.GetTextByLanguageId(681);
    }

    /// <summary>
    /// realIndex is taken as an absolute value because OpenSetGrainPrintWin gives the wrap the
    /// range -(count-1) to 0. For example, realIndex -3 shows list[3]. Indexes past the end of the
    /// list hide the object and reset its view.
    /// </summary>
    private void OnItemUpdate(GameObject go, int wrapIndex, int realIndex)
    {
        int num = Mathf.Abs(realIndex);
        if (num >= list.Count)
        {
            ComponentSetGrainPrintView itemView = grainPrintItemList[GameUtil.IntParse(go.name)];
            go.SetActive(false);
            itemView.Reset();
        }
        else
        {
            ComponentSetGrainPrintView itemView = grainPrintItemList[GameUtil.IntParse(go.name)];
            // The click delegate is reattached every time the view is rebound to a new entry.
            itemView.set_grian_print.SetClickDelegate(new ClickDelegate(SetGrianPrintBtnClick));
            itemView.grainPrintVo = list[num];
            itemView.UpdateData();
            itemView.go.SetActive(true);
        }
    }

    /// <summary>
    /// 打开此界面 ：打开溢印详情（卸下/替换）
    /// </summary>
    public void OpenReplaceWin(GrainPrintingVo grainPrintVo, int lunPanType, int slotId)
    {
        // If the print, its config or its message is missing, the popup is not opened here and
        // only the sub-window toggles below run.
        if (grainPrintVo != null && grainPrintVo.configVo != null && grainPrintVo.messageVo != null)
        {
            Open();
            // The description rows use a fresh config lookup by id, separate from
            // grainPrintVo.configVo.
            GrainPrintingConfigVo configVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(grainPrintVo.id);
            curSelectSlotId = slotId;
            curLunPanType = lunPanType;
            lbl_grain_print_name.Text = grainPrintVo.configVo.name;
            sp_item_icon.SetSpriteName(grainPrintVo.configVo.wenyinicon);
            ShowAttributeDescs(configVo);
            sp_redpoint_cb_unistall.SetActive(false);
            sp_redpoint_cb_replace.SetActive(false);
        }
        replace_grainPrinting_win.SetActive(false);
        replace_info_win.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the description list with one row per propertyAddDic entry, using
    /// GrainPrintingData.GetDesc for the text, then repositions the scroll view.
    /// </summary>
    private void ShowAttributeDescs(GrainPrintingConfigVo config)
    {
        if (config != null)
        {
            scrollView_desc.ClearItem();
            //多个附加属性描述
            foreach (var item in config.propertyAddDic)
            {
                string str = GrainPrintingData.Ins.GetDesc(item.Key, item.Value);
                ComponentAttributeDescsView itemView = scrollView_desc.AddItem<ComponentAttributeDescsView>();
                itemView.RefreshUI(str, "bebeb7");
                itemView.SetActive(true);
            }
            scrollView_desc.Reposition(true);
        }
    }

    /// <summary>
    /// 打开此界面 ：打开替换列表
    /// </summary>
    public void OpenSetGrainPrintWin(int lunPanType, int slotId)
    {
        Open();
        curSelectSlotId = slotId;
        curLunPanType = lunPanType;
        replace_grainPrinting_win.SetActive(true);
        replace_info_win.SetActive(false);

        // Views beyond the number of bag prints are hidden.
        list = GrainPrintingData.Ins.GetGrainPrintList();
        for (int i = 0; i < grainPrintItemList.Count; i++)
        {
            grainPrintItemList[i].SetActive(i < list.Count);
        }
        // With fewer prints than pooled views, only the wrap is re-sorted. Otherwise the scroll
        // panel and its clip offset go back to the origin, and the wrap's index range is set while
        // it is disabled; for example, 8 prints give -7 to 0.
        if (list.Count < defaultCreateGrainPrintCount)
        {
            wrapGrainPrint.SortBasedOnScrollMovement();
        }
        else
        {
            wrapGrainPrint.SortBasedOnScrollMovement();
            scrollView_grainPrint.tf.localPosition = Vector3.zero;
            scrollView_grainPrint.Go.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            scrollView_grainPrint.Reposition(true);
            wrapGrainPrint.enabled = false;
            wrapGrainPrint.minIndex = -list.Count + 1;
            wrapGrainPrint.maxIndex = 0;
            wrapGrainPrint.enabled = true;
            scrollView_grainPrint.Reposition(true);
        }
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException if curLunPanType has no disc entry.
    /// </summary>
    private void SetGrianPrint(int grianPrintId)
    {
        WheelDiscVo wheelDiscVo = GrainPrintingData.Ins.dicWheelDiscType_Vo[curLunPanType];
        GrainPrintingConfigVo configVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(grianPrintId);
        if (configVo != null && wheelDiscVo != null && wheelDiscVo.messageVo != null)
        {
            bool isReachMax = wheelDiscVo.isReachMaxCount(configVo.wenyintype);
            // The same-id check runs only for slot ids of 1 and above. Choosing the print that
            // already sits in the slot does nothing.
            if (curSelectSlotId >= 1 && grianPrintId == wheelDiscVo.messageVo.grainPrintsId[curSelectSlotId - 1])
            {
                return;
            }
            if (!isReachMax)
            {
                GrainPrintingData.Ins.SendSetGrainPrint(optionType, curLunPanType, grianPrintId, curSelectSlotId);
            }
            else
            {
                // When the cap is reached, the second ';' field of entry 8306 is shown as a tip,
                // with %s replaced by the print type's name.
                string str = CurConfigManager.Ins.GetCurCurConfigValue(8306);
                string[] arr = str.Split(';');
                if (arr.Length > 1)
                {
                    MediatorManager.Ins.OpenTipsMediator(arr[1].Replace("%s", GrainPrintingData.Ins.GetGrainPrintTypeStrByType(configVo.wenyintype)));
                }
            }
        }
    }
}
