/*
 * Conquest window showing the current round and region, up to five city markers with their
 * conquered state, and the city and region reward lists. Once the region is conquered, it also
 * shows a countdown and a claim-reward button. All state comes from
 * ConquerData.curConquerMessageVo, whose events drive the updates: a new round redraws everything,
 * a city-list change refreshes markers, a conquest plays effects and a delayed fade before a full
 * redraw, and a successful claim disables the button. Open redraws everything and loads the
 * background texture, which closing clears again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 征服界面
/// </summary>
public class ConquerMediator : BaseMediator
{
    #region View
    private CButton btn_close;
    private CButton btn_help;

    private CLabel lbl_sheave;
    private CLabel lbl_state_name;
    private CSprite sp_state;

    private CScrollPanel spl_city_rewards;
    private CLabel lbl_conquername;
    private CScrollPanel spl_state_rewards;

    private CGameObject go_citys;

    private CTexture tex_bg;
    private CTexture tex_conquered_bg;

    private CGameObject go_not_conquer;
    private CGameObject go_conuqered_rewards;
    private CLabel lbl_congratulate;
    private CGrid grid_rewards;
    private CButton btn_getrewards;
    private CLabel lbl_getrewards;
    private CLabel lbl_cd;
    #endregion


    #region default lang components
    private CLabel lbl_d_title;
    private CLabel lbl_d_conquerone;
    private CLabel lbl_d_tip;
    private CLabel lbl_d_cd;
    #endregion

    /// <summary>
    /// Number of city marker slots created in Init; a region listing more cities shows only the
    /// first five.
    /// </summary>
    private int max_cityNum = 5;
    private ComponentConquerCity[] citys;

    #region 实时刷新

    /// <summary>
    /// Set by RefreshAll only in the conquered state, where Update recomputes leftTime each frame.
    /// </summary>
    private bool isShowCD;
    private double leftTime;

    /// <summary>
    /// Fetched in FirstOpen from the conquered background object and used to swap its sprite and
    /// replay its fade.
    /// </summary>
    private TextureHandle textureHandle;
    private TweenAlpha tweenAlpha;
    #endregion
    public ConquerMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/conquer/panel_conquer");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom<CButton>("(Button)btn_close");
        btn_help = panel.GetCom<CButton>("(Button)btn_help");

        lbl_sheave = panel.GetCom<CLabel>("(Label)lbl_sheave");
        lbl_state_name = panel.GetCom<CLabel>("(Label)lbl_state_name");
        sp_state = panel.GetCom<CSprite>("(Sprite)sp_state");

        spl_city_rewards = panel.GetCom<CScrollPanel>("(ScrollPanel)spl_city_rewards");
        lbl_conquername = panel.GetCom<CLabel>("(Label)lbl_conquername");
        spl_state_rewards = panel.GetCom<CScrollPanel>("(ScrollPanel)spl_state_rewards");

        go_citys = panel.GetCom("(GameObject)go_citys");

        tex_bg = panel.GetCom<CTexture>("(Texture)tex_bg1");
        tex_conquered_bg = panel.GetCom<CTexture>("(Texture)tex_conquered_bg");

        go_not_conquer = panel.GetCom("(GameObject)go_not_conquer");
        go_conuqered_rewards = panel.GetCom("(GameObject)go_conuqered_rewards");
        lbl_congratulate = panel.GetCom<CLabel>("(Label)lbl_congratulate");
        grid_rewards = panel.GetCom<CGrid>("(Grid)grid_rewards");
        btn_getrewards = panel.GetCom<CButton>("(Button)btn_getrewards");
        lbl_cd = panel.GetCom<CLabel>("(Label)lbl_cd");

        lbl_getrewards = panel.GetCom<CLabel>("(Label)lbl_getrewards");
        lbl_d_title = panel.GetCom<CLabel>("(Label)lbl_d_title");
        lbl_d_conquerone = panel.GetCom<CLabel>("(Label)lbl_d_conquerone");
        lbl_d_tip = panel.GetCom<CLabel>("(Label)lbl_d_tip");
        lbl_d_cd = panel.GetCom<CLabel>("(Label)lbl_d_cd");

    }

    protected override void Init()
    {
        // Component lookup runs first, since the slot creation, labels and button delegates below
        // use those references.
        GetCom();
        SetFix(106);
        InitDefault();
        #region 市
        citys = new ComponentConquerCity[max_cityNum];
        for (int i = 0; i < max_cityNum; i++)
        {
            citys[i] = go_citys.AddItem<ComponentConquerCity>();
        }
        #endregion

        #region 城市奖励
        // Config 3700 holds id|num pairs split by ';'. This list is filled once at init and never
        // cleared, unlike the region rewards.
        string cityString = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(3700);
        string[] splits = cityString.Trim().Split(';');
        string[] vo;
        for (int i = 0; i < splits.Length; i++)
        {
            vo = splits[i].Trim().Split('|');
            ComponentItemView item = spl_city_rewards.AddItem<ComponentItemView>();
            item.ShowItem(int.Parse(vo[0]), int.Parse(vo[1]), 0.6f);
        }
        #endregion
        btn_close.SetClickDelegate(OnBtnClose);
        btn_help.SetClickDelegate(HelpBtnClick);
        btn_getrewards.SetClickDelegate(OnGetRewrds);


        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f, false);

    }

    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(642);
        lbl_d_conquerone.Text = Language.GetTextByLanguageId(643);
        lbl_d_tip.Text = Language.GetTextByLanguageId(644);
        lbl_d_cd.Text = Language.GetTextByLanguageId(784);
    }

    /// <summary>
    /// Event handlers added here stay until ConquerData.Reset clears them; the tween and texture
    /// handle are fetched at the same time.
    /// </summary>
    protected override void FirstOpen()
    {
        ConquerData.Ins.OnGetRewards += GetRewardsRspBack;
        ConquerData.Ins.OnANewSheave += RefreshAll;
        ConquerData.Ins.OnConquered += OnConquered;
        ConquerData.Ins.OnUpdateCitys += OnUpdateCitys;

        textureHandle = tex_conquered_bg.Go.GetComponent<TextureHandle>();
        tweenAlpha = tex_conquered_bg.Go.GetComponent<TweenAlpha>();
    }

    public override void Update(float deltaTime)
    {
        // The countdown is nextTime minus server time, so 90.4 s shows as the 90-second string.
        // Once it reaches zero or below, the label keeps its last text.
        if (isShowCD)
        {
            leftTime = (ConquerData.Ins.curConquerMessageVo.nextTime - Game.Ins.serverTime).TotalSeconds;
            if (leftTime > 0)
            {
                lbl_cd.Text = GameUtil.GetTimeString((int)leftTime);
            }
        }
    }

    /// <summary>
    /// Expects ConquerData to hold a message already, since RefreshAll reads it without a null
    /// check. The texture load finishes later through LoadTextureBg.
    /// </summary>
    public override void Open()
    {
        base.Open();
        RefreshAll();
        BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/ui_zfz_0003_01"), LoadTextureBg);
    }

    private void LoadTextureBg(string interim, UnityEngine.Object asset)
    {
        tex_bg.uiTexture.mainTexture = asset as Texture;
    }
    /// <summary>
    /// 重新刷新界面
    /// </summary>
    private void RefreshAll()
    {
        isShowCD = false;
        ConquerMessageVo messageVo = ConquerData.Ins.curConquerMessageVo;
        // Conquered state: hides the not-conquered group, shows the countdown and the opaque
        // conquered background, and picks the reward set to show.
        if (messageVo.conquered)
        {
            go_not_conquer.SetActive(false);
            lbl_cd.SetActive(true);
            tex_conquered_bg.SetTextureAlpha(1);
            isShowCD = true;
            go_conuqered_rewards.SetActive(true);
            // Counts as claimed when rcvOblast has reached the current inning, so inning 4 with
            // rcvOblast 4 disables the button. This is the reverse of HadRewardsToGet.
            if (RoleData.Ins.GetCurRole().rcvOblast >= messageVo.inning) //已领取
            {
                lbl_getrewards.Text = Language.GetTextByLanguageId(15);
                btn_getrewards.SetEnable(false);
            }
            else
            {
                lbl_getrewards.Text = Language.GetTextByLanguageId(16);
                btn_getrewards.SetEnable(true);
            }

            // Cleared first so a redraw after a new round does not stack a second set of reward
            // items.
            grid_rewards.ClearItem();
            // World conquest shows the configured world rewards; a regional conquest shows the
            // region's rewards and names the region in the greeting.
            if (messageVo.conquerworld)//天下统一
            {
                textureHandle.TexSpriteName = "ui_zfz_0006_01";
                lbl_congratulate.Text = Language.GetTextByLanguageId(293);

                ItemSimpleInfo[] rewards = ConquerData.Ins.conquerWordRewards;

                for (int i = 0; i < rewards.Length; i++)
                {
                    ComponentItemView item = grid_rewards.AddItem<ComponentItemView>();
                    item.ShowItem(rewards[i].id, rewards[i].num, 1f);
                }
            }
            else
            {
                textureHandle.TexSpriteName = "ui_zfz_0006_01";
                lbl_congratulate.Text = Language.GetTextByLanguageId(294, GetCurStateName());

                ConquerConfigVo vo = ConfigManager.Ins.Get<ConquerConfigVo>(ConquerData.Ins.curConquerMessageVo.oblastid); //州奖励
                if (vo != null)
                {
                    ItemSimpleInfo[] rewards = vo.rewards;
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        ComponentItemView item = grid_rewards.AddItem<ComponentItemView>();
                        item.ShowItem(rewards[i].id, rewards[i].num, 1f);
                    }
                }
            }
            grid_rewards.Reposition();
        }
        else
        {
            // Not conquered: hides the countdown and conquered background and redraws cities and
            // region rewards.
            go_not_conquer.SetActive(true);
            go_conuqered_rewards.SetActive(false);
            lbl_cd.SetActive(false);
            tex_conquered_bg.SetTextureAlpha(0);
            RefreshUI();
        }

        // Round label and region sprite are updated in both states.
        AlwaysRefresh();
    }

    /// <summary>
    /// 一直刷新
    /// </summary>
    private void AlwaysRefresh()
    {
        int curSheave = ConquerData.Ins.curConquerMessageVo.inning;
        lbl_sheave.Text = Language.GetTextByLanguageId(295, Language.NumToChinese(curSheave));

        int curState = ConquerData.Ins.curConquerMessageVo.oblastid; //州ID
        ConquerConfigVo vo = ConfigManager.Ins.Get<ConquerConfigVo>(curState); //区域表
        if (vo != null)
        {
            sp_state.SetSpriteName(vo.pic);
            sp_state.Snap();
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void RefreshUI()
    {
        int curState = ConquerData.Ins.curConquerMessageVo.oblastid; //州ID
        ConquerConfigVo vo = ConfigManager.Ins.Get<ConquerConfigVo>(curState); //区域表
        if (vo != null)
        {
            lbl_state_name.Text = vo.name;
            lbl_conquername.Text = Language.GetTextByLanguageId(296, vo.name);

            // Slots fill in order, so a region with three cities shows slots 0 to 2 at
            // positions[0..2] and hides slots 3 and 4. Conquest effects are turned off on reuse.
            int len = vo.citys.Length;

            for (int i = 0; i < len; i++)
            {
                if (i < max_cityNum)
                {
                    citys[i].SetActive(true);
                    citys[i].PlayEffZF(false);
                    citys[i].go.transform.localPosition = vo.positions[i];
                    citys[i].RefreshUI(vo.citys[i]);
                }
            }

            // Hides slots beyond the region's city count that are left over from a previous
            // region.
            if (citys.Length > len)
            {
                for (int i = len; i < citys.Length; i++)
                {
                    citys[i].SetActive(false);
                }
            }


            // The region reward list is rebuilt on each call.
            spl_state_rewards.ClearItem();
            for (int i = 0; i < vo.rewards.Length; i++)
            {
                ComponentItemView item = spl_state_rewards.AddItem<ComponentItemView>();
                item.ShowItem(vo.rewards[i].id, vo.rewards[i].num, 0.6f);
            }
            spl_state_rewards.Reposition(true);
        }
    }

    /// <summary>
    /// Redraws only the slot bound to this city, and only before the region is conquered; does
    /// nothing when no message is held.
    /// </summary>
    public void UpdateCitys(int cityID)
    {
        if (ConquerData.Ins.curConquerMessageVo == null)
        {
            return;
        }
        if (!ConquerData.Ins.curConquerMessageVo.conquered)
        {
            for (int i = 0; i < citys.Length; i++)
            {
                if (cityID == citys[i].cityID)
                {
                    citys[i].RefreshUI(cityID);
                }
            }
        }
    }

    private void OnConquered(bool conquerWord)
    {
        // Effects run only while the window is open. After one second the conquered background
        // switches sprite and fades in from its start, and one second after that RefreshAll
        // switches the window to the conquered layout.
        if (IsOpen)
        {
            for (int i = 0; i < citys.Length; i++) //播放征服特效
            {
                citys[i].PlayEffZF(true);
            }

            TimerMgr.Ins.AddTimer(delegate (object[] arg)//延后一秒处理
            {
                tweenAlpha.ResetToBeginning();
                if (conquerWord)
                {
                    textureHandle.TexSpriteName = "ui_zfz_0006_01";
                }
                else
                {
                    textureHandle.TexSpriteName = "ui_zfz_0006_01";
                }
                tweenAlpha.enabled = true;

                TimerMgr.Ins.AddTimer(delegate (object[] arg1)//延后一秒处理
                {
                    RefreshAll();
                }, 1f, TimerMgr.eTaskType.OneTime);

            }, 1f, TimerMgr.eTaskType.OneTime);
        }
    }

    /// <summary>
    /// 部分城池被占领
    /// </summary>
    /// <param name="_citys"></param>
    private void OnUpdateCitys(List<int> _citys)
    {
        // For each conquered id, refreshes the first matching slot whose state marker is still
        // hidden, so slots already marked are not redrawn.
        for (int i = 0; i < _citys.Count; i++)
        {
            for (int j = 0; j < citys.Length; j++)
            {
                if (citys[j].cityID == _citys[i])
                {
                    if (!citys[j].sp_state.GetActive())
                    {
                        citys[j].RefreshUI(citys[j].cityID);
                        break;
                    }
                }
            }
        }
    }

    private string GetCurStateName()
    {
        int curState = ConquerData.Ins.curConquerMessageVo.oblastid; //州ID
        ConquerConfigVo vo = ConfigManager.Ins.Get<ConquerConfigVo>(curState); //区域表
        if (vo != null)
        {
            return vo.name;
        }
        // Returns null when the region has no config row.
        return null;
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="btn"></param>
    private void OnGetRewrds(CButton btn)
    {
        // The button is disabled only when the server reply reaches GetRewardsRspBack, not on
        // click.
        ConquerData.Ins.SendGetRewardsReq();
    }
    /// <summary>
    /// 领取奖励成功回调
    /// </summary>
    private void GetRewardsRspBack()
    {
        lbl_getrewards.Text = Language.GetTextByLanguageId(15);
        btn_getrewards.SetEnable(false);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnClose(CButton btn)
    {
        Close();
        // Releases the background texture, which Open loads again.
        tex_bg.uiTexture.mainTexture = null;
    }

    /// <summary>
    /// 帮助
    /// </summary>
    /// <param name="source"></param>
    private void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.conquer, null, string.Empty, Language.GetTextByLanguageId(297), 22);
    }




}
