/*
 * Shows a floating tip for alliance phase changes: the tip panel is moved in, its title sprite
 * fades, and the panel closes. In phase 1 the tip first shows the rank rewards; once that title
 * has faded, it shows the phase change and moves in again before closing. The tweens chain through
 * callbacks: OnFinishedMove2 leads to OnFinished, and OnFinishedMove leads to OnFinishedClose.
 * Once a change has been shown, curState on the shared alliance data is set to refreshNextState.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class AllianceTipMediator : BaseMediator
{
    #region 控件

    //浮动提示
    CSprite sp_panel_tip;
    CSprite sp_tip_name;
    CLabel lbl_tip_txt;
    //大国崛起
    CLabel lbl_bigNation_Reward1;
    CSprite sp_bigNation_icon1;
    CLabel lbl_bigNation_Reward2;
    CSprite sp_bigNation_icon2;
    CLabel lbl_bigNation_reward;

    #endregion

    public AllianceTipMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/alliance/panel_alliance_tip");
    }

    protected override void GetCom()
    {
        sp_panel_tip = (panel.GetCom("(Sprite)sp_panel_tip")) as CSprite;

        sp_tip_name = (panel.GetCom("(Sprite)sp_tip_name")) as CSprite;
        lbl_tip_txt = (panel.GetCom("(Label)lbl_tip_txt")) as CLabel;
        lbl_bigNation_Reward1 = (panel.GetCom("(Label)lbl_bigNation_Reward1")) as CLabel;
        sp_bigNation_icon1 = (panel.GetCom("(Sprite)sp_bigNation_icon1")) as CSprite;
        lbl_bigNation_Reward2 = (panel.GetCom("(Label)lbl_bigNation_Reward2")) as CLabel;
        sp_bigNation_icon2 = (panel.GetCom("(Sprite)sp_bigNation_icon2")) as CSprite;
        lbl_bigNation_reward = (panel.GetCom("(Label)lbl_bigNation_reward")) as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(115);

        lbl_bigNation_reward.Text = Language.GetTextByLanguageId(123) + ":";
    }

    public override void Open()
    {
        base.Open();
        RefreshUI();
    }

    #region UI刷新状态一个状态开始和结束的时候播放效果

    private void OnFinishedClose()
    {
        Close();
    }

    private void OnFinishedMove()
    {
        TweenCallback finish = new TweenCallback(OnFinishedClose);
        // Fades the title from 1 to 0 with length 2, then closes the panel.
        Singleton<DoTweenUtil>.Ins.DoSpriteAlpha(sp_tip_name, 1, 0, 2, Ease.Linear, finish);
    }

    private void OnFinishedMove2()
    {
        TweenCallback finish = new TweenCallback(OnFinished);
        // The same fade as OnFinishedMove, but it then shows the phase change instead of closing.
        Singleton<DoTweenUtil>.Ins.DoSpriteAlpha(sp_tip_name, 1, 0, 2, Ease.Linear, finish);
    }

    private void OnFinished()
    {
        if (AllianceData.Ins.curAlliance_Vo != null)
        {
            RefreshState(AllianceData.Ins.curAlliance_Vo);

            TweenCallback finish = new TweenCallback(OnFinishedMove);
            // The same move as in RefreshUI, from (1000,0) to (0,0). After it comes the fade and
            // then the close.
            Singleton<DoTweenUtil>.Ins.DoDlgMove(sp_panel_tip.tf, new Vector2(1000, 0), new Vector2(0, 0), 1, Ease.Linear, finish);

            AllianceVo temp = AllianceData.Ins.curAlliance_Vo;
            // RefreshState compares curState with refreshNextState, so curState is advanced only
            // after it runs. Advancing first would make the two equal and match no branch.
            temp.curState = temp.refreshNextState;
        }
    }

    #endregion

    #region UIrefresh

    public void RefreshUI()
    {
        AllianceVo curAlliance_Vo = AllianceData.Ins.curAlliance_Vo;
        if (curAlliance_Vo != null)
        {
            // Phase 1 shows the rank rewards first, while every other phase shows the change at
            // once.
            if (curAlliance_Vo.state == 1)
            {
                //上帝之视
                TweenCallback finish = new TweenCallback(OnFinishedMove2);
                Singleton<DoTweenUtil>.Ins.DoDlgMove(sp_panel_tip.tf, new Vector2(1000, 0), new Vector2(0, 0), 1, Ease.Linear, finish);

                RefreshBigNationState();
            }
            else
            {
                RefreshState(curAlliance_Vo);
                // Advanced after RefreshState so that RefreshState still sees the old and new
                // states apart.
                curAlliance_Vo.curState = curAlliance_Vo.refreshNextState;
                //上帝之眼
                TweenCallback finish = new TweenCallback(OnFinishedMove);
                Singleton<DoTweenUtil>.Ins.DoDlgMove(sp_panel_tip.tf, new Vector2(1000, 0), new Vector2(0, 0), 1, Ease.Linear, finish);

            }
        }
    }

    private void RefreshState(AllianceVo curAllianceVo)
    {
        lbl_tip_txt.SetActive(true);
        lbl_bigNation_reward.SetActive(false);

        // Going from Default into a state shows that state's title and text. Going from a state
        // back to Default shows its closing title without text. A change between two non-Default
        // states keeps the previous title.
        if(curAllianceVo.curState == AllianceState.Default)
        {
            if (curAllianceVo.refreshNextState == AllianceState.WeiShu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_02");

                lbl_tip_txt.SetActive(true);
                lbl_tip_txt.Text = Language.GetTextByLanguageId(262);
            }
            else if (curAllianceVo.refreshNextState == AllianceState.WeiWu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_03");
                lbl_tip_txt.SetActive(true);
                lbl_tip_txt.Text = Language.GetTextByLanguageId(263);
            }
            else if (curAllianceVo.refreshNextState == AllianceState.WuShu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_04");
                lbl_tip_txt.SetActive(true);
                lbl_tip_txt.Text = Language.GetTextByLanguageId(264);
            }
        }
        else if(curAllianceVo.refreshNextState == AllianceState.Default)
        {
            if (curAllianceVo.curState == AllianceState.WeiShu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_05");
                lbl_tip_txt.SetActive(false);
            }
            else if (curAllianceVo.curState == AllianceState.WeiWu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_06");
                lbl_tip_txt.SetActive(false);
            }
            else if (curAllianceVo.curState == AllianceState.WuShu)
            {
                sp_tip_name.SetSpriteName("word_lm_0004_07");
                lbl_tip_txt.SetActive(false);
            }
        }
    }

    private void RefreshBigNationState()
    {
        sp_tip_name.SetSpriteName("word_lm_0004_01");

        lbl_tip_txt.SetActive(false);
        // The reward caption replaces the tip text while the rewards are shown.
        lbl_bigNation_reward.SetActive(true);

        //玩家答题之前的奖励
        if (RoleData.Ins.GetCurRole() != null)
        {
            RefreshAwakeReward(RoleData.Ins.GetCurRole().officialPosition);
        }
    }

    private void RefreshAwakeReward(int officePosition)
    {
        //保证拿配置所在的行
        int keyConfigId = 2705;
        //答题获得的官衔采用单独的获得方式
        if (officePosition == 1)
        {
            keyConfigId = 2705;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else if (officePosition == 2)
        {
            keyConfigId = 2706;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else if (officePosition == 3)
        {
            keyConfigId = 2707;
            RefreshAwakeRewardByID(keyConfigId);
        }
        else
        {
            keyConfigId = 2708;
            RefreshAwakeRewardByID(keyConfigId);
        }
    }

    private void RefreshAwakeRewardByID(int configId)
    {
        CurConfigConfigVo curConfig = null;
        curConfig = ConfigManager.Ins.Get<CurConfigConfigVo>(configId);
        string parameter = curConfig.parameter;
        string[] rewardStr = new string[] { parameter.Split(';')[0], parameter.Split(';')[1] };
        if (rewardStr.Length == 2)
        {
            // The parameter format is id|text;id|text. Each slot takes its icon from the item
            // table and its text from after the bar, and keeps its previous content when the item
            // is missing.
            ItemConfigVo temp = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse((rewardStr[0].Split('|'))[0]));
            if (temp != null)
            {
                sp_bigNation_icon1.SetSpriteName(temp.icon);
                lbl_bigNation_Reward1.Text = (rewardStr[0].Split('|'))[1];
            }

            temp = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse((rewardStr[1].Split('|'))[0]));
            if (temp != null)
            {
                sp_bigNation_icon2.SetSpriteName(temp.icon);
                lbl_bigNation_Reward2.Text = (rewardStr[1].Split('|'))[1];
            }
        }
        else
        {
            LogUtil.Log_chq("大国崛起的奖励物品超过两个,curcofig表id:" + configId);
        }
    }

    #endregion
}
