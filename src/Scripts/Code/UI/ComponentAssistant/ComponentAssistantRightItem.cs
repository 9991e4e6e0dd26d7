/*
 * A right-column assistant entry showing a config's title, icon and description. Clicking it
 * starts the assistant flow for that config's id and guide id.
 */
using UnityEngine;

public class ComponentAssistantRightItem : BaseComponentView
{
    public CButton btn_right;
    public CLabel lbl_right_title;
    public CSprite sp_icon;
    public CLabel lbl_right_content;
    public AssistantConfigVo configVo;

    protected override void GetCom()
    {
        btn_right = panel.GetCom("(Button)btn_right") as CButton;
        lbl_right_title = panel.GetCom("(Label)lbl_right_title") as CLabel;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_right_content = panel.GetCom("(Label)lbl_right_content") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_right.SetClickDelegate(OnItemClicked);
    }

    public override void InitFontSettingKorea()
    {
        lbl_right_title.FontSize = 18;
        lbl_right_content.FontSize = 18;
    }

    private void OnItemClicked(CButton cb)
    {
        // Uses the config stored by the last UpdateView call.
        AssistantMgr.Ins.Start(configVo.id, configVo.guideid);
    }

    public void UpdateView(AssistantConfigVo configVo)
    {
        if (configVo == null)
        {
            return;
        }
        this.configVo = configVo;

        lbl_right_title.Text = configVo.name;
        sp_icon.SetSpriteName(configVo.icon);
        lbl_right_content.Text = configVo.describe;
        // The GameObject is renamed to id2, as in the left item. A null config leaves the previous
        // state unchanged.
        go.name = configVo.id2.ToString();
    }

}
