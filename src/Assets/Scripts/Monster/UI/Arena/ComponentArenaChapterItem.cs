/*
 * Draws one arena node on the chapter panel and handles its click. RefreshUI keeps the ArenaVo it
 * is given and sets the icon, labels and greying from the vo's ArenaTaskProgressState. BtnClick
 * later reads that same stored vo, publishes it as ArenaData.Ins.curClickArenaVo and acts
 * according to its state.
 */
using UnityEngine;

public class ComponentArenaChapterItem : BaseComponentView
{
    public CButton btn_icon;
    //当前场景
    public CSprite sp_curChapter_remark;
    //战力值
    public CLabel lbl_battle_num;
    //是否开启的灰色背景
    public CSprite sp_exp_remark;
    //章节名字
    public CLabel lbl_chapter_name;
    //等级
    public CLabel lbl_open_level;
    //战斗力图标
    public CGameObject go_Sprite_battle;

    /// <summary>
    /// Set only by RefreshUI, and only from a vo whose configVo is present.
    /// </summary>
    private ArenaVo curArenaVo;
    protected override void GetCom()
    {
        btn_icon = panel.GetCom("(Button)btn_icon") as CButton;
        sp_curChapter_remark = panel.GetCom("(Sprite)sp_curChapter_remark") as CSprite;
        lbl_battle_num = panel.GetCom("(Label)lbl_battle_num") as CLabel;
        sp_exp_remark = panel.GetCom("(Sprite)sp_exp_remark") as CSprite;
        lbl_chapter_name = panel.GetCom("(Label)lbl_chapter_name") as CLabel;
        lbl_open_level = panel.GetCom("(Label)lbl_open_level") as CLabel;
        go_Sprite_battle= panel.GetCom("(GameObject)go_Sprite_battle");
    }
    /// <summary>
    /// 修改韩文字体大小
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_open_level.FontSize = 16;
    }
    public void BtnClick(CButton source) {
        // curClickArenaVo is written before the state check, so even states with no action replace
        // it, and it is already set when ArenaInfoMediator opens.
        ArenaData.Ins.curClickArenaVo = this.curArenaVo;
        if(this.curArenaVo.state == ArenaTaskProgressState.NoPassNoOpen) {
        }
        else if (this.curArenaVo.state == ArenaTaskProgressState.NoPassNoOpenWithCur) {
            // A current node that is not yet open shows tip text 77 instead of opening details.
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(77));
        }
        else if (this.curArenaVo.state == ArenaTaskProgressState.NoPassOpen) {
        }
        else if (this.curArenaVo.state == ArenaTaskProgressState.NoPassOpenWithCur) {
            // Both the current open node and any passed node open the info window; the two
            // non-current unpassed states do nothing.
            MediatorManager.Ins.GetBaseMediator<ArenaInfoMediator>().Open();
        }
        else if (this.curArenaVo.state == ArenaTaskProgressState.Pass) {
            MediatorManager.Ins.GetBaseMediator<ArenaInfoMediator>().Open();
        }
    }
    public void RefreshUI(ArenaVo vo) {
        // A null vo, or one without configVo, is ignored, leaving the node as it was last drawn.
        if (vo != null&&vo.configVo!=null) {
            this.curArenaVo = vo;
            this.lbl_chapter_name.Text = vo.configVo.name;
            // The icon sprite and size are reset on every refresh, whatever the state.
            this.btn_icon.SetSpriteName("icon_zz_0002_01");
            this.btn_icon.Size = new Vector2(100, 152);
            // The five states differ in a few widgets. The two WithCur states mark the node as
            // current, enable the button, show the battle value and tint the background white,
            // while the two non-current unpassed states disable the button and tint it gray. The
            // open-level label is visible only in the two NoOpen states, though its text is set in
            // all five, and Pass hides the background and the battle icon.
            if (vo.state == ArenaTaskProgressState.NoPassNoOpen) {
                this.sp_curChapter_remark.SetActive(false);
                this.btn_icon.SetEnable(false);
                this.sp_exp_remark.SetActive(true);
                this.sp_exp_remark.SetSpriteColor(Color.gray);
                this.lbl_open_level.SetActive(true);
                this.lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel.ToString());
                this.go_Sprite_battle.SetActive(false);
            }
            else if (vo.state == ArenaTaskProgressState.NoPassNoOpenWithCur) {

                this.sp_curChapter_remark.SetActive(true);
                this.btn_icon.SetEnable(true);
                this.sp_exp_remark.SetActive(true);
                this.sp_exp_remark.SetSpriteColor(Color.white);
                this.lbl_open_level.SetActive(true);
                this.lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel.ToString());
                this.go_Sprite_battle.SetActive(true);
                this.lbl_battle_num.Text = vo.configVo.fight.ToString();
            }
            else if (vo.state == ArenaTaskProgressState.NoPassOpen) {
                this.sp_curChapter_remark.SetActive(false);
                this.btn_icon.SetEnable(false);
                this.sp_exp_remark.SetActive(true);
                this.sp_exp_remark.SetSpriteColor(Color.gray);
                this.lbl_open_level.SetActive(false);
                this.lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel.ToString());
                this.go_Sprite_battle.SetActive(false);
            }
            else if (vo.state == ArenaTaskProgressState.NoPassOpenWithCur) {
                this.sp_curChapter_remark.SetActive(true);
                this.btn_icon.SetEnable(true);
                this.sp_exp_remark.SetActive(true);
                this.sp_exp_remark.SetSpriteColor(Color.white);
                this.lbl_open_level.SetActive(false);
                this.lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel.ToString());
                this.go_Sprite_battle.SetActive(true);
                this.lbl_battle_num.Text = vo.configVo.fight.ToString();
            }
            else if (vo.state == ArenaTaskProgressState.Pass) {
                this.sp_curChapter_remark.SetActive(false);
                this.btn_icon.SetEnable(true);
                this.sp_exp_remark.SetActive(false);
                this.sp_exp_remark.SetSpriteColor(Color.white);
                this.lbl_open_level.SetActive(false);
                this.lbl_open_level.Text = Language.GetTextByLanguageId(78, vo.configVo.openlevel.ToString());
                this.go_Sprite_battle.SetActive(false);
            }
        }
    }
}
