/*
 * Asks the player to confirm a free gold supplement and shows a live countdown. Update recomputes
 * the remaining seconds every frame from the role's freeSupplementStartTime and an interval stored
 * in a config entry. When the countdown reaches zero, it triggers the same path as the confirm
 * button, which closes the panel and sends the supplement request. Cancel only closes the panel.
 */
using System;
using UnityEngine;

public class SupplyTipMediator : BaseMediator
{
    private CLabel lbl_title;
    private CLabel lbl_content;
    private CButton btn_canel;
    private CLabel lbl_canel;
    private CButton btn_sure;
    private CLabel lbl_sure;
    private CLabel lbl_countDown;

    private int interalLeftTime;

    public SupplyTipMediator()
        : base()
    {
  
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_supply_tip");
    }

    protected override void GetCom()
    {
        this.lbl_title = this.panel.GetCom("(Label)lbl_title") as CLabel;
        this.lbl_content = this.panel.GetCom("(Label)lbl_content") as CLabel;
        this.btn_canel = this.panel.GetCom("(Button)btn_canel") as CButton;
        this.lbl_canel = this.panel.GetCom("(Label)lbl_canel") as CLabel;
        this.btn_sure = this.panel.GetCom("(Button)btn_sure") as CButton;
        this.lbl_sure = this.panel.GetCom("(Label)lbl_sure") as CLabel;
        this.lbl_countDown = this.panel.GetCom("(Label)lbl_countDown") as CLabel;
    }

    protected override void Init()
    {
        this.GetCom();
        SetFix(164);
 
        this.btn_canel.SetClickDelegate(this.BtnClickCanel);
        this.btn_sure.SetClickDelegate(this.BtnClickSure);
    }

    protected override void FirstOpen()
    {
        // The body text is loaded once, on first open, from tips config 118. If that entry is
        // missing, the prefab text stays.
        TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(118);
        if (tipVo != null)
            this.lbl_content.Text = tipVo.text;
    }

    public override void Open()
    {
        base.Open();
    }

    public override void Update(float deltaTime)
    {
   
        // The countdown only runs while the panel is initialized and open.
        if (!isInit)
            return;
        if (!this.IsOpen)
            return;
   
        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo != null)
        {
            CurConfigConfigVo curConfig= ConfigManager.Ins.Get<CurConfigConfigVo>(4506);
            if (curConfig != null)
            {
                // The parameter must split on ';' into exactly two fields, and the second is the
                // interval in seconds. For example, "…;3600" counts down to one hour after
                // freeSupplementStartTime. Any other field count skips the update.
                string[] strArr = curConfig.parameter.Split(';');
                if (strArr.Length == 2)
                {
                    int interal = GameUtil.IntParse(strArr[1]);
                    interalLeftTime = WorldData.Ins.GetDeltaTime(roleVo.freeSupplementStartTime.AddSeconds(interal));

                    RefreshCountDownTime(interalLeftTime);
                    // Reaching zero confirms automatically. BtnClickSure closes the panel, and the
                    // IsOpen check above depends on that to stop further automatic sends.
                    if(interalLeftTime<=0)
                    {
                        BtnClickSure(null);
                    }
                }
            }
        }

    }

    public void BtnClickCanel(CButton resource)
    {
        this.Close();
    }

    public void BtnClickSure(CButton resource)
    {
        // The panel closes before the request goes out. Manual and automatic confirmation share
        // this path.
        this.Close();
        GeneralData.Ins.SendGeneralGoldSupplement();
    }

 

    public void RefreshCountDownTime(int time)
    {
        lbl_countDown.Text =  GameUtil.GetTimeString(time);
    }

}
