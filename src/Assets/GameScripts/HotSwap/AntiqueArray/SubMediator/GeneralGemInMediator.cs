/*
 * Lists every configured gem as a checkbox in a scroll panel. When one gets checked, it passes
 * that gem's id to GeneralInfoMediator.GemIn and closes. FirstOpen builds the views and stores
 * them in dicGemId_View by gem id. Both UpdateGemInfo, which is also hooked to GemData's update
 * delegate, and the checkbox handler use that map to reach a gem's view. Open unchecks every box
 * each time the panel is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneralGemInMediator : BaseMediator
{
    /** UI介绍: Button */
    private CButton btn_close;
    /** UI介绍: ScrollPanel */
    private CScrollPanel spl_general_gem;
    /** UI介绍: Label */
    private CLabel lbl_d_title;

//	---------------------------data-----------------------------

    private readonly List<CCheckbox> gemCheckboxGroup = new List<CCheckbox>();

    /// <summary>
    /// Keyed by gem config id. FirstOpen's Add throws if two config entries share an id.
    /// </summary>
    private Dictionary<int, ComponentGemView> dicGemId_View = new Dictionary<int, ComponentGemView>();

    public GeneralGemInMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_gem_in");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_general_gem = panel.GetCom("(ScrollPanel)spl_general_gem") as CScrollPanel;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(CommonUIType.CommonSmallPanel);
        InitDefault();
        btn_close.SetClickDelegate(Close);
    }

    /// <summary>
    /// 默认内容
    /// </summary>
    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(738);
    }

    protected override void FirstOpen()
    {
        // Clearing both collections, and the scroll panel items below, makes the rebuild start
        // from empty.
        dicGemId_View.Clear();
        gemCheckboxGroup.Clear();
        GemData.Ins.updateGemDelegate += UpdateGemInfo;
        spl_general_gem.ClearItem();
        var gemList = ConfigManager.Ins.GetList<GemConfigVo>();
        foreach (var gemConfigVo in gemList)
        {
            var gemView = spl_general_gem.AddItem<ComponentGemView>();
            dicGemId_View.Add(gemConfigVo.id, gemView);
            gemView.cb_gem.SetGroup(gemCheckboxGroup);
            gemView.cb_gem.SetStateChange(GemStateChange);
            gemView.gemVo = GemData.Ins.GetGem(gemConfigVo.id);
            UpdateGemInfo(gemView.gemVo.id);
        }
        spl_general_gem.Reposition(true);
    }

    public override void Open()
    {
        base.Open();
        foreach (var keyValuePair in dicGemId_View)
        {
            // Resetting every box lets a gem picked during a previous opening be picked again and
            // fire the handler anew.
            keyValuePair.Value.cb_gem.IsChecked = false;
        }
    }

    private void GemStateChange(CCheckbox checkbox, bool state)
    {
        // Only a box becoming checked does anything. Unchecking, including the reset in Open, is
        // ignored.
        if (true == state)
        {
            foreach (var keyValuePair in dicGemId_View)
            {
                if (checkbox == keyValuePair.Value.cb_gem)
                {
                    MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().GemIn(keyValuePair.Value.gemVo.id);
                    Close(null);
                    break;
                }
            }
        }
    }

    private void UpdateGemInfo(int gemId)
    {
        // Updates arriving before initialization are dropped. After initialization, an id missing
        // from dicGemId_View throws from the indexer below.
        if (false == isInit)
        {
            return;
        }

        var cmpGemView = dicGemId_View[gemId];
        cmpGemView.UpdateInfo();
    }
}
