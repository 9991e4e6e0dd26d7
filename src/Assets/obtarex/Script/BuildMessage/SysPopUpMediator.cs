/*
 * Reuses the generic popup's layout and button logic but loads its prefab from resources, sits at
 * fix level 160 rather than 149, and does not set the checkbox caption that the base Init sets.
 */
using UnityEngine;

//系统提示窗
public class SysPopUpMediator : PopUpMediator {
    public SysPopUpMediator() {
    }

    public override void LoadWin() {
        GameObject go = LoadManager.Ins.LoadResourcesGoIns("prefab/panel_sys_popup");
        //把这个panel自己的内容建立一下
        this.LoadWinCompleteMask(go);
    }

    protected override void Init() {
        this.GetCom();
        // Every button binding matches the base Init, so queueing, callbacks and closing behave
        // the same as in PopUpMediator.
        this.SetFix(160);
        this.cb_tip.canEmpty = true;
        this.cb_tip.SetStateChange(this.TipStateChange);
        this.btn_sure.SetClickDelegate(this.ClickSureDelegate);
        this.btn_ok.SetClickDelegate(this.ClickSureDelegate);
        this.btn_canel.SetClickDelegate(this.ClickCanelDelegate);
        this.btn_close.SetClickDelegate(this.Close);
    }
}
