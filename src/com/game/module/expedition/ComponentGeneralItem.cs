/// <summary>
/// Shows one general's army icon, grant border and star row. UpdateUI redraws only when the type
/// passed in equals curGeneralType and GeneralData has that general with a message attached. The
/// three star sprites are gathered into starArr by GetCom, and that array is handed to
/// GeneralData.Ins.SetStar along with the star grid and the general's advanced level.
/// </summary>
public class ComponentGeneralItem : BaseComponentView
{
    public CButton btn_general;
    public CSprite sp_general_image;
    public CGrid grid_general_star;
    public CSprite sp_general_star_01;
    public CSprite sp_general_star_02;
    public CSprite sp_general_star_03;
    public CSprite sp_grant_border;
    public CSprite sp_job;
    /// <summary>
    /// Holds the three star sprites in display order; GetCom fills it as star 01, 02 and 03.
    /// </summary>
    private CSprite[] starArr = new CSprite[3];
    private int curGeneralType;
    protected override void GetCom()
    {
        this.btn_general = (this.panel.GetCom("(Button)btn_general") as CButton);
        this.sp_general_image = (this.panel.GetCom("(Sprite)sp_general_image") as CSprite);
        this.grid_general_star = (this.panel.GetCom("(Grid)grid_general_star") as CGrid);
        this.sp_general_star_01 = (this.panel.GetCom("(Sprite)sp_general_star_01") as CSprite);
        this.sp_general_star_02 = (this.panel.GetCom("(Sprite)sp_general_star_02") as CSprite);
        this.sp_general_star_03 = (this.panel.GetCom("(Sprite)sp_general_star_03") as CSprite);
        this.sp_grant_border = (this.panel.GetCom("(Sprite)sp_grant_border") as CSprite);
        this.sp_job = (this.panel.GetCom("(Sprite)sp_job") as CSprite);
        this.starArr[0] = this.sp_general_star_01;
        this.starArr[1] = this.sp_general_star_02;
        this.starArr[2] = this.sp_general_star_03;
    }
    public override void Init(CPanel panel)
    {
        base.Init(panel);
    }
    public void UpdateUI(int generalType)
    {
        // A call for any type other than curGeneralType is ignored.
        if (generalType != this.curGeneralType)
        {
            return;
        }
        GeneralVo general = GeneralData.Ins.GetGeneral(generalType);
        // Also returns when the general is unknown or has no message yet, leaving the previous
        // display in place.
        if (general == null || general.messageVo == null)
        {
            return;
        }
        this.sp_job.SetSpriteName(general.configVo.armyIcon);
        // Grant states 0 and 1 share border 01 and state 2 uses border 02. Any other value keeps
        // the previous border sprite.
        switch (general.messageVo.grantState)
        {
        case 0:
            this.sp_grant_border.SetSpriteName("border_wj_0004_01");
            break;
        case 1:
            this.sp_grant_border.SetSpriteName("border_wj_0004_01");
            break;
        case 2:
            this.sp_grant_border.SetSpriteName("border_wj_0004_02");
            break;
        }
        GeneralData.Ins.SetStar(this.starArr, this.grid_general_star, general.configVo.advancedLevel);
    }
}
