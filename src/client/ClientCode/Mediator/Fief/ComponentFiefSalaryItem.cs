/*
 * Draws one salary row in the fief view. InitUI binds the row to a salary id and draws the icon
 * and reward items from SalaryConfigVo. UpdateUI sets the button from that id's FiefSalaryVo
 * state. A click sends the claim request only while the state is Get, and it uses the id that
 * InitUI stored, so InitUI has to run first.
 */
using System;

public class ComponentFiefSalaryItem : BaseComponentView
{
    //ui声明
    public CSprite sp_icon;
    public CButton btn_task_state;
    public CLabel lbl_btn_name;
    //rewards
    public CScrollPanel spl_coin_items;

    /// <summary>
    /// Set only by InitUI, and only when a config row exists. Until then it keeps the default of 0.
    /// </summary>
    private int curSalaryId;

    protected override void GetCom()
    {
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        btn_task_state = panel.GetCom("(Button)btn_task_state") as CButton;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
        spl_coin_items = panel.GetCom("(ScrollPanel)spl_coin_items") as CScrollPanel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_task_state.SetClickDelegate(BtnClickGoto);
    }

    /// <summary>
    /// The request carries no id. The click only checks that this row is claimable right now.
    /// </summary>
    private void BtnClickGoto(CButton resource)
    {
        FiefSalaryVo salaryVo = FiefSalaryData.Ins.GetFiefSalaryVo(curSalaryId);
        if (salaryVo != null && salaryVo.state == SalaryType.Get)
        {
            FiefSalaryData.Ins.SendReceiveSalaryRewardReq();
        }
    }

    public void InitUI(int id)
    {
        SalaryConfigVo config = ConfigManager.Ins.Get<SalaryConfigVo>(id);
        if (config != null)
        {
            curSalaryId = id;
            sp_icon.SetSpriteName(config.Icon);

            spl_coin_items.ClearItem();
            // Reward items are drawn only when the id and count lists have equal length. Otherwise
            // the panel stays cleared.
            if (config.rewardIdList.Count == config.rewardNumList.Count)
            {
                for (int i = 0; i < config.rewardIdList.Count; i++)
                {
                    ComponentItemView itemView = spl_coin_items.AddItem<ComponentItemView>();
                    itemView.ShowItem(config.rewardIdList[i], config.rewardNumList[i], 0.8545f);
                }
                spl_coin_items.Reposition();
            }
        }
    }

    /// <summary>
    /// Reads its id argument, not curSalaryId. Get enables the button. HasGet and NoGet disable it,
    /// and HasGet also gets different text. An id with no entry leaves the button as it was.
    /// </summary>
    public void UpdateUI(int id)
    {
        FiefSalaryVo salaryVo = FiefSalaryData.Ins.GetFiefSalaryVo(id);

        if (salaryVo != null)
        {
            if (salaryVo.state == SalaryType.Get)
            {
                btn_task_state.SetEnable(true);
                lbl_btn_name.Text = Language.GetTextByLanguageId(16);
            }
            else if (salaryVo.state == SalaryType.HasGet)
            {
                btn_task_state.SetEnable(false);
                lbl_btn_name.Text = Language.GetTextByLanguageId(15);
            }
            else
            {
                btn_task_state.SetEnable(false);
                lbl_btn_name.Text = Language.GetTextByLanguageId(16);
            }
        }
    }
}
