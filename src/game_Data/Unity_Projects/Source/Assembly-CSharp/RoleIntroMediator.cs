/*
 * Shows another player's details from a RoleDetailMessageVo and lets each listed general request
 * its own details. ShowRoleInfo stores the detail, opens the panel, fills the labels and rebuilds
 * the general list. It also sums the generals' fight points into the shown total. A general's
 * button click finds its view by button and sends SendGetGeneralDetail with the stored role id and
 * that general's type.
 */
using System.Collections.Generic;

/// <summary>
/// 其他玩家详情 (排行榜/远征/聊天点击): 头像, 名称, 等级, VIP, 阵营, 官职, 武将 (点击看武将详情)
/// </summary>
public class RoleIntroMediator : BaseMediator
{
    private CButton btn_close;
    private CSprite sp_portrait;
    private CLabel lbl_role_name;
    private CLabel lbl_role_level;
    private CLabel lbl_role_vip;
    private CLabel lbl_role_camp;
    private CLabel lbl_role_official;
    private CLabel lbl_fight_point;
    private CScrollPanel spl_general;

    /// <summary>
    /// Kept so GeneralBtnClick can send the role id of the player currently shown.
    /// </summary>
    private RoleDetailMessageVo curDetail;
    private List<ComponentRoleIntroGeneralView> generalViewList = new List<ComponentRoleIntroGeneralView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/role/panel_role_intro");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        lbl_role_level = panel.GetCom("(Label)lbl_role_level") as CLabel;
        lbl_role_vip = panel.GetCom("(Label)lbl_role_vip") as CLabel;
        lbl_role_camp = panel.GetCom("(Label)lbl_role_camp") as CLabel;
        lbl_role_official = panel.GetCom("(Label)lbl_role_official") as CLabel;
        lbl_fight_point = panel.GetCom("(Label)lbl_fight_point") as CLabel;
        spl_general = panel.GetCom("(ScrollPanel)spl_general") as CScrollPanel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.RoleIntroMediator);
        SetMaskActive(true);

        btn_close.SetClickDelegate(Close);
        // A click on the mask closes the panel just like the close button.
        maskView.btn_mask.SetClickDelegate(Close);
    }

    /// <summary>
    /// 获取玩家详情返回: 打开并显示
    /// </summary>
    public void ShowRoleInfo(RoleDetailMessageVo detail)
    {
        // A null detail leaves the panel as it was and keeps the previous curDetail.
        if (detail == null)
        {
            return;
        }
        curDetail = detail;
        Open();

        // The sprite name is the fixed prefix with imageId appended, so imageId 5 gives
        // "pic_ty_0003_05".
        sp_portrait.SetSpriteName("pic_ty_0003_0" + detail.imageId);
        lbl_role_name.Text = detail.rolename;
        lbl_role_level.Text = detail.level.ToString();
        lbl_role_vip.Text = detail.vipLevel.ToString();
        lbl_role_camp.Text = Language.GetEPlayerCampDesc((ENationCamp)detail.camp);
        lbl_role_official.Text = Language.GetEOfficialPositionDesc((EOfficialPosition)detail.officialPosition);

        int fightPoint = 0;
        // Both the scroll items and generalViewList are cleared before refilling, so clicks are
        // matched only against views of the current detail.
        spl_general.ClearItem();
        generalViewList.Clear();
        foreach (GeneralDetailMessageVo generalDetail in detail.generalDetail)
        {
            ComponentRoleIntroGeneralView view = spl_general.AddItem<ComponentRoleIntroGeneralView>();
            view.generalDetailMessageVo = generalDetail;
            view.UpdateInfo();
            view.btn_general.SetClickDelegate(GeneralBtnClick);
            generalViewList.Add(view);
            // The total is the plain sum over the listed generals; an empty list shows 0.
            fightPoint += generalDetail.fightPoint;
        }
        spl_general.Reposition(true);
        lbl_fight_point.Text = fightPoint.ToString();
    }

    private void GeneralBtnClick(CButton source)
    {
        // Linear search by button reference that stops at the first match; a click from an unknown
        // button sends nothing.
        foreach (ComponentRoleIntroGeneralView view in generalViewList)
        {
            if (view.btn_general == source)
            {
                RoleData.Ins.SendGetGeneralDetail(curDetail.roleid, view.generalDetailMessageVo.type);
                break;
            }
        }
    }
}
