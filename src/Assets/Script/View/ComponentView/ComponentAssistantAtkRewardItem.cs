/// <summary>
/// Shows the town name for one attack-town reward and, when clicked, asks
/// WorldAtkTownRewardMediator to refresh by that reward ID. UpdateUI stores the ID and looks the
/// name up through PrivilegeAssistantData and the town config, and the click handler reuses the
/// stored ID.
/// </summary>
public class ComponentAssistantAtkRewardItem : BaseComponentView
{
    public CLabel lbl_name;
    public CButton btn_atkReward;

    /// <summary>
    /// Written only by UpdateUI; it keeps the C# default 0 until then, so a click before the first
    /// UpdateUI passes 0.
    /// </summary>
    long curRewardId;

    protected override void GetCom()
    {
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        btn_atkReward = panel.GetCom("(Button)btn_atkReward") as CButton;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_atkReward.SetClickDelegate(BtnClickReward);
    }

    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 26;
    }

    private void BtnClickReward(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<WorldAtkTownRewardMediator>().RefreshUIByPrivilegeAssistant(curRewardId);
    }

    public void UpdateUI(long rewardId)
    {
        curRewardId = rewardId;

        // An unknown ID, a null messageVo or a missing town config leaves the label with whatever
        // text it already had.
        if (PrivilegeAssistantData.Ins.dicAtkTownRewardType_Vo.ContainsKey(rewardId))
        {
            var atkTownRewardVo = PrivilegeAssistantData.Ins.dicAtkTownRewardType_Vo[rewardId];
            if (atkTownRewardVo.messageVo != null)
            {
                TownConfigVo townConfig = ConfigManager.Ins.Get<TownConfigVo>(atkTownRewardVo.messageVo.cityId);
                if (townConfig != null)
                {
                    lbl_name.Text = townConfig.name;
                }
            }
        }
    }
}
