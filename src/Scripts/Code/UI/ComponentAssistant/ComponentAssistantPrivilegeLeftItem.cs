/*
 * A left-column privilege tab entry whose label is chosen by privilege id, with a red-point sprite
 * that callers toggle.
 */
using UnityEngine;

public class ComponentAssistantPrivilegeLeftItem : BaseComponentView
{
    public CCheckbox cb_left;
    public CLabel lbl_left_name;
    public CSprite sp_redPoint;
    public int curId;

    protected override void GetCom()
    {
        cb_left = panel.GetCom("(Checkbox)cb_left") as CCheckbox;
        lbl_left_name = panel.GetCom("(Label)lbl_left_name") as CLabel;
        sp_redPoint = panel.GetCom("(Sprite)sp_redPoint") as CSprite;
    }

    public override void InitFontSettingKorea()
    {
        lbl_left_name.FontSize = 20;
    }

    public void UpdateView(int id)
    {
        // The id is stored before validation, so an unsupported id is still kept in curId.
        curId = id;
        // Ids 1–3 map to language texts 1158–1160. Any other id logs an error and keeps the
        // previous label.
        if (curId == 1)
        {
            lbl_left_name.Text = Language.GetTextByLanguageId(1158);
        }
        else if (curId == 2)
        {
            lbl_left_name.Text = Language.GetTextByLanguageId(1159);
        }
        else if (curId == 3)
        {
            lbl_left_name.Text = Language.GetTextByLanguageId(1160);
        }
        else
        {
            LogUtil.LogError_sys("没有此助手特权id：" + id);
        }
    }

    public void UpdateAssistantRedPointShow(bool isShow)
    {
        sp_redPoint.SetActive(isShow);
    }
}
