/*
 * A selectable tag entry in the advertisement window's list. UpdateUI binds an activity entry's id
 * and name, and a click asks AdvertisementMediator to switch to that id, which then toggles the
 * select icons of the old and new tags.
 */
using UnityEngine;

public class ComponentAdTagItem : BaseComponentView
{
    public CButton btn_tag;
    public CSprite sp_select_icon;
    public CLabel lbl_name;

    public int curId;

    public ComponentAdTagItem()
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
        int _curTagId = MediatorManager.Ins.GetBaseMediator<AdvertisementMediator>().CurTagID;
        // Clicking the tag that is already selected does nothing, so the mediator's refresh runs
        // only on a real change.
        if (curId != _curTagId)
        {
            MediatorManager.Ins.GetBaseMediator<AdvertisementMediator>().RefreshCurActivityTypeUI(curId);
        }
    }

    public void UpdateUI(Act_insideMessageVo messageVo)
    {
        if (messageVo != null)
        {
            curId = messageVo.id;
            lbl_name.Text = messageVo.name;
        }
    }

    public void RefreshSelectIconShow(bool isShow)
    {
        sp_select_icon.SetActive(isShow);
    }
}
