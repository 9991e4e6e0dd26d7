/*
 * Fills one handbook reward entry from awardVo. UpdateInfo writes the reward name and requirement
 * text, then appends one cell per configured item and optional bonus cells. It then sets the claim
 * button and its label from the award state, and shows the progress text and red point. GetCom
 * must run first so the fields point at the panel's widgets, and the caller sets awardVo before
 * calling UpdateInfo.
 */
using UnityEngine;

public class ComponentHandbookAwardView : BaseComponentView
{
    // ui
    public CLabel lbl_award_name,
        lbl_award_desc;
    public CScrollPanel spl_award;
    public CButton btn_award;
    public CLabel lbl_award;
    public CLabel lbl_award_info;
    public CSprite sp_redpoint_btn_award;

    // parm
    public HandbookAwardVo awardVo;

    /// <summary>
    /// Each widget is found by its "(Type)name" path; the as cast leaves a field null if the
    /// component found is of another type.
    /// </summary>
    protected override void GetCom()
    {
        lbl_award_name = panel.GetCom("(Label)lbl_award_name") as CLabel;
        lbl_award_desc = panel.GetCom("(Label)lbl_award_desc") as CLabel;
        spl_award = panel.GetCom("(ScrollPanel)spl_award") as CScrollPanel;
        btn_award = panel.GetCom("(Button)btn_award") as CButton;
        lbl_award = panel.GetCom("(Label)lbl_award") as CLabel;
        lbl_award_info = panel.GetCom("(Label)lbl_award_info") as CLabel;
        sp_redpoint_btn_award = panel.GetCom("(Sprite)sp_redpoint_btn_award") as CSprite;
    }

    /// <summary>
    /// Fixed sizes for Korean text; only these four labels change.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_award_name.FontSize = 24;
        lbl_award_desc.FontSize = 18;
        lbl_award.FontSize = 28;
        lbl_award_info.FontSize = 18;
    }

    public void UpdateInfo()
    {
        // With no awardVo or no configVo the view is left unchanged.
        if (awardVo != null && awardVo.configVo != null)
        {
            lbl_award_name.Text = awardVo.configVo.desc;
            // Text 418 is formatted with the required general count and the localized name of the
            // required rarity.
            lbl_award_desc.Text = Language.GetTextByLanguageId(418, awardVo.configVo.requireGeneralNum, Language.GetERareDesc(awardVo.configVo.requireGeneralRare));

            // Cells are appended; nothing here clears spl_award. There is one cell per item id,
            // with its count from dicItemId_Num.
            foreach (int key in awardVo.configVo.dicItemId_Num.Keys)
            {
                ComponentItemView view = spl_award.AddItem<ComponentItemView>();
                view.ShowItem(key, awardVo.configVo.dicItemId_Num[key], 1f, string.Empty, 0);
            }

            // Bonus cells appear only for non-zero values. For example, decrease 5 shows "+5%",
            // while loyalty and reputation show a plain "+N".
            if (awardVo.configVo.decrease != 0)
            {
                ComponentItemView view = spl_award.AddItem<ComponentItemView>();
                view.btn_item_border.SetSpriteName("border_ty_0001_01");
                view.sp_item_icon.SetSpriteName("pic_dj_0004_01");
                view.lbl_item_num.Text = "+" + awardVo.configVo.decrease + "%";
                view.lbl_item_desc.Text = Language.GetTextByLanguageId(419);
            }
            if (awardVo.configVo.loyalty != 0)
            {
                ComponentItemView view = spl_award.AddItem<ComponentItemView>();
                view.btn_item_border.SetSpriteName("border_ty_0001_01");
                view.sp_item_icon.SetSpriteName("pic_dj_0005_01");
                view.lbl_item_num.Text = "+" + awardVo.configVo.loyalty;
                view.lbl_item_desc.Text = Language.GetTextByLanguageId(420);
            }
            if (awardVo.configVo.reputation != 0)
            {
                ComponentItemView view = spl_award.AddItem<ComponentItemView>();
                view.btn_item_border.SetSpriteName("border_ty_0001_01");
                view.sp_item_icon.SetSpriteName("pic_dj_0006_01");
                view.lbl_item_num.Text = "+" + awardVo.configVo.reputation;
                view.lbl_item_desc.Text = Language.GetTextByLanguageId(421);
            }

            // Only Completed enables the button; any other state value leaves the button and label
            // as they were.
            switch (awardVo.eState)
            {
                case HandbookAwardVo.EHandbookAwardState.Received:
                    btn_award.SetEnable(false);
                    lbl_award.Text = Language.GetTextByLanguageId(15);
                    break;
                case HandbookAwardVo.EHandbookAwardState.Completed:
                    btn_award.SetEnable(true);
                    lbl_award.Text = Language.GetTextByLanguageId(24);
                    break;
                case HandbookAwardVo.EHandbookAwardState.NotCompolete:
                    btn_award.SetEnable(false);
                    lbl_award.Text = Language.GetTextByLanguageId(18);
                    break;
            }

            lbl_award_info.Text = awardVo.progress;

            if (awardVo.HasRedPoint())
            {
                sp_redpoint_btn_award.SetActive(true);
            }
            else
            {
                sp_redpoint_btn_award.SetActive(false);
            }
        }
    }
}
