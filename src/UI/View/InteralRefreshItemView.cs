/// <summary>
/// Shows one applicant row of the labor-gathering list together with its approve button. RefreshUI
/// copies the applicant's name, roleId and office sprite or queue number from a
/// GAGatherApplyInfoMessageVo. It then sets the approve button and state icon from the current
/// role's officialPosition, the cached event state in InteralRefreshData, and the applicant's own
/// office and state. BtnClickApprove sends an approval for the stored roleId when the cached count
/// is nonzero and otherwise opens a tip.
/// </summary>
public class InteralRefreshItemView : BaseComponentView {
    public CSprite sp_official_name;
    public CLabel lbl_index;
    public CLabel lbl_item_text;
    public CSprite sp_state_icon;
    public CButton btn_approve;
    public CLabel lbl_approve;
    public CSprite sp_role_mark;

    /// <summary>
    /// Set only by RefreshUI; until then it is 0, and that is what BtnClickApprove would send.
    /// </summary>
    public long roleId;

    protected override void GetCom() {
        sp_official_name = panel.GetCom("(Sprite)sp_official_name") as CSprite;
        lbl_index = panel.GetCom("(Label)lbl_index") as CLabel;
        lbl_item_text = panel.GetCom("(Label)lbl_item_text") as CLabel;
        sp_state_icon = panel.GetCom("(Sprite)sp_state_icon") as CSprite;
        btn_approve = panel.GetCom("(Button)btn_approve") as CButton;
        lbl_approve = panel.GetCom("(Label)lbl_approve") as CLabel;
        sp_role_mark = panel.GetCom("(Sprite)sp_role_mark") as CSprite;
    }

    public override void Init(CPanel panel) {
        base.Init(panel);
        // Set once at init; RefreshUI never changes this caption.
        lbl_approve.Text = Language.GetTextByLanguageId(1001); // 批准;
    }

    public override void InitFontSettingKorea()
    {
        lbl_index.FontSize = 34;
        lbl_item_text.FontSize = 20;
        lbl_approve.FontSize = 24;
    }

    public void BtnClickApprove(CButton source) {
        // Any nonzero GAGatherResourceCount allows the request. The count is not decremented here;
        // it is only replaced by later list or push data.
        if (InteralRefreshData.Ins.GAGatherResourceCount != 0) {
            InteralRefreshData.Ins.SendApprovalGAGatherApply(roleId);
        }
        else {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(233)); // 没有邀约次数
        }
    }

    public void RefreshUI(GAGatherApplyInfoMessageVo message) {
        // A null message returns early, and the row keeps showing its previous content.
        if (message == null) {
            return;
        }
        roleId = message.roleId;
        lbl_item_text.Text = message.name;
        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().roleid == message.roleId) {
            sp_role_mark.SetActive(true);
        }
        else {
            sp_role_mark.SetActive(false);
        }

        if (message.office == 1) {
            sp_official_name.SetActive(true);
            sp_official_name.SetSpriteName("word_zw_0001_02"); // 天子
            lbl_index.SetActive(false);
        }
        else if (message.office == 2) {
            sp_official_name.SetActive(true);
            sp_official_name.SetSpriteName("word_zw_0001_03"); // 丞相
            lbl_index.SetActive(false);
        }
        else {
            lbl_index.SetActive(true);
            sp_official_name.SetActive(false);
            // A non-positive order only logs, and lbl_index keeps whatever text it had before,
            // which on a reused row is an older number.
            if (message.order > 0) {
                lbl_index.Text = message.order.ToString();
            }
            else {
                LogUtil.Log_soltenor("民工召集标识出错");
            }
        }

        // With no current role nothing below runs, and the button and state icon keep their
        // previous state.
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo != null) {
            //只有皇帝和丞相才显示批准按钮
            if (vo.officialPosition == 1 || vo.officialPosition == 2) {
                // A null event object, as after InteralRefreshData.Reset, falls back to the same
                // read-only display that non-official viewers get.
                if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null) {
                    // Event states other than 1 and 2 leave the button and icon untouched.
                    if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1) {
                        //提交申请
                        btn_approve.SetActive(false);
                        sp_state_icon.SetActive(false);
                    }
                    else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2) {
                        // Example: an official viewer in event state 2 looking at an applicant
                        // with office 0 and state 1 gets a visible but disabled button and the
                        // approved sprite. Applicants with office 1 or 2 never get a button.
                        if (message.office == 1 || message.office == 2) {
                            btn_approve.SetActive(false);
                            if (message.state == 2) {
                                sp_state_icon.SetActive(true);
                                sp_state_icon.SetSpriteName("word_zw_0001_04"); // 已入役
                            }
                            else {
                                sp_state_icon.SetActive(false);
                            }
                        }
                        else if (message.state == 0) {
                            btn_approve.SetActive(true);
                            btn_approve.SetEnable(true);
                            sp_state_icon.SetActive(false);
                        }
                        else if (message.state == 1) {
                            btn_approve.SetActive(true);
                            btn_approve.SetEnable(false);
                            sp_state_icon.SetActive(true);
                            sp_state_icon.SetSpriteName("word_zw_0001_05"); // 已批准
                        }
                        else if (message.state == 2) {
                            btn_approve.SetActive(true);
                            btn_approve.SetEnable(false);
                            sp_state_icon.SetActive(true);
                            sp_state_icon.SetSpriteName("word_zw_0001_06"); // 已满员
                        }
                    }
                }
                else {
                    btn_approve.SetActive(false);
                    // The icon is shown first and then hidden for state 0, so a state outside 0 to
                    // 2 leaves it visible with its previous sprite.
                    sp_state_icon.SetActive(true);
                    if (message.state == 0) {
                        sp_state_icon.SetActive(false);
                    }
                    else if (message.state == 1) {
                        sp_state_icon.SetSpriteName("word_zw_0001_05"); // 已批准
                    }
                    else if (message.state == 2) {
                        if (message.office == 1 || message.office == 2) {
                            sp_state_icon.SetSpriteName("word_zw_0001_04"); // 已入役
                        }
                        else {
                            sp_state_icon.SetSpriteName("word_zw_0001_06"); // 已满员
                        }
                    }
                }
            }
            else {
                // Viewers whose officialPosition is not 1 or 2 never see the approve button, only
                // the state icon.
                btn_approve.SetActive(false);
                sp_state_icon.SetActive(true);

                if (message.state == 0) {
                    sp_state_icon.SetActive(false);
                }
                else if (message.state == 1) {
                    sp_state_icon.SetSpriteName("word_zw_0001_05"); // 已批准
                }
                else if (message.state == 2) {
                    if (message.office == 1 || message.office == 2) {
                        sp_state_icon.SetSpriteName("word_zw_0001_04"); // 已入役
                    }
                    else {
                        sp_state_icon.SetSpriteName("word_zw_0001_06"); // 已满员
                    }
                }
            }
        }
    }

    public void RefreshBtnApproveState() {
        // Only disables the button; the state icon and roleId stay as they are until the next
        // RefreshUI.
        btn_approve.SetEnable(false);
    }
}
