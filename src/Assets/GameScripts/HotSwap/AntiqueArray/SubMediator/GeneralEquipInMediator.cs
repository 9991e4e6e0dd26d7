/*
 * Lists the equipment the current general can wear in one slot and equips whichever item the
 * player checks. ShowEquipList stores the general and slot in curGeneralType and curEquipType,
 * opens the panel and rebuilds the scroll list from GetCanDressEquipList. Each row's checkbox
 * joins one shared group and reports to EquipStateChange, which reads the same two fields to send
 * the equip-in request and then closes the panel.
 */
using System.Collections.Generic;

/// <summary>
/// 武将羁绊穿着装备: 列出该武将这个部位能穿的装备, 选中即穿上 (302011)
/// </summary>
public class GeneralEquipInMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_general_equip;
    private CLabel lbl_d_title;

    private int curGeneralType = 0;
    private EEquipType curEquipType = EEquipType.wuqi;
    /// <summary>
    /// Shared checkbox group for all rows; it is emptied with the rows on every ShowEquipList, so
    /// boxes from an earlier opening never stay grouped.
    /// </summary>
    private readonly List<CCheckbox> equipCheckboxGroup = new List<CCheckbox>();
    private List<ComponentGeneralEquipInView> equipViewList = new List<ComponentGeneralEquipInView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_equip_in");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general_equip = panel.GetCom("(ScrollPanel)spl_general_equip") as CScrollPanel;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.GeneralEquipInMediator);
        lbl_d_title.Text = Language.GetTextByLanguageId(737);
        btn_close.SetClickDelegate(Close);
    }

    /// <summary>
    /// 打开: 武将 generalType 的 equipType 部位可穿的装备
    /// </summary>
    public void ShowEquipList(int generalType, EEquipType equipType)
    {
        curGeneralType = generalType;
        curEquipType = equipType;
        Open();

        // Rows, views and group are all emptied before rebuilding; otherwise reopening for another
        // slot would append to the old rows.
        spl_general_equip.ClearItem();
        equipViewList.Clear();
        equipCheckboxGroup.Clear();

        foreach (EquipVo equipVo in GetCanDressEquipList())
        {
            ComponentGeneralEquipInView view = spl_general_equip.AddItem<ComponentGeneralEquipInView>();
            view.equipVo = equipVo;
            view.UpdateInfo();
            view.cb_equip.SetGroup(equipCheckboxGroup);
            view.cb_equip.IsChecked = false;
            view.cb_equip.SetStateChange(EquipStateChange);
            equipViewList.Add(view);
        }
        spl_general_equip.Reposition(true);
    }

    /// <summary>
    /// 与 EquipData.IsHadEquipCanDress 同样的条件: 部位相同, 不在该武将身上, 兵种可用
    /// </summary>
    private List<EquipVo> GetCanDressEquipList()
    {
        List<EquipVo> list = new List<EquipVo>();
        GeneralVo generalVo = GeneralData.Ins.GetGeneral(curGeneralType);
        // An unknown general yields an empty list, so the panel opens with no rows.
        if (generalVo == null)
        {
            return list;
        }
        foreach (EquipVo equipVo in EquipData.Ins.GetEquipList())
        {
            // Keeps items of the same slot that this general is not already wearing and whose
            // army-type list includes the general's army type. An item worn by a different general
            // passes the second test and is listed.
            if (equipVo.configVo.eEquipType == curEquipType &&
                equipVo.messageVo.generalsType != curGeneralType &&
                equipVo.configVo.eArmyTypeList.Contains(generalVo.configVo.eArmyType))
            {
                list.Add(equipVo);
            }
        }
        return list;
    }

    private void EquipStateChange(CCheckbox checkbox, bool state)
    {
        // Unchecking is ignored; only a box turning on triggers the request.
        if (!state)
        {
            return;
        }
        foreach (ComponentGeneralEquipInView view in equipViewList)
        {
            // Rows are matched by checkbox reference, and the loop stops at the first match, so
            // one request is sent.
            if (view.cb_equip == checkbox)
            {
                GeneralData.Ins.SendGeneralEquipIn(curGeneralType, view.equipVo.id);
                Close(null);
                break;
            }
        }
    }
}
