/*
 * Pops up a notice for each newly reached achievement or fetter, taking entries one at a time from
 * the shared AchieveData.Ins.newAchieves queue. Open shows the first queued entry. Each click on
 * the mask shows the next entry, and the click that finds the queue empty closes the panel.
 * ShowAchieveReach opens the panel only after the guide is complete and while it is not already
 * open. Each entry picks one of two layouts and replays a single effect instance that is created
 * once and then reused.
 */
using UnityEngine;

public class AchieveReachMediator : BaseMediator
{
    #region UI组件
    public CSprite sp_bg;
    private CLabel lbl_name;
    private CLabel lbl_point;
    private CGameObject go_eff_tf;

    private CGameObject go_achieve;
    private CGameObject go_fetter;
    private CLabel lbl_fetter_info;
    private CLabel lbl_d_get;

    #endregion

    #region UI声明

    /// <summary>
    /// Effect instance created on first use by PlayEffect and kept in this field, so later notices
    /// replay it instead of spawning another.
    /// </summary>
    private GameObject go_Eff;

    #endregion

    public AchieveReachMediator()
        : base()
    { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/achieve/panel_achieve_reach");
    }

    protected override void GetCom()
    {
        sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_point = panel.GetCom("(Label)lbl_point") as CLabel;
        go_eff_tf = panel.GetCom("(GameObject)go_eff_tf");

        go_achieve = panel.GetCom("(GameObject)go_achieve");
        go_fetter = panel.GetCom("(GameObject)go_fetter");
        lbl_fetter_info = panel.GetCom("(Label)lbl_fetter_info") as CLabel;
        lbl_d_get = panel.GetCom("(Label)lbl_d_get") as CLabel;
    }

    /// <summary>
    /// GetCom has to run before InitDefault, because InitDefault writes to lbl_d_get, which is only
    /// bound inside GetCom.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(140);
        SetMaskActive(true);
        maskView.tx_mask.SetTextureAlpha(0.1f);
        InitDefault();
    }

    private void InitDefault()
    { 
        //默认值
        lbl_d_get.Text = Language.GetTextByLanguageId(641);
    }

    protected override void FirstOpen()
    {
        maskView.btn_mask.SetClickDelegate(OnMaskClick); 
    }

	public override void Open ()
	{
		base.Open ();
        ShowNextNewAchieve();
	}

    private void OnMaskClick(CButton btn)
    {
        if (AchieveData.Ins.newAchieves.Count > 0)
        {
            ShowNextNewAchieve();
        }
        else
        { 
            Close();
        }
    }

    /// <summary>
    /// Because of the !IsOpen check, entries queued while the panel is already showing are reached
    /// through mask clicks, not by reopening.
    /// </summary>
    public void ShowAchieveReach()
    {
        if (GuideMgr.Ins.IsGuideComplete() && !IsOpen)
        {
            Open();
        }
    }

    private void ShowNextNewAchieve()
    {
        if (AchieveData.Ins.newAchieves.Count > 0)
        {
            // The entry leaves the queue before it is inspected, so a null entry is dropped
            // without changing the text already on screen.
            BaseConfigVo baseConfigVo = AchieveData.Ins.newAchieves.Dequeue();
            if (baseConfigVo != null)
            {
                if (baseConfigVo as AchieveConfigVo != null)
                {
                    go_achieve.SetActive(true);
                    go_fetter.SetActive(false);

                    AchieveConfigVo configVo = baseConfigVo as AchieveConfigVo;
                    lbl_name.Text = configVo.name;
                    lbl_point.Text = configVo.point.ToString();
                }
                else if (baseConfigVo as FetterConfigVo != null)
                {
                    go_achieve.SetActive(false);
                    go_fetter.SetActive(true);

                    FetterConfigVo configVo = baseConfigVo as FetterConfigVo;
                    lbl_name.Text = configVo.name;
                    string str = string.Empty;
                    for (int i = 0; i < configVo.leaderArr.Length; i++)
                    {
                        // Fetter leader ids are multiplied by 100 to form the LeaderConfigVo key,
                        // so leader 12 is looked up as 1200. A missing leader adds no name but
                        // still gets a separator.
                        LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(configVo.leaderArr[i] * 100);
                        if (leaderConfigVo != null)
                        {
                            str += leaderConfigVo.name;
                        }
                        // The separator goes after every entry except the last, so three found
                        // leaders A, B, C give "A、B、C".
                        if (i != configVo.leaderArr.Length - 1)
                        {
                            str += "、";
                        }
                    }
                    str = Const.GetColorString(str, "fdc500");
                    str += FetterMgr.Ins.GetFetterAttrStr(configVo, configVo.isShowAttrRob);
                    lbl_fetter_info.Text = str;
                }

                PlayEffect();
            } 
        }
    }

    private void PlayEffect()
    {
        if (go_Eff == null)
        {
            go_Eff = EffectManager.Ins.PlayUiEffect("chengjiu", go_eff_tf.tf, sp_bg.GetWidget(), 0, true);
        }
        if (go_Eff != null)
        {
            // Deactivating and then reactivating the cached effect makes it play again for each
            // notice, not only the first.
            go_Eff.SetActive(false);
            go_Eff.SetActive(true);
        }
    }
}
