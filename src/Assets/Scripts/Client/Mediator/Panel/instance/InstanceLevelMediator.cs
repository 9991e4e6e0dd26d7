/*
 * Shows a short level banner at the start of a battle stage, then closes itself. Open picks a
 * starting time, chooses between the start-battle icon and the level name on the first level, sets
 * the level text and tells an open BattleMediator the level. Update counts the timer down by frame
 * time and closes the window once the banner phase ends.
 */
using UnityEngine;

/// <summary>
/// 队伍等级界面
/// </summary>
public class InstanceLevelMediator : BaseMediator
{
    private CLabel lbl_countDown_time;
    private CGameObject go_level_bg;
    private CGameObject go_startBattle_icon;
    private CLabel lbl_level_name;

    /// <summary>
    /// The running timer, decremented every Update.
    /// </summary>
    float countDownTime;
    /// <summary>
    /// The starting value picked in Open. The visibility windows in Update are measured relative to
    /// it.
    /// </summary>
    private float CountDownTime;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/instance/panel_instance_level");
    }

    protected override void GetCom()
    {
        lbl_countDown_time = panel.GetCom("(Label)lbl_countDown_time") as CLabel;
        go_level_bg = panel.GetCom("(GameObject)go_level_bg");
        go_startBattle_icon = panel.GetCom("(GameObject)go_startBattle_icon");
        lbl_level_name = panel.GetCom("(Label)lbl_level_name") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(81);
        // The effect is attached once, at Init, under the start-battle icon. Hiding that icon on a
        // later Open therefore hides the effect with it.
        Singleton<EffectManager>.Ins.PlayUiEffect("zhandoukaishi", go_startBattle_icon.tf, go_level_bg.GetWidget(), 0f, true);
    }

    public override void Open()
    {
        base.Open();
        // Both values give a banner that lasts about two seconds, only shifted. With 2 the banner
        // shows while the timer is in (0, 2]. With 0 it shows while the timer is in (-2, 0]. In
        // both cases it closes through the final else.
        if (BattleMgr.Ins.curSceneType == ESceneType.arena)
        {
            CountDownTime = 2;
        }
        else if (BattleMgr.Ins.curSceneType == ESceneType.instance
            && BattleMgr.Ins.curInstanceType == EInstanceType.strategicBook)
        {
            CountDownTime = 2;
        }
        else
        {
            CountDownTime = 0;
        }
        countDownTime = CountDownTime;
        // On levels after the first, the icon and name keep whatever visibility the previous Open
        // left them with.
        if (InstanceData.Ins.CurLevel == 1)
        {
            if (BattleMgr.Ins.curSceneType ==ESceneType.instance && InstanceData.Ins.selectInsType == 6)
            {
                go_startBattle_icon.SetActive(false);
                lbl_level_name.SetActive(true);
            }
            else 
            {
                go_startBattle_icon.SetActive(true);
                lbl_level_name.SetActive(false);
            }

        }
        // Text 129 is formatted with the level number converted by NumChangeToChinese.
        lbl_level_name.Text = Language.GetTextByLanguageId(129, Language.NumChangeToChinese(InstanceData.Ins.CurLevel.ToString()));
        if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen)
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().RefreshGameLevel(InstanceData.Ins.CurLevel);
    }

    public override void Update(float deltaTime)
    {
        // With CountDownTime 2, a timer of 1.5 lands here and the banner stays up. Once the timer
        // drops to 0 or below, the else branch hides everything and closes.
        if (countDownTime > CountDownTime-2 && countDownTime <= CountDownTime)
        {
            lbl_countDown_time.SetActive(false);
            go_level_bg.SetActive(true);

        }
        else if (countDownTime > 0 && countDownTime <= CountDownTime-2)
        {
            if (InstanceData.Ins.CurType == 0)
            {
                Close(null);
            }
            else
            {
                lbl_countDown_time.SetActive(true);
                go_level_bg.SetActive(false);
                lbl_countDown_time.Text = (int)countDownTime + 1 + "";
            }
            
        }
        else  //关闭
        {
            lbl_countDown_time.SetActive(false);
            go_level_bg.SetActive(false);
            Close(null);
        }
        // The decrement happens after the check, so the first frame always sees the full starting
        // value.
        countDownTime = countDownTime - deltaTime;
    }
}
