/*
 * A selectable first-charge tag. UpdateUI keeps the bound task and labels it with a language text
 * formatted with the task id, and a click asks FirstRechargeActivityMediator to select that task.
 */
using UnityEngine;

public class ComponentFirstRechargeView : BaseComponentView
{
    public CButton btn_tag;
    public CSprite sp_select_icon;
    public CLabel lbl_name;

    private ActTaskVo curActTaskVo;

    public ComponentFirstRechargeView()
    { }

    protected override void GetCom()
    {
        btn_tag = panel.GetCom("(Button)btn_tag") as CButton;
        sp_select_icon = panel.GetCom("(Sprite)sp_select_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        RefreshSelectIconShow(false);

        btn_tag.SetClickDelegate(BtnClickTag);
    }

    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 20;
    }

    void BtnClickTag(CButton resource)
    {
        int _curTag = MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().CurTag;
        int _curSection = MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().CurSection;
        // Nothing happens before a task is bound or when this task is already the current tag. The
        // mediator's current section is passed back unchanged, so only the tag, the reward list
        // and the button state are redrawn.
        if (curActTaskVo != null && curActTaskVo.taskId != _curTag)
        {
            MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().RefreshCurActivityTypeUI(curActTaskVo.taskId, _curSection);
        }
    }

    public void UpdateUI(ActTaskVo taskVo)
    {
        if (taskVo != null)
        {
            curActTaskVo = taskVo;
            lbl_name.Text = Language.GetTextByLanguageId(19, curActTaskVo.taskId.ToString());
        }
    }

    public void RefreshSelectIconShow(bool isShow)
    {
        sp_select_icon.SetActive(isShow);
    }
}
