/*
 * Displays one chapter of a war line and handles clicks on it. RefreshUI stores the
 * ThreeKindomsWarVo it is given and sets every widget according to that vo's
 * ArenaTaskProgressState. BtnClick reads the stored vo, writes it into ThreeKindomsWarData's
 * shared selection and, depending on the same state, shows a tip or opens
 * ThreeKindomsLevelInfoMediator. BtnClick reads curThreeKindomsWarVo.state, so RefreshUI has to
 * have run with a valid vo before a click.
 */
using UnityEngine;

public class ComponentThreeKindomsWarChapterItem : BaseComponentView {

    public CButton btn_icon;
    public CSprite sp_curChapter_remark;
    public CGameObject go_Sprite_battle;
    public CLabel lbl_battle_num;
    public CSprite sp_exp_remark;
    public CLabel lbl_chapter_name;
    public CLabel lbl_open_level;

    /// <summary>
    /// Last vo accepted by RefreshUI. A call with a null vo or a null configVo leaves it unchanged.
    /// </summary>
    private ThreeKindomsWarVo curThreeKindomsWarVo = null;

    protected override void GetCom() {
        btn_icon = panel.GetCom("(Button)btn_icon") as CButton;
        sp_curChapter_remark = panel.GetCom("(Sprite)sp_curChapter_remark") as CSprite;
        go_Sprite_battle = panel.GetCom("(GameObject)go_Sprite_battle");
        lbl_battle_num = panel.GetCom("(Label)lbl_battle_num") as CLabel;
        sp_exp_remark = panel.GetCom("(Sprite)sp_exp_remark") as CSprite;
        lbl_chapter_name = panel.GetCom("(Label)lbl_chapter_name") as CLabel;
        lbl_open_level = panel.GetCom("(Label)lbl_open_level") as CLabel;
    }

    /// <summary>
    /// Does nothing when no selection object exists. Otherwise the selection is overwritten for
    /// every state, including Lock and NoPassOpen, which then take no further action.
    /// </summary>
    public void BtnClick(CButton source) {
        if (ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo != null) {
            ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.curThreeKindomsWarVo = curThreeKindomsWarVo;

            if(curThreeKindomsWarVo.state == ArenaTaskProgressState.Lock) {

            } else if (curThreeKindomsWarVo.state == ArenaTaskProgressState.NoPassNoOpenWithCur) {
                // This state still shows the battle power and current marker in RefreshUI, but a
                // click only shows the tip text with id 77 instead of opening the level info.
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(77));
            } else if (curThreeKindomsWarVo.state == ArenaTaskProgressState.NoPassOpen) {

            } else if (curThreeKindomsWarVo.state == ArenaTaskProgressState.NoPassOpenWithCur) {
                // The selection is written before the mediator opens, so
                // curSelectThreeKindomsWarVo already points at this chapter when Open runs.
                MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelInfoMediator>().Open();
            } else if (curThreeKindomsWarVo.state == ArenaTaskProgressState.Pass) {
                MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelInfoMediator>().Open();
            }
        }
    }

    public void RefreshUI(ThreeKindomsWarVo vo) {
        // Without both vo and configVo nothing is touched, and the item keeps the look of its
        // previous refresh.
        if (vo != null && vo.configVo != null) {
            curThreeKindomsWarVo = vo;

            lbl_chapter_name.Text = vo.configVo.name;
            // The icon sprite and size are reset on each refresh; only the enable state and the
            // surrounding widgets differ per state.
            btn_icon.SetSpriteName("icon_zz_0002_03");
            btn_icon.Size = new Vector2(172,132);

            // Each branch sets all six widgets, so an item refreshed with a new chapter carries
            // nothing over from the last one. A state not listed here leaves them as they were.
            if (vo.state == ArenaTaskProgressState.Lock) {
                sp_curChapter_remark.SetActive(false);
                btn_icon.SetEnable(false);
                sp_exp_remark.SetActive(false);
                // sp_exp_remark is hidden in every branch. Only its color changes: gray for the
                // disabled states, white otherwise.
                sp_exp_remark.SetSpriteColor(Color.gray);

                lbl_open_level.SetActive(true);
                // The open-level text is filled in every branch, even where the label is hidden,
                // so it always holds this chapter's openlevel.
                lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel);
                go_Sprite_battle.SetActive(false);
            } else if (vo.state == ArenaTaskProgressState.NoPassNoOpenWithCur) {
                sp_curChapter_remark.SetActive(true);
                btn_icon.SetEnable(true);
                sp_exp_remark.SetActive(false);
                sp_exp_remark.SetSpriteColor(Color.white);

                lbl_open_level.SetActive(true);
                lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel);
                // Battle power from configVo.fight is shown only in the two states that also show
                // the current-chapter marker.
                go_Sprite_battle.SetActive(true);
                lbl_battle_num.Text = vo.configVo.fight.ToString();
            } else if (vo.state == ArenaTaskProgressState.NoPassOpen) {
                sp_curChapter_remark.SetActive(false);
                btn_icon.SetEnable(false);
                sp_exp_remark.SetActive(false);
                sp_exp_remark.SetSpriteColor(Color.gray);

                lbl_open_level.SetActive(false);
                lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel);
                go_Sprite_battle.SetActive(false);
            } else if (vo.state == ArenaTaskProgressState.NoPassOpenWithCur) {
                sp_curChapter_remark.SetActive(true);
                btn_icon.SetEnable(true);
                sp_exp_remark.SetActive(false);
                sp_exp_remark.SetSpriteColor(Color.white);

                lbl_open_level.SetActive(false);
                lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel);
                go_Sprite_battle.SetActive(true);
                lbl_battle_num.Text = vo.configVo.fight.ToString();
            }else if(vo.state == ArenaTaskProgressState.Pass) {
                sp_curChapter_remark.SetActive(false);
                btn_icon.SetEnable(true);
                sp_exp_remark.SetActive(false);
                sp_exp_remark.SetSpriteColor(Color.white);

                lbl_open_level.SetActive(false);
                lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel);
                go_Sprite_battle.SetActive(false);
            }
        }
    }
}
