/*
 * Shows the win or lose dialog at the end of a town battle. ShowResult opens the panel and chooses
 * the border, result sprite, text colours and message by outcome. Confirming closes the dialog
 * and, in a guide instance, sends the guide step and re-enables the military and rank buttons. It
 * then exits the current battle scene and, if the attack-town reward list has an entry, moves the
 * world map to that entry's city.
 */
using System.Collections.Generic;

public class TownBattleResultMediator : BaseMediator
{
    CSprite sp_border_bg;

    CLabel lbl_name;
    CLabel lbl_content;

    CButton btn_sure;
    CLabel lbl_sure;

    CSprite sp_result;

    public TownBattleResultMediator()
    { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/battle/panel_town_result");
    }

    protected override void GetCom()
    {
        sp_border_bg = panel.GetCom("(Sprite)sp_border_bg") as CSprite;

        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_content = panel.GetCom("(Label)lbl_content") as CLabel;

        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        lbl_sure = panel.GetCom("(Label)lbl_sure") as CLabel;

        sp_result = panel.GetCom("(Sprite)sp_result") as CSprite;
    }

    protected override void Init()
    {
        GetCom();

        SetFix(91);

        btn_sure.SetClickDelegate(SureBtnClick);
    }

    public override void InitFontSettingKorea()
    {
        // These font sizes replace the prefab's sizes for the Korean font setting.
        this.lbl_name.FontSize = 24;
        this.lbl_content.FontSize = 24;
        this.lbl_sure.FontSize = 32;
    }

    private void SureBtnClick(CButton source)
    {
        Close();

        // Only guide instances report the guide step and turn the two battle buttons back on.
        if (BattleMgr.Ins.curInstanceType == EInstanceType.instanceGuide)
        {
            GuideMgr.Ins.SendGuildOpt(6, 0, 0, 0);
            MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().EnableBtnBtnMilitary(true);
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().hitCityWallRank.EnableRank(true);
        }

        // The battle is exited before the world map is repositioned.
        BattleMgr.Ins.ExitBattle(BattleMgr.Ins.curSceneId);

        List<AtkTownRewardVo> atkTownRewardVoList = AtkTownRewardData.Ins.GetAtkTownList2();
        // The first reward entry and its message must both exist before its city id is used.
        if (atkTownRewardVoList != null && atkTownRewardVoList.Count > 0 && atkTownRewardVoList[0].messageVo != null)
        {
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(atkTownRewardVoList[0].messageVo.cityId,DirectArrowState.AtkCityReward);
        }
    }

    public void ShowResult(bool isWin)
    {
        Open();

        if (isWin)
        {
            sp_border_bg.SetSpriteName("border_zd_0013_01"); 

            lbl_content.Text = Language.GetTextByLanguageId(506);

            lbl_name.SetColor(Const.GetColor("FFEBBB"));
            lbl_content.SetColor(Const.GetColor("FFEBBB"));

            // Both outcomes use text 1 on the confirm button; only the art, colours and message
            // differ.
            this.lbl_sure.Text = Language.GetTextByLanguageId(1);
            sp_result.SetSpriteName("word_zz_0007_01");
        }
        else
        {
            sp_border_bg.SetSpriteName("border_zd_0014_01");
             lbl_content.Text = Language.GetTextByLanguageId(507);

            lbl_name.SetColor(Const.GetColor("BEBEB7"));
            lbl_content.SetColor(Const.GetColor("BEBEB7"));

            lbl_sure.Text = Language.GetTextByLanguageId(1);
            sp_result.SetSpriteName("word_zz_0006_01");
        
        }
    }
}
