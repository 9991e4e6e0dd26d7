/*
 * Shows a dialogue-style confirm popup with a speaker portrait, speaker name, message text, a
 * confirm label and an optional cost row. Show opens the panel, fills the widgets and stores the
 * confirm callback. Clicking confirm closes the panel first and then runs that callback, while
 * cancel only closes. The cost row is shown only when both cost strings are non-empty.
 */
using UnityEngine;
using System;

//对话版的提示窗
public class DialogPopUpMediator : BaseMediator {
    private CSprite sp_role_image;
    private CLabel lbl_role_name;
    private CLabel lbl_content;
    private CGameObject go_cost;
    private CSprite sp_cost_icon;
    private CLabel lbl_cost_num;
    private CButton btn_sure;
    private CLabel lbl_sure;
    private CButton btn_cancel;

    /// <summary>
    /// Set by each Show call, replacing the previous callback; it may be null, which SureBtnClick
    /// checks.
    /// </summary>
    private Action sureBtnClickDelegate;

    public DialogPopUpMediator() {
        
    }

    public override void LoadWin() {
        LoadWinPrefab("panel/system/panel_dialog_popup");
    }

    protected override void GetCom() {
        //角色头像
        this.sp_role_image = this.panel.GetCom("(Sprite)sp_role_image") as CSprite;

        this.lbl_role_name = this.panel.GetCom("(Label)lbl_role_name") as CLabel;
        this.lbl_content = this.panel.GetCom("(Label)lbl_content") as CLabel;
        this.go_cost = this.panel.GetCom("(GameObject)go_cost");
        this.sp_cost_icon = this.panel.GetCom("(Sprite)sp_cost_icon") as CSprite;
        this.lbl_cost_num = this.panel.GetCom("(Label)lbl_cost_num") as CLabel;
        this.btn_sure = this.panel.GetCom("(Button)btn_sure") as CButton;
        this.lbl_sure = this.panel.GetCom("(Label)lbl_sure") as CLabel;
        this.btn_cancel = this.panel.GetCom("(Button)btn_cancel") as CButton;
    }

    protected override void Init() {
        this.GetCom();

        this.SetFix(148);

        // Confirm goes through SureBtnClick so the stored callback runs; cancel is bound straight
        // to Close and runs no callback.
        this.btn_sure.SetClickDelegate(this.SureBtnClick);

        this.btn_cancel.SetClickDelegate(this.Close);
    }

    private void SureBtnClick(CButton source) {
        // The panel is closed before the callback runs, so any UI the callback opens is not
        // followed by this close.
        this.Close(null);
        if ((this.sureBtnClickDelegate != null)) {
            this.sureBtnClickDelegate();
        }
    }

    public void Show(string spriteName, string speakerName, string contentText, string sureText, Action sureDelegate,
                     string costSpriteName, string costNum) {
        this.Open();
        this.sp_role_image.SetSpriteName(spriteName);
        this.sp_role_image.Snap();
        this.lbl_role_name.Text = speakerName;
        this.lbl_content.Text = contentText;
        this.lbl_sure.Text = sureText;
        this.sureBtnClickDelegate = sureDelegate;

        // Only an exact empty string hides the row: if either argument equals string.Empty, the
        // icon and number are left as they were and the row is hidden.
        if (costSpriteName != string.Empty && costNum != string.Empty) {
            this.go_cost.SetActive(true);
            this.sp_cost_icon.SetSpriteName(costSpriteName);
            this.lbl_cost_num.Text = costNum;
        }
        else {
            this.go_cost.SetActive(false);
        }
    }
}
