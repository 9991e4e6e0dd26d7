/*
 * Drives the chapter-selection screen used during the battle tutorial, which has three instance
 * slots, each with a button, a name label, a "complete" marker and a "not open" marker, plus two
 * fog overlays. Init fills the slot names from three instance configs and starts the background
 * texture load. Open resets the fog and sets the markers from GuideMgr's current step. A slot
 * click reports a guide operation only when the clicked slot matches the current step.
 * FogDisappear is a public hook that plays the fog fade-and-slide and hides the fog when the timer
 * fires.
 */
using UnityEngine;

//副本新手引导界面
public class GuideInstanceMediator : BaseMediator
{
    /// <summary>
    /// Starts without a texture; LoadDelegateTexture assigns it when the bundle load finishes.
    /// </summary>
    private CTexture tx_bg;

    private CButton btn_instance_01;
    private CGameObject go_complete_01;
    private CGameObject go_not_open_01;
    private CLabel lbl_guide_instance_name_01;

    private CButton btn_instance_02;
    private CGameObject go_complete_02;
    private CGameObject go_not_open_02;
    private CLabel lbl_guide_instance_name_02;

    private CButton btn_instance_03;
    private CGameObject go_complete_03;
    private CGameObject go_not_open_03;
    private CLabel lbl_guide_instance_name_03;

    public CGameObject go_fog;
    public CGameObject go_fog2;
    /// <summary>
    /// Both tweens are taken from go_fog, so Open can rewind them and FogDisappear can configure
    /// and replay them.
    /// </summary>
    private TweenPosition tweenPos;
    private TweenAlpha tweenAlpha;

    public GuideInstanceMediator()
        : base(MediatorConst.GuideInstanceMediator)
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/guide/panel_guide_instance");
    }

    protected override void GetCom()
    {
        tx_bg = panel.GetCom("(Texture)tx_bg") as CTexture;

        btn_instance_01 = panel.GetCom("(Button)btn_instance_01") as CButton;
        go_complete_01 = panel.GetCom("(GameObject)go_complete_01");
        go_not_open_01 = panel.GetCom("(GameObject)go_not_open_01");
        lbl_guide_instance_name_01 = panel.GetCom("(Label)lbl_guide_instance_name_01") as CLabel;

        btn_instance_02 = panel.GetCom("(Button)btn_instance_02") as CButton;
        go_complete_02 = panel.GetCom("(GameObject)go_complete_02");
        go_not_open_02 = panel.GetCom("(GameObject)go_not_open_02");
        lbl_guide_instance_name_02 = panel.GetCom("(Label)lbl_guide_instance_name_02") as CLabel;

        btn_instance_03 = panel.GetCom("(Button)btn_instance_03") as CButton;
        go_complete_03 = panel.GetCom("(GameObject)go_complete_03");
        go_not_open_03 = panel.GetCom("(GameObject)go_not_open_03");
        lbl_guide_instance_name_03 = panel.GetCom("(Label)lbl_guide_instance_name_03") as CLabel;

        go_fog = panel.GetCom("(GameObject)go_fog");
        go_fog2 = panel.GetCom("(GameObject)go_fog2");
        // go_fog must carry TweenPosition and TweenAlpha components, or these stay null and Open
        // throws on ResetToBeginning.
        tweenPos = go_fog.Go.GetComponent<TweenPosition>();
        tweenAlpha = go_fog.Go.GetComponent<TweenAlpha>();
    }

    protected override void Init()
    {
        GetCom();
        SetFix(76);
        SetMaskActive(false);

        // A missing config leaves that slot's label with its prefab text instead of throwing.
        InstanceConfigVo instanceConfigVo1 = ConfigManager.Ins.Get<InstanceConfigVo>(480000);  //第一章第一节
        {
            if (instanceConfigVo1 != null)
            {
                lbl_guide_instance_name_01.Text = instanceConfigVo1.name;
            }
        }

        InstanceConfigVo instanceConfigVo2 = ConfigManager.Ins.Get<InstanceConfigVo>(480001);
        {
            if (instanceConfigVo2 != null)
            {
                lbl_guide_instance_name_02.Text = instanceConfigVo2.name;
            }
        }

        InstanceConfigVo instanceConfigVo3 = ConfigManager.Ins.Get<InstanceConfigVo>(480002);
        {
            if (instanceConfigVo3 != null)
            {
                lbl_guide_instance_name_03.Text = instanceConfigVo3.name;
            }
        }

        // The load is asynchronous, so tx_bg can briefly show no texture after Init.
        BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/guide_02"), LoadDelegateTexture);

        // All three slots share one handler, which tells them apart by comparing the source
        // button.
        btn_instance_01.SetClickDelegate(InstanceBtnClick);
        btn_instance_02.SetClickDelegate(InstanceBtnClick);
        btn_instance_03.SetClickDelegate(InstanceBtnClick);
    }

    public override void Open()
    {
        base.Open();

        // The resource bar is closed each time this screen opens.
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Close();

        // Rewinding both tweens lets a later FogDisappear replay from the start rather than from
        // the end state of the last run.
        tweenPos.ResetToBeginning();
        tweenAlpha.ResetToBeginning();
        go_fog.SetActive(true);
        go_fog2.SetActive(false);
        // Once the battle guide is complete the markers are left as they are, so the screen shows
        // the prefab or previous layout.
        if (!GuideMgr.Ins.IsGuideBattleComplete())      //没有全部副本引导完成
        {
            if (GuideMgr.Ins.CurGuideStep == 1005020)  //JQ副本界面
            {
                // At step 1005020 slot 1 shows complete, slot 2 shows neither marker, slot 3 shows
                // locked, and the second fog is shown.
                go_complete_01.SetActive(true);
                go_not_open_01.SetActive(false);

                go_complete_02.SetActive(false);
                go_not_open_02.SetActive(false);

                go_complete_03.SetActive(false);
                go_not_open_03.SetActive(true);
                go_fog2.SetActive(true);
            }
            else if (GuideMgr.Ins.CurGuideStep == 1008040)    //核-秦岭
            {
                // At step 1008040 slots 1 and 2 show complete and slot 3 shows neither marker;
                // go_fog2 stays hidden from the reset above.
                go_complete_01.SetActive(true);
                go_not_open_01.SetActive(false);

                go_complete_02.SetActive(true);
                go_not_open_02.SetActive(false);
                go_complete_03.SetActive(false);
                go_not_open_03.SetActive(false);
            }
            else
            {
                // Any other step only logs an error and changes none of the markers.
                LogUtil.LogError_sys("进入新手引导副本界面的步骤错误：" + GuideMgr.Ins.CurGuideStep);
            }
        }
    }

    private void LoadDelegateTexture(string interim, Object asset)
    {
        // A loaded asset that is not a Texture makes the cast yield null, leaving the background
        // empty.
        tx_bg.uiTexture.mainTexture = asset as Texture;
    }

    protected override void UnloadBigRes()
    {
    }


    //按钮按下广播
    private void InstanceBtnClick(CButton source)
    {
        if (!GuideMgr.Ins.IsGuideBattleComplete())      //没有全部副本引导完成
        {

            // Only slot 2 at step 1005030 or slot 3 at step 1008050 advances the guide; every
            // other click does nothing.
            if (source == btn_instance_02 && GuideMgr.Ins.CurGuideStep == 1005030)
            {
                // The operation value comes from the current guide config's details1 string parsed
                // to an int.
                GuideMgr.Ins.SendGuildOpt(1, GameUtil.IntParse(GuideMgr.Ins.CurGuideConfigVo.details1));
            }
            else if (source == btn_instance_03 && GuideMgr.Ins.CurGuideStep == 1008050)
            {
                GuideMgr.Ins.SendGuildOpt(1, GameUtil.IntParse(GuideMgr.Ins.CurGuideConfigVo.details1));
            }
        }
    }

    /// <summary>
    /// Example: duration 1.5 and position (100, 0) place the fog at (100, 0), slide it to (800, 0)
    /// and fade it over 1.5 seconds.
    /// </summary>
    public void FogDisappear(float durationTime, Vector2 position)
    {
        go_fog.Position = position;

        tweenAlpha.duration = durationTime;
        tweenAlpha.enabled = true;

        tweenPos.from = position;
        tweenPos.to = position + new Vector2(700, 0);
        tweenPos.duration = durationTime;
        tweenPos.enabled = true;

        go_fog.SetActive(true);

        // A one-shot timer hides the fog after the same duration, so it disappears when the tweens
        // end.
        TimerMgr.Ins.AddTimer(delegate(object[] arg) { go_fog.SetActive(false); }, durationTime, TimerMgr.eTaskType.OneTime);
    }
}
