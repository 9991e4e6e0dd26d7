/*
 * Drives the popup shown when a flag is gained. The widget fields stay null until Init has bound
 * them, started the looping effects at their anchors and subscribed to render texture changes.
 * ShowUI opens the panel and has DisplayManager build the flag model whose rendering appears in
 * tx_flag_image. It also fills in the name and rarity colour and leaves visible only the effect
 * anchor that matches the flag type. While the panel is open, Update requests the CreatePlayer
 * display from DisplayManager on every frame. Effect positions for state flags follow FlagData's
 * current selection, not the flag passed in.
 */
using UnityEngine;

public class FlagGainMediator : BaseMediator
{
    private CGameObject go_effect_pos;
    private CGameObject go_saoguanEffect_pos;
    private CLabel lbl_name;
    private CSprite name_bg;
    private CTexture tx_flag_image;
    private CGameObject go_effect_pos1;
    private CGameObject go_effect_pos2;
    private CGameObject go_effect_xw_pos;
    private CGameObject go_effect_bh_pos;
    private CGameObject go_effect_ql_pos;
    private CGameObject go_effect_zq_pos;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/flag/panel_flag_gain");
    }

    protected override void GetCom()
    {
        go_effect_pos = panel.GetCom("(GameObject)go_effect_pos");
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        name_bg = panel.GetCom("(Sprite)name_bg") as CSprite;
        tx_flag_image = panel.GetCom("(Texture)tx_flag_image") as CTexture;
        // Assigned once here; UpdateRenderTexture reassigns it whenever DisplayManager reports a
        // new render texture.
        tx_flag_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;

        go_effect_pos = panel.GetCom("(GameObject)go_effect_pos");
        go_saoguanEffect_pos = panel.GetCom("(GameObject)go_saoguanEffect_pos");
        go_effect_pos1 = panel.GetCom("(GameObject)go_effect_pos1");
        go_effect_pos2 = panel.GetCom("(GameObject)go_effect_pos2");
        go_effect_xw_pos = panel.GetCom("(GameObject)go_effect_xw_pos");
        go_effect_bh_pos = panel.GetCom("(GameObject)go_effect_bh_pos");
        go_effect_ql_pos = panel.GetCom("(GameObject)go_effect_ql_pos");
        go_effect_zq_pos = panel.GetCom("(GameObject)go_effect_zq_pos");
    }


    protected override void Init()
    {
        GetCom();
        SetFix((int)UIType.FlagGainMediator);
        // Clicking the mask closes the popup.
        maskView.btn_mask.SetClickDelegate(Close);
        // All effects are started once here; after that, RefreshEffectShow only shows or hides the
        // six type anchors instead of starting effects for each flag.
        Singleton<EffectManager>.Ins.PlayUiEffect("jiesuoxinjunqi", go_effect_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("xinwaiguan_saoguang", go_saoguanEffect_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_dijijunqi", go_effect_pos1.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_gaojijunqi", go_effect_pos2.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_xuanwuqi", go_effect_xw_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_baihuqi", go_effect_bh_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_qinglongqi", go_effect_ql_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_zhuqueqi", go_effect_zq_pos.tf, name_bg.GetWidget(), 0.0f, true);
        Singleton<DisplayManager>.Ins.renderTextureChangeDelegate += UpdateRenderTexture;
    }

    protected override void FirstOpen()
    {
    }

    public override void Update(float deltaTime)
    {
        if (isInit == false)
        {
            return;
        }
        if (IsOpen == false)
        {
            return;
        }
        // Called every frame while open; before Init or while closed, nothing is requested.
        Singleton<DisplayManager>.Ins.Show2(EDisplayPanelType.CreatePlayer);
    }

    public void ShowUI(int flagConfigId)
    {
        Open();
        FlagConfigVo configVo = ConfigManager.Ins.Get<FlagConfigVo>(flagConfigId);
        if (configVo != null)
        {
            // Uses the _self variant of the flag resource and the config's eff effect for the
            // model.
            Singleton<DisplayManager>.Ins.CreateFlag(configVo.GetFlagResName("_self"), configVo.eff);
            // The group number (id / 10000) is cast straight to FlagType, so FlagType values must
            // equal group numbers.
            RefreshEffectShow((FlagType)(configVo.id / 10000), configVo.eff);
            lbl_name.Text = configVo.name;
            lbl_name.SetColor(Const.GetRareColor((ERare)configVo.quality));

            // Groups 705 and 704 also start the menu's flag tip unless isFirstFlagTipShow is
            // already set.
            if (configVo.id / 10000 == 705 || configVo.id / 10000 == 704)
            {
                if (FlagData.Ins.isFirstFlagTipShow == false)
                {
                    MediatorManager.Ins.GetBaseMediator<MenuMediator>().StartFlagTipShow();
                }
            }           
         
        }
    }

    public void UpdateRenderTexture()
    {
        tx_flag_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;
    }

    /// <summary>
    /// Hides all six type anchors first, so at most one stays visible; positions are set by hand,
    /// and for state ids not listed an anchor keeps its previous position.
    /// </summary>
    private void RefreshEffectShow(FlagType type, string stateEffectName)
    {
        go_effect_pos1.SetActive(false);
        go_effect_pos2.SetActive(false);
        go_effect_xw_pos.SetActive(false);
        go_effect_bh_pos.SetActive(false);
        go_effect_ql_pos.SetActive(false);
        go_effect_zq_pos.SetActive(false);
        if (type == FlagType.StateType)
        {
            // A state flag with no effect name shows no type effect.
            if (!string.IsNullOrEmpty(stateEffectName))
            {
                // ui_gaojijunqi uses the second anchor; any other name uses the first.
                if (stateEffectName == "ui_gaojijunqi")
                {
                    go_effect_pos2.SetActive(true);
                    // curStateId is group * 100 + state of FlagData's selected flag, so 70106 is
                    // group 701 at state 6.
                    if (FlagData.Ins.curStateId == 70106)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(170f, 9f, 0f);
                    }
                    else if (FlagData.Ins.curStateId == 70107)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(170f, 19f, 0f);
                    }
                    else if (FlagData.Ins.curStateId == 70108)
                    {
                        go_effect_pos2.tf.localPosition = new Vector3(170f, 27f, 0f);
                    }
                }
                else
                {
                    go_effect_pos1.SetActive(true);
                    if (FlagData.Ins.curStateId == 70103)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(176f, 10f, 0f);
                    }
                    else if (FlagData.Ins.curStateId == 70104)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(180f, 25f, 0f);
                    }
                    else if (FlagData.Ins.curStateId == 70105)
                    {
                        go_effect_pos1.tf.localPosition = new Vector3(180f, 36f, 0f);
                    }
                }
            }
        }
        else if (type == FlagType.TortoiseType)
        {
            // The other four types each use their own anchor at the same offset.
            go_effect_xw_pos.SetActive(true);
            go_effect_xw_pos.tf.localPosition = new Vector3(197f, 36f, 0f);
        }
        else if (type == FlagType.BirdType)
        {
            go_effect_zq_pos.SetActive(true);
            go_effect_zq_pos.tf.localPosition = new Vector3(197f, 36f, 0f);
        }
        else if (type == FlagType.TigerType)
        {
            go_effect_bh_pos.SetActive(true);
            go_effect_bh_pos.tf.localPosition = new Vector3(197f, 36f, 0f);
        }
        else if (type == FlagType.DragonType)
        {
            go_effect_ql_pos.SetActive(true);
            go_effect_ql_pos.tf.localPosition = new Vector3(197f, 36f, 0f);
        }
    }
}
