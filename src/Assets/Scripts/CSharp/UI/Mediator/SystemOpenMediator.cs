/*
 * Shows the popup announcing a newly unlocked system: an icon, a name, a description and a preview
 * list of ids from the config. Clicking the mask hides the page and starts the assistant for that
 * system. Depending on move_type and which main window is open, it then either tweens the icon
 * toward a menu button or finishes at once. Both routes reach OnMoveEnd: the immediate route calls
 * it directly, and the tween route through onFinished. OnMoveEnd closes the popup and lets the
 * menu play its effect. The tween target, and the button name stored in SystemOpenMgr, are chosen
 * by curConfigVo.id. RefreshUI rewinds the tweens each time, so a reused popup starts from its
 * initial pose.
 */
using UnityEngine;

public class SystemOpenMediator : BaseMediator
{
    CSprite sp_icon_bg, sp_icon; //图标
    CGameObject go_page; //只启用内容
    CLabel lbl_name, lbl_describe; //名称/描述
    CScrollPanel spl_preview_list; //预览列表
    /// <summary>
    /// Set by RefreshUI and read on a mask click; while it is null, mask clicks do nothing.
    /// </summary>
    SystemOpenConfigVo curConfigVo;
    TweenPosition tweenPos; //图标移动变位
    TweenScale tweenScale; //图标移动终点缩小
    GameObject effect_sys_open; //图标特效
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/assistant/system_open/panel_system_open");
    }
    protected override void GetCom()
    {
        sp_icon_bg = panel.GetCom("(Sprite)sp_icon_bg") as CSprite;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        go_page = panel.GetCom("(GameObject)go_page");
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_describe = panel.GetCom("(Label)lbl_describe") as CLabel;
        spl_preview_list = panel.GetCom("(ScrollPanel)spl_preview_list") as CScrollPanel;
        //组件
        tweenPos = sp_icon.Go.GetComponent<TweenPosition>();
        tweenScale = sp_icon.Go.GetComponent<TweenScale>();
    }
    protected override void Init()
    {
        GetCom();
        SetFix(162); //设置显示层级
        // The effect is created once, in Init, and afterwards only switched on and off.
        effect_sys_open = Singleton<EffectManager>.Ins.PlayUiEffect("gongnengjiesuo", sp_icon.tf, sp_icon.GetWidget(), 0f, false);
        maskView.tx_mask.SetTextureAlpha(0.7f);
        // The mask click is what advances the popup; nothing else on this popup is given a click
        // handler here.
        maskView.btn_mask.SetClickDelegate(MaskClicked);
    }
    public void RefreshUI(SystemOpenConfigVo configVo)
    {
        Open();
        spl_preview_list.ClearItem();
        if (effect_sys_open != null) //特效开启
        {
            effect_sys_open.SetActive(true);
        }
        go_page.SetActive(true); //只启用内容
        //初始化图标移动位置/缩放
        tweenPos.enabled = false;
        tweenScale.enabled = false;
        // Tweens are disabled before rewinding, so the icon stays still until StartMove enables
        // them again.
        tweenPos.ResetToBeginning();
        tweenScale.ResetToBeginning();

        // A null config still leaves the popup open with a cleared list and a reset icon, while
        // curConfigVo keeps its previous value.
        if (configVo == null) return;
        curConfigVo = configVo;
        sp_icon.SetSpriteName(curConfigVo.icon);
        lbl_name.Text = curConfigVo.name;
        lbl_describe.Text = curConfigVo.describe;
        // Preview ids are read only when id_pre is non-empty; IdPreview supplies them as an int
        // array.
        if (!string.IsNullOrEmpty(configVo.id_pre))
        {
            int[] ids = configVo.IdPreview;
            for (int i = 0; i < ids.Length; i++)
            {
                ComponentPreviewItem comPreviewItem = spl_preview_list.AddItem<ComponentPreviewItem>();
                comPreviewItem.SetItem(ids[i]);
            }
        }
        spl_preview_list.Reposition(true);
    }

    //点击遮罩,功能处理了
    void MaskClicked(CButton source = null)
    {
        // With no config, the click is ignored and the popup stays open.
        if (curConfigVo != null)
        {
            go_page.SetActive(false);
            MoveIcon();
            AssistantMgr.Ins.Start(curConfigVo.id, curConfigVo.guideid); //启动助手
        }
    }
    //点击后,图标移动
    void MoveIcon()
    {
        // move_type picks which window must be open for the icon to fly. For example, move_type 2
        // animates only while BuildingMediator is open and otherwise closes at once; any other
        // value closes at once.
        switch (curConfigVo.move_type)
        {
            case 1: //世界地图按钮
                if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen ||
                    MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
                {
                    StartMove();
                }
                else OnMoveEnd();
                break;
            case 2: //内政按钮
                if (MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
                {
                    StartMove();
                }
                else OnMoveEnd();
                break;
            case 3: //副本页按钮
                if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
                {
                    StartMove();
                }
                else OnMoveEnd();
                break;
            default:
                OnMoveEnd();
                break;
        }
    }

    void StartMove()
    {
        // The config id picks the MenuMediator button position used as the tween target and
        // records a button name in SystemOpenMgr; several ids share a target, e.g. 30006, 30007,
        // 30009 and 30012 all head to BtnMGeneral under the name BtnGeneral.
        switch (curConfigVo.id)
        {
            //任务
            case 30001:
            case 30005:
            case 30050:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnTaskPos;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnTaskPos";
                break;
            //建筑
            case 30002:
            case 30020:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnBuildPos;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnBuildPos";
                break;
            //屯田
            case 30003:
            case 30018:
            case 30019:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnFiefPos;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnFiefPos";
                break;
            //活动
            case 30004:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnActivity;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnActivity";
                break;
            //落榜武将
            case 30006:
            case 30012:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnMGeneral;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnGeneral";
                break;
            //演武
            case 30007:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnMGeneral;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnGeneral";
                break;
            case 30008:
            case 30010:
            case 30011:
            case 30016:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnInstancePos;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnInstancePos";
                break;
            //攻打叛军
            case 30009:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnMGeneral;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnGeneral";
                break;
            //酒馆
            case 30013:
            case 30014:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnTavern;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnTavern";
                break;
            //许愿池
            case 30015:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnFlagPos;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnFlagPos";
                break;
            //远征
            case 30017:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnExpedition;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnExpedition";
                break;
            //国战
            case 30022:
                tweenPos.to = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnCountryWar;
                SystemOpenMgr.Ins.moveEndEffectBtnName = "BtnCountryWar";
                break;
        }

        if (effect_sys_open != null)
        {
            effect_sys_open.SetActive(false);
        }

        // EventDelegate.Set replaces the earlier onFinished handlers, so repeated popups do not
        // stack up OnMoveEnd calls.
        EventDelegate.Set(tweenPos.onFinished, OnMoveEnd);

        // Enabling both tweens starts the position and scale animations together from the rewound
        // start.
        tweenPos.enabled = true;
        tweenScale.enabled = true;
    }

    void OnMoveEnd()
    {
        // Closes the popup before telling the menu to update its preview button and play the end
        // effect.
        Close();
        //播放图标出现特效
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.UpdatePreSystemBtn(false);
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().PlayEffectOnMoveEnd();
    }
}
