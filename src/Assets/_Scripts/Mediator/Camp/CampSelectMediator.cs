/*
 * Drives the camp choice window. Open does not show the window; it asks RoleData for the
 * recommended camp, and RealOpen is the call that shows it. SetRecommendCamp applies the server's
 * recommended and disrecommended camps by enabling, greying and pre-checking boxes and moving
 * markers. The three camp checkboxes share one group list and one state callback, which records
 * the chosen camp and refreshes the name and description labels. The select button sends the
 * chosen camp to RoleData and starts a progress bar at 0.75.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampSelectMediator : BaseMediator
{
    private CLabel lbl_camp;
    private CLabel lbl_camp_desc;
    private CCheckbox cb_wei;
    private CSprite sp_wei;
    private CCheckbox cb_shu;
    private CSprite sp_shu;
    private CCheckbox cb_wu;
    private CSprite sp_wu;
    private CGameObject go_recommend;
    private CGrid grid_award;
    private CGameObject go_disrecommend;
    private CLabel lbl_disrecommend;
    private CButton btn_select;
    private CLabel lbl_d_chose;
    private CLabel lbl_d_recommend;


    /// <summary>
    /// Shared by all three camp checkboxes through SetGroup, so they act as one group.
    /// </summary>
    List<CCheckbox> campCheckboxGroup = new List<CCheckbox>();
    /// <summary>
    /// The camp last chosen through a checkbox; Refresh and SelectBtnClick read it.
    /// </summary>
    private ENationCamp selectNationCamp = ENationCamp.wei;

    public CampSelectMediator()
        : base()
    {

    }


    public override void LoadWin()
    {
        // Loads the camp selection prefab; GetCom then finds components by their typed names.
        LoadWinPrefab("panel/slg/role/panel_camp_select");
    }

    protected override void GetCom()
    {
        // Each lookup casts with as, so a component of another type leaves its field null.
        lbl_camp = panel.GetCom("(Label)lbl_camp") as CLabel;
        lbl_camp_desc = panel.GetCom("(Label)lbl_camp_desc") as CLabel;
        cb_wei = panel.GetCom("(Checkbox)cb_wei") as CCheckbox;
        sp_wei = panel.GetCom("(Sprite)sp_wei") as CSprite;
        cb_shu = panel.GetCom("(Checkbox)cb_shu") as CCheckbox;
        sp_shu = panel.GetCom("(Sprite)sp_shu") as CSprite;
        cb_wu = panel.GetCom("(Checkbox)cb_wu") as CCheckbox;
        sp_wu = panel.GetCom("(Sprite)sp_wu") as CSprite;
        go_recommend = panel.GetCom("(GameObject)go_recommend");
        grid_award = panel.GetCom("(Grid)grid_award") as CGrid;
        go_disrecommend = panel.GetCom("(GameObject)go_disrecommend");
        lbl_disrecommend = panel.GetCom("(Label)lbl_disrecommend") as CLabel;
        btn_select = panel.GetCom("(Button)btn_select") as CButton;

        lbl_d_chose = panel.GetCom("(Label)lbl_d_chose") as CLabel;
        lbl_d_recommend = panel.GetCom("(Label)lbl_d_recommend") as CLabel;
    }

    protected override void Init()
    {
        // GetCom runs first because every later step, from InitDefault to the delegate setup, uses
        // the looked-up components.
        GetCom();
        SetFix(75);
        InitDefault();
        campCheckboxGroup.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        cb_wei.SetGroup(campCheckboxGroup);
        // All three boxes report to the same CampStateChange, which tells them apart by reference.
        cb_wei.SetStateChange(CampStateChange);
        cb_shu.SetGroup(campCheckboxGroup);
        cb_shu.SetStateChange(CampStateChange);
        cb_wu.SetGroup(campCheckboxGroup);
        cb_wu.SetStateChange(CampStateChange);

        // The select button's click goes to SelectBtnClick, which reads selectNationCamp at click
        // time.
        btn_select.SetClickDelegate(SelectBtnClick);

    }

    private void InitDefault()
    {
        lbl_d_chose.Text = Language.GetTextByLanguageId(779);
        lbl_d_recommend.Text = Language.GetTextByLanguageId(780);
    }


    protected override void FirstOpen()
    {
        //默认魏国
        selectNationCamp = ENationCamp.wei;
        // The selection is reset to wei while all boxes are unchecked, so the labels are not
        // refreshed until a box becomes checked.
        cb_wei.IsChecked = false;
        cb_shu.IsChecked = false;
        cb_wu.IsChecked = false;


        //首抽奖励
        grid_award.ClearItem();
        // Rewards whose item has no ItemConfigVo are skipped, so the grid can hold fewer cells
        // than the reward list.
        foreach (ShowItemMessageVo itemVo in Singleton<CurConfigManager>.Ins.RecommendCampReward)
        {
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemVo.itemId);
            if (itemConfigVo != null)
            {
                ComponentCampAwardView componentCampAwardView = grid_award.AddItem<ComponentCampAwardView>();
                componentCampAwardView.sp_camp_award_icon.SetSpriteName(itemConfigVo.icon);
                componentCampAwardView.lbl_camp_award_num.Text = itemVo.itemNum.ToString();
            }
        }
        // Lays out the grid once, after all reward cells are added.
        grid_award.Reposition();

        //不推荐理由
        lbl_disrecommend.Text = Singleton<CurConfigManager>.Ins.DisrecommendText;

    }

    public override void Open()
    {
        // Only sends the request; the window appears when RealOpen is called.
        RoleData.Ins.SendGetRecommendCamp();
    }

    public void RealOpen()
    {
        // Calls the base Open that the overridden Open skips.
        base.Open();
    }


    private void CampStateChange(CCheckbox checkbox, bool state)
    {
        // Only a box becoming checked updates the selection. Unchecked events are ignored, so the
        // camp stays as last chosen.
        if (state)
        {
            if (checkbox == cb_wei)
            {
                selectNationCamp = ENationCamp.wei;
            }
            else if (checkbox == cb_shu)
            {
                selectNationCamp = ENationCamp.shu;
            }
            else if (checkbox == cb_wu)
            {
                selectNationCamp = ENationCamp.wu;
            }
            // Labels follow the new selection right away, before any select click.
            Refresh();
        }
    }

    private void SelectBtnClick(CButton source)
    {
        if (selectNationCamp != ENationCamp.none)
        {
            // Sends the camp's int enum value, then starts the progress bar with text 527 at 0.75
            // without waiting for a reply. If the selection is none, tip 528 is shown instead.
            RoleData.Ins.SendPlayerCamp((int)selectNationCamp);
            MediatorManager.Ins.GetBaseMediator<ProgressMediator>().StartProgress(Language.GetTextByLanguageId(527), null);
            MediatorManager.Ins.GetBaseMediator<ProgressMediator>().SetProgressBarValue(0.75f);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(528));
        }
    }

    public void SetRecommendCamp(GetRecommendCampMessageVo messageVo)
    {
        // Every box and sprite is first enabled and set to white, so greying from an earlier call
        // does not carry over.
        cb_wei.Enabled = true;
        cb_shu.Enabled = true;
        cb_wu.Enabled = true;
        //checkbox
        cb_wei.tf.GetComponent<UISprite>().color = Color.white;
        cb_shu.tf.GetComponent<UISprite>().color = Color.white;
        cb_wu.tf.GetComponent<UISprite>().color = Color.white;
        //sprite
        sp_wei.SetSpriteColor(Color.white);
        sp_shu.SetSpriteColor(Color.white);
        sp_wu.SetSpriteColor(Color.white);

        // A camp id above 0 disables and greys that camp and moves the disrecommend marker onto
        // it, while 0 or less hides the marker. A positive id outside wei, shu and wu shows the
        // marker where it last was.
        if (messageVo.disrecommendCamp > 0)
        {
            go_disrecommend.SetActive(true);
            switch ((ENationCamp)messageVo.disrecommendCamp)
            {
                case ENationCamp.wei:
                    cb_wei.Enabled = false;
                    cb_wei.tf.GetComponent<UISprite>().color = Color.gray;
                    sp_wei.SetSpriteColor(Color.gray);
                    // Each camp has fixed marker coordinates: (135, 63) for wei, (-132, -149) for
                    // shu and (146, -127) for wu. The recommend marker below uses the same
                    // coordinates.
                    go_disrecommend.Position = new Vector2(135, 63);
                    break;
                case ENationCamp.shu:
                    cb_shu.Enabled = false;
                    cb_shu.tf.GetComponent<UISprite>().color = Color.gray;
                    sp_shu.SetSpriteColor(Color.gray);
                    go_disrecommend.Position = new Vector2(-132, -149);
                    break;
                case ENationCamp.wu:
                    cb_wu.Enabled = false;
                    cb_wu.tf.GetComponent<UISprite>().color = Color.gray;
                    sp_wu.SetSpriteColor(Color.gray);
                    go_disrecommend.Position = new Vector2(146, -127);
                    break;
            }
        }
        else
        {
            go_disrecommend.SetActive(false);
        }

        // The recommended camp's box is checked and the recommend marker is moved onto it; 0 or
        // less hides the marker and checks nothing.
        if (messageVo.recommendCamp > 0)
        {
            go_recommend.SetActive(true);
            switch ((ENationCamp)messageVo.recommendCamp)
            {
                case ENationCamp.wei:
                    cb_wei.IsChecked = true;
                    go_recommend.Position = new Vector2(135, 63);
                    break;
                case ENationCamp.shu:
                    cb_shu.IsChecked = true;
                    go_recommend.Position = new Vector2(-132, -149);
                    break;
                case ENationCamp.wu:
                    cb_wu.IsChecked = true;
                    go_recommend.Position = new Vector2(146, -127);
                    break;
            }
        }
        else
        {
            go_recommend.SetActive(false);
        }

    }






    /// <summary>
    /// Sets the camp name from text 529, 530 or 531 and the description from CurConfigManager; any
    /// other camp value leaves both labels as they were.
    /// </summary>
    private void Refresh()
    {
        switch (selectNationCamp)
        {
            case ENationCamp.wei:
                lbl_camp.Text = Language.GetTextByLanguageId(529);
                lbl_camp_desc.Text = Singleton<CurConfigManager>.Ins.WeiCampDesc;
                break;
            case ENationCamp.shu:
                lbl_camp.Text = Language.GetTextByLanguageId(530);
                lbl_camp_desc.Text = Singleton<CurConfigManager>.Ins.ShuCampDesc;
                break;
            case ENationCamp.wu:
                lbl_camp.Text = Language.GetTextByLanguageId(531);
                lbl_camp_desc.Text = Singleton<CurConfigManager>.Ins.WuCampDesc;
                break;
        }

    }

}
