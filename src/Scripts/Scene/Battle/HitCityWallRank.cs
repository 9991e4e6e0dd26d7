/*
 * Drives the attack-city ranking widget in a battle panel: a rank label, a damage score, a reward
 * progress bar, and a reward box that lights up when progress is full. Init must run first to
 * resolve the widgets. FirstOpen subscribes to BattleData's attack-city updates, which refresh the
 * view only for the current scene. UpdateAtkCityInfoView reads BattleData and either tweens the
 * score and bar over one second or sets them at once, and UpdateRankRate recolours the box from
 * the bar value. Clicking the box asks for the reward once the bar is full.
 */
using DG.Tweening;
using UnityEngine;

public class HitCityWallRank
{
    CPanel panel;

    CLabel lbl_rank;
    CLabel lbl_rank_score;

    CSprite sp_rank_box;
    CGameObject go_rank_box_effect;

    CProgressBar pb_rank;

    CButton btn_rank_box;
    CSprite sp_rank_box_open;

    Tweener rankScoreTweener;
    Tweener rankRateTweener;

    public HitCityWallRank()
    { }

    public void Init(CPanel _panel)
    {
        this.panel = _panel;

        GetCom();

        // The box effect is attached once here. Later code only toggles its visibility.
        Singleton<EffectManager>.Ins.PlayUiEffect("zhuangchengbaoxiang_01", go_rank_box_effect.tf, sp_rank_box.GetWidget());

        btn_rank_box.SetClickDelegate(RankBoxBtnClick);
    }
    private void GetCom()
    {
        lbl_rank = panel.GetCom("(Label)lbl_rank") as CLabel;
        lbl_rank_score = panel.GetCom("(Label)lbl_rank_score") as CLabel;

        sp_rank_box = panel.GetCom("(Sprite)sp_rank_box") as CSprite;
        go_rank_box_effect = panel.GetCom("(GameObject)go_rank_box_effect");

        pb_rank = panel.GetCom("(ProgressBar)pb_rank") as CProgressBar;

        btn_rank_box = panel.GetCom("(Button)btn_rank_box") as CButton;
        sp_rank_box_open = panel.GetCom("(Sprite)sp_rank_box_open") as CSprite;
    }

    public void FirstOpen()
    {
        rankScoreTweener = null;
        rankRateTweener = null;

        BattleData.Ins.updateAtkCityInfoDelegate += UpdateAtkCityCallback;
    }

    private void UpdateAtkCityCallback(AtkCityInfoMessageVo atkCityInfoMessageVo)
    {
        if (atkCityInfoMessageVo == null)
            return;

        // Updates for other scenes are ignored.
        if (atkCityInfoMessageVo.sceneId != BattleMgr.Ins.curSceneId)
            return;

        UpdateAtkCityInfoView();
    }

    public void UpdateAtkCityInfoView(bool smooth = true)
    {
        AtkCityInfoMessageVo messageVo = BattleData.Ins.GetAtkCityInfo(BattleMgr.Ins.curSceneId);
        if (messageVo == null)
        {
            // With no data, the widget shows text 172, a score of 0, an empty bar and a grey box.
            lbl_rank.Text = Language.GetTextByLanguageId(172);
            lbl_rank_score.Text = "0";

            sp_rank_box.SetSpriteColor(Color.gray);
            go_rank_box_effect.SetActive(false);

            pb_rank.SetValue(0);
        }
        else
        {
            // A ranking of 0 or less shows the same text as having no data.
            if (messageVo.atkCityRanking > 0)
            {
                lbl_rank.Text = Language.GetTextByLanguageId(345) + messageVo.atkCityRanking;
            }
            else
            {
                lbl_rank.Text = Language.GetTextByLanguageId(172);
            }

            // The tween starts from the number currently displayed, parsed back from the label, so
            // each update animates onward from the last drawn value.
            int currentRankScore = GameUtil.IntParse(lbl_rank_score.Text);
            int nextRankScore = messageVo.atkCityHurtPoint;

            float currentRankRate = pb_rank.GetValue();
            // The float cast avoids integer division. For example, 30 of 40 gives 0.75, not 0.
            float nextRankRate = messageVo.rewardProgress / ((float)messageVo.rewardMaxProgress);

            if (smooth)
            {
                // The score counts linearly to the new value over one second, and the label is
                // rewritten on each tween step.
                rankScoreTweener = DOTween.To(() => { return currentRankScore; }, (x) =>
                {
                    lbl_rank_score.Text = x.ToString();
                },
                nextRankScore, 1.0f);
                rankScoreTweener.SetEase(Ease.Linear);
                rankScoreTweener.PlayForward();

                rankRateTweener = DOTween.To(() => { return currentRankRate; }, (x) =>
                {
                    pb_rank.SetValue(x);
                    // The box state is re-checked on every step, so the box lights up as soon as
                    // the bar reaches 1 during the tween.
                    UpdateRankRate();
                },
                nextRankRate, 1.0f);
                rankRateTweener.SetEase(Ease.Linear);
                rankRateTweener.PlayForward();
            }
            else
            {
                lbl_rank_score.Text = nextRankScore.ToString();
                pb_rank.SetValue(nextRankRate);
                UpdateRankRate();
            }
        }
    }

    private void UpdateRankRate()
    {
        // The box lights up only when the bar is full and the next award id is positive.
        if (pb_rank.GetValue() >= 1.0f && BattleData.Ins.GetAtkCityInfo(BattleMgr.Ins.curSceneId) != null && BattleData.Ins.GetAtkCityInfo(BattleMgr.Ins.curSceneId).nextAwardId > 0)
        {
            // In a guide instance, the box turns white only during the two listed guide steps. The
            // effect is still shown either way.
            if (BattleMgr.Ins.curInstanceType == EInstanceType.instanceGuide)
            {
                if (GuideMgr.Ins.CurGuideStep == 1013180 || GuideMgr.Ins.CurGuideStep == 1013190)
                {
                    sp_rank_box.SetSpriteColor(Color.white);
                }
            }
            else
            {
                sp_rank_box.SetSpriteColor(Color.white);
            }

            go_rank_box_effect.SetActive(true);
        }
        else
        {
            sp_rank_box.SetSpriteColor(Color.gray);
            go_rank_box_effect.SetActive(false);
        }
    }

    public void ReceiveAtkCityInfoReward()
    {
        btn_rank_box.SetActive(false);
        sp_rank_box_open.SetActive(true);

        // The bar is zeroed first so the refresh tweens it up from 0 to the new progress.
        pb_rank.SetValue(0);
        UpdateAtkCityInfoView(true);

        // After one second, the closed box button returns.
        TimerMgr.Ins.AddTimer(delegate
        {
            btn_rank_box.SetActive(true);
            sp_rank_box_open.SetActive(false);
        }, 1.0f);
    }

    private void RankBoxBtnClick(CButton source)
    {
        AtkCityInfoMessageVo messageVo = BattleData.Ins.GetAtkCityInfo(BattleMgr.Ins.curSceneId);
        if (messageVo == null)
            return;

        // This uses the bar's current displayed value, so a click during a tween that has not yet
        // reached 1 does nothing.
        float rankRate = pb_rank.GetValue();
        if (rankRate >= 1.0f)
        {
            // A positive next award id requests the reward, 0 shows tip 327, and a negative id
            // shows tip 328.
            if (messageVo.nextAwardId > 0)
            {
                BattleData.Ins.SendReciveAtkCityRankAward(BattleMgr.Ins.curSceneId);
            }
            else if (messageVo.nextAwardId == 0)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(327));
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(328));
            }
        }
    }

    public void EnableRank(bool enable)
    {
        btn_rank_box.SetEnable(enable);
    }
}
