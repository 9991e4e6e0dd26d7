/*
 * Shows a salary window with one scroll row per SalaryConfigVo entry and a header naming the
 * current salary level. Init binds widgets, sets fixed texts and builds rows through InitItems.
 * FirstOpen subscribes UpdateFiefSalaryItem to FiefSalaryData, so later changes refresh the header
 * and only the matching row, found through dicFiefSalaryItem.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FiefSalaryMediator : BaseMediator
{
    CButton btn_close;
    CLabel lbl_title;
    CScrollPanel spl_items;
    CLabel lbl_lastDay_office;
    CLabel label_guanzhi;
    CLabel label_fenglu;

    /// <summary>
    /// Maps each salary config id to its row, so an update for one id can refresh that row without
    /// rebuilding the list.
    /// </summary>
    Dictionary<int, ComponentFiefSalaryItem> dicFiefSalaryItem = new Dictionary<int, ComponentFiefSalaryItem>();

    public FiefSalaryMediator()
    {
        
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/fief_salary/panel_fief_salary");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        lbl_lastDay_office = panel.GetCom("(Label)lbl_lastDay_office") as CLabel;
        label_guanzhi = panel.GetCom("(Label)label_guanzhi") as CLabel;
        label_fenglu = panel.GetCom("(Label)label_fenglu") as CLabel;
    }

    protected override void Init()
    {
        GetCom();

        SetFix(104); // 界面节点表的Id
        
        label_guanzhi.Text = Language.GetTextByLanguageId(167); //"官职";
        label_fenglu.Text = Language.GetTextByLanguageId(1570); //"俸禄";

        btn_close.SetClickDelegate(Close);

        InitItems();
    }

    protected override void FirstOpen()
    {
        FiefSalaryData.Ins.updateFiefSalaryDelegate += UpdateFiefSalaryItem;
    }

    void InitItems()
    {
        lbl_title.Text = Language.GetTextByLanguageId(1570); //"俸禄";
        // Id 6 takes its header text from a language entry instead of a SalaryConfigVo row; for
        // other ids Remarks is read from config, and the label stays unchanged when no row exists.
        if (FiefSalaryData.Ins.curSalaryId == 6)
        {
            lbl_lastDay_office.Text = Language.GetTextByLanguageId(1603)+Language.GetTextByLanguageId(148);
        }
        else
        {
            SalaryConfigVo salaryConfigVo = ConfigManager.Ins.Get<SalaryConfigVo>(FiefSalaryData.Ins.curSalaryId);
            if (salaryConfigVo != null)
            {
                //当前官职：货币俸禄
                lbl_lastDay_office.Text = Language.GetTextByLanguageId(1603)+salaryConfigVo.Remarks;
            }
        }
        // Cleared together with the scroll items so a rebuild does not hit Dictionary.Add's
        // duplicate-key exception; a config list holding the same id twice would still throw.
        dicFiefSalaryItem.Clear();

        spl_items.ClearItem();
        List<SalaryConfigVo> salaryList = ConfigManager.Ins.GetList<SalaryConfigVo>();
        for (int i = 0; i < salaryList.Count; i++)
        {
            ComponentFiefSalaryItem componentFiefSalaryItem = spl_items.AddItem<ComponentFiefSalaryItem>();
            componentFiefSalaryItem.InitUI(salaryList[i].id);
            // Puts each row's coin scroll panel two depth levels above the window's UIPanel so it
            // draws over the window.
            componentFiefSalaryItem.spl_coin_items.tf.GetComponent<UIPanel>().depth = panel.go.GetComponent<UIPanel>().depth+2;
            dicFiefSalaryItem.Add(salaryList[i].id, componentFiefSalaryItem);
            componentFiefSalaryItem.UpdateUI(salaryList[i].id);
        }
        spl_items.Reposition(true);
    }

    void UpdateFiefSalaryItem(int id)
    {
        //当前官职：货币俸禄
        if (id == 6)
        {
            lbl_lastDay_office.Text = Language.GetTextByLanguageId(1603) + Language.GetTextByLanguageId(148);
        }
        else
        {
            SalaryConfigVo salaryConfigVo = ConfigManager.Ins.Get<SalaryConfigVo>(id);
            if (salaryConfigVo != null)
            {
                //当前官职：货币俸禄
                lbl_lastDay_office.Text = Language.GetTextByLanguageId(1603) + salaryConfigVo.Remarks;
            }
        }

        // Ids with no row are ignored, and only the header label changes for them.
        if (dicFiefSalaryItem.ContainsKey(id))
        {
            dicFiefSalaryItem[id].UpdateUI(id);
        }
    }
}
