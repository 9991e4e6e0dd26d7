/*
 * Drives the building map screen: it binds one view per configured building, lets the player pan
 * and zoom the map, and turns button presses into build, upgrade, harvest, speed-up, cancel and
 * trade requests on the data singletons. Init fills the building-id-to-view dictionary that every
 * other method looks up. FirstOpen subscribes to data-change delegates and places the map, and
 * Open refreshes every view. Update runs each frame: progress bars, event effects and the
 * five-second product refresh run whenever the mediator is initialised, while dragging and the
 * trade countdown run only while the screen is open.
 */
using NullSpace;
using DG.Tweening;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class BuildingMediator : BaseMediator
{
    private CButton btn_bg;
    private CGameObject go_map_offset;
    private CGameObject go_buildings;
    /// <summary>
    /// Keyed by building config id and filled only in Init. Slots missing from the prefab leave
    /// their id out, so direct indexing elsewhere relies on every listed building having a view.
    /// </summary>
    private Dictionary<int, ComponentBuildingView> dicBuildingId_View = new Dictionary<int, ComponentBuildingView>();
    /// <summary>
    /// Accumulates frame time until it reaches REFRESH_PRODUCT_INTERVAL. It is then reset to zero,
    /// so any overshoot beyond five seconds is dropped.
    /// </summary>
    private float refreshProductTimer;
    private const float REFRESH_PRODUCT_INTERVAL = 5f;

    //地图相关参数
    private CTexture tx_roughBg;
    private readonly Vector2 viewSize = new Vector2(1280f, 720f);//界面大小常量
    private readonly Vector2 mapSize = new Vector2(4120f, 2643f);//原图大小常量
    /// <summary>
    /// Uniform scale applied to go_map_offset. Building positions are in unscaled map units, so
    /// they are multiplied by this value before offsets are computed.
    /// </summary>
    private float mapScale = 1f;
    /// <summary>
    /// Scroll offset in scaled map units. The container is placed at the negated offset, so a
    /// larger offset moves the content toward negative coordinates.
    /// </summary>
    private Vector2 mapOffset = Vector2.zero;
    /// <summary>
    /// Set by a press on the background or on a building button and cleared on release. While it is
    /// true, Update pans the map by the mouse delta each frame.
    /// </summary>
    private bool isPressed;
    /// <summary>
    /// Mouse position from the previous drag frame. It is re-sampled after each pan step so the
    /// next frame only applies the new movement.
    /// </summary>
    private Vector2 mousePosition;
    /// <summary>
    /// Holds the most recent scale or focus tween created by TweenScale or FocusPosition.
    /// </summary>
    private Tweener focusTweener;
    /// <summary>
    /// One of six background tiles. Each tile has its own LoadDelegateTexture callback that routes
    /// through ChangeTex.
    /// </summary>
    private CTexture tx_bg1;
    private CTexture tx_bg2;
    private CTexture tx_bg3;
    private CTexture tx_bg4;
    private CTexture tx_bg5;
    private CTexture tx_bg6;

    public BuildingMediator()
    {
    }

    public override void LoadWin()
    {
        this.LoadWinPrefab("panel/slg/building/panel_building");
    }

    protected override void GetCom()
    {
        this.btn_bg = this.panel.GetCom("(Button)btn_bg") as CButton;
        this.go_map_offset = this.panel.GetCom("(GameObject)go_map_offset");
        this.go_buildings = this.panel.GetCom("(GameObject)go_buildings");
    }

    /// <summary>
    /// Binds components and delegates once per window instance. It must finish before any method
    /// guarded by isInit does real work.
    /// </summary>
    protected override void Init()
    {
        this.GetCom();
        this.SetFix(11);
        this.SetMaskActive(false);

        // Config order decides the prefab slot. The i-th config (zero-based) binds to
        // "go_building_" + (i + 1), so the second config uses go_building_2 even though its id may
        // differ.
        List<BuildingConfigVo> buildingConfigVoList = ConfigManager.Ins.GetList<BuildingConfigVo>();
        //初始化建筑视图 (again after a re-login destroyed the window)
        this.dicBuildingId_View.Clear();
        for (int i = 0; i < buildingConfigVoList.Count; i++) {
            BuildingConfigVo vo = buildingConfigVoList[i];
            CGameObject cGO = this.panel.GetCom("(GameObject)go_building_" + (i + 1));
            if (cGO != null) {
                ComponentBuildingView view = cGO.AddItem<ComponentBuildingView>();
                // Every building button shares the same handlers. Each handler later finds its
                // building by comparing the source button against each view in the dictionary.
                view.btn_building.SetClickDelegate(this.BuildingBtnClick);
                // Building buttons also start and stop map dragging, so a press that begins on a
                // building can still pan the map.
                view.btn_building.SetPressDownDeleate(this.DragBtnPressDown);
                view.btn_building.SetPressUpDeleate(this.DragBtnPressUp);
                view.btn_product.SetClickDelegate(this.ProductBtnClick);
                view.btn_accelerate.SetClickDelegate(this.AccelerateBtnClick);
                view.btn_fast_function.SetClickDelegate(this.FastFunctionBtnClick);
                view.btn_extend_board.SetClickDelegate(this.ExtendBoardBtnClick);
                view.btn_stop.SetClickDelegate(this.StopBtnClick);
                view.btn_tradeRole.SetClickDelegate(this.BtnClickTradeRole);
                view.btn_process_event.SetClickDelegate(this.ProcessEventBtnClick);
                //添加到字典中
                this.dicBuildingId_View.Add(vo.id, view);
            }
        }

        this.tx_bg1 = this.panel.GetCom("(Texture)tx_bg_1") as CTexture;
        this.tx_bg2 = this.panel.GetCom("(Texture)tx_bg_2") as CTexture;
        this.tx_bg3 = this.panel.GetCom("(Texture)tx_bg_3") as CTexture;
        this.tx_bg4 = this.panel.GetCom("(Texture)tx_bg_4") as CTexture;
        this.tx_bg5 = this.panel.GetCom("(Texture)tx_bg_5") as CTexture;
        this.tx_bg6 = this.panel.GetCom("(Texture)tx_bg_6") as CTexture;

        // The background button only drives dragging. It has no click handler.
        this.btn_bg.SetPressDownDeleate(this.DragBtnPressDown);
        this.btn_bg.SetPressUpDeleate(this.DragBtnPressUp);
        this.btn_bg.StateColor(false);
    }

    protected override void FirstOpen()
    {
        // Clears per-open state so a reopened screen starts unzoomed, unpressed and with no stale
        // tween reference.
        this.refreshProductTimer = 0;

        this.mapScale = 1f;
        this.mapOffset = Vector2.zero;
        this.isPressed = false;
        this.mousePosition = Vector2.zero;
        this.focusTweener = null;

        //注册事件监听
        RoleData.Ins.updateRoleLevelDelegate += this.UpdateRoleLevel;
        // These subscriptions connect data updates to view refreshes: role level, building change,
        // level-up effect, item change and trade queue.
        BuildingData.Ins.updateBuildingDelegate += this.UpdateBuildingInfo;
        BuildingData.Ins.buildingLevelUpDelegate += this.BuildingLevelUpSuccess;
        ItemData.Ins.updateItemDelegate += UpdateItem;
        TradeData.Ins.updateTradeQueueDelegate += RefreshInnBuildingTradeRoleUI;

        // Scale is set before focusing because FocusPosition multiplies the building position by
        // mapScale. For example, a building at (2000, 1000) at scale 0.75 gives the target offset
        // (1500, 750) minus half the view (640, 360), which is (860, 390) before correction.
        this.SetMapScale(0.75f);
        // Passing smooth false snaps to the position at once instead of tweening.
        this.FocusPosition(5, null, false);
    }

	public override void Open()
	{
		base.Open();

        // Refresh order matters. RefreshBuildingInfo rebinds each view's buildingVo first, and
        // RefreshFastFunction and RefreshProduct read that binding.
        this.RefreshBuildingInfo();
        this.RefreshFastFunction();
        this.RefreshProduct();
        this.RefreshInnBuildingTradeRoleUI();

        // The resources panel is opened alongside this screen unless ThreeKindomsWarMediator is
        // already open.
        if (MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().IsOpen) return;
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Open();
	}

    /// <summary>
    /// Replaces the tile's main texture only when the loaded asset is a Texture. Any other asset,
    /// or none, leaves the current image in place.
    /// </summary>
    private void ChangeTex(CTexture tx_bg,Object asset)
    {
        Texture tex = asset as Texture;
        if (tex != null) { tx_bg.uiTexture.mainTexture = tex; }
    }

    private void LoadDelegateTexture1(string interim, Object asset)
    {
        ChangeTex(tx_bg1,asset);
    }

    private void LoadDelegateTexture2(string interim, Object asset)
    {
        ChangeTex(tx_bg2, asset);
    }

    private void LoadDelegateTexture3(string interim, Object asset)
    {
        ChangeTex(tx_bg3, asset);
    }

    private void LoadDelegateTexture4(string interim, Object asset)
    {
        ChangeTex(tx_bg4, asset);
    }

    private void LoadDelegateTexture5(string interim, Object asset)
    {
        ChangeTex(tx_bg5, asset);
    }

    private void LoadDelegateTexture6(string interim, Object asset)
    {
        ChangeTex(tx_bg6, asset);
    }

    protected override void UnloadBigRes()
    {

    }
             
    /// <summary>
    /// Everything before the IsOpen check keeps running while the window is initialised but closed,
    /// so progress and product state stay current for the next open.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (!this.isInit) return;

        //建筑进度更新
        this.UpdateBuildingProgress(deltaTime);
        this.UpdateBuildingEventProgress(deltaTime);
        this.UpdateBuildingEventDoneEffect(deltaTime);
        //产出建筑更新
        this.refreshProductTimer += deltaTime;
        // With a steady 60 fps, the timer crosses 5 after about 300 frames. RefreshProduct then
        // runs and the count restarts from zero.
        if (this.refreshProductTimer >= REFRESH_PRODUCT_INTERVAL) {
            this.refreshProductTimer = 0;
            this.RefreshProduct();//5秒刷新一次产出
        }//end 产出建筑更新

        //如果当前界面未被打开, 则 不进行剩下的操作
        if (!IsOpen) return;

        //拖拽地图
        if (this.isPressed) {
            // The offset is the previous mouse position minus the current one. Dragging the mouse
            // 10 pixels right gives -10 in x, which lowers mapOffset.x by 10 and moves the
            // container, placed at -mapOffset, 10 pixels right with the pointer.
            Vector2 offset = this.mousePosition - (Vector2)Input.mousePosition;
            this.mapOffset += offset;
            // The accumulated offset passes through MapManager.CorrectMapOffset against the scaled
            // map size and the 1280 by 720 view before it is applied.
            this.mapOffset = MapManager.CorrectMapOffset(this.mapOffset, mapSize * mapScale, viewSize);
            this.go_map_offset.Position = -this.mapOffset;
            this.mousePosition = Input.mousePosition;
        }//end 拖拽地图
        //酒馆交易队列
        this.UpdateInnBuildingTradeRoleTime();
    }

    /// <summary>
    /// Returns without starting a drag while the guide mediator reports an operation guide view, so
    /// the map cannot be panned then.
    /// </summary>
    private void DragBtnPressDown(CButton source)
    {
        //新手引导时， 不可以进行拖拽地图操作
        if (MediatorManager.Ins.GetBaseMediator<GuideMediator>().GetCurGuideViewType() == EGuideViewType.operationGuide) {
            return;
        }

        this.isPressed = true;
        this.mousePosition = Input.mousePosition;
    }

    private void DragBtnPressUp(CButton source)
    {
        this.isPressed = false;
    }

    /// <summary>
    /// Finds the view whose building button was pressed. It acts only on a view that already has a
    /// bound buildingVo and stops after the first match.
    /// </summary>
    private void BuildingBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_building && kvp.Value.buildingVo != null) {
                //进行建造事件中
                if (kvp.Value.buildingVo.messageVo != null && BuildingData.Ins.IsBuildingContainBuildEvent(kvp.Value.buildingVo.messageVo.buildingid)) {
                    if (kvp.Value.buildingVo.messageVo.buildingid == 5) {
                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(1602));
                    }
                    return;
                }

                //引导时只可以点击官府与酒馆
                if (kvp.Key == 7 && (!GuideMgr.Ins.IsGuideComplete() && GuideMgr.Ins.CurGuideStep != 1007010)) {
                    break;
                }

                // The state is read from a fresh BuildingData lookup rather than from the view's
                // cached buildingVo.
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                switch (buildingVo.state) {
                    case EBuildingUIState.tip:
                        this.ShowTipPanel(buildingVo);
                        break;
                    case EBuildingUIState.canBuild:
                        //创建前判断消耗是否足够
                        int itemid = buildingVo.nextSubConfigVo.need_silver > 0 ? 1000002 : 1000004;
                        int costNum = buildingVo.nextSubConfigVo.need_silver > 0 ? buildingVo.nextSubConfigVo.need_silver : buildingVo.nextSubConfigVo.need_marble;
                        // The construction request is sent from the callback that
                        // CheckConsumeItemIsEnough receives, not directly here.
                        MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                        {
                            BuildingData.Ins.SendBuildingConstruction(buildingVo.id);
                        }, itemid, costNum);
                        break;
                    case EBuildingUIState.buildComplete:
                        // A completed pub-type building opens RecruitMediator. Every other
                        // completed building opens the info panel for its vo.
                        if (buildingVo.type == EBuildingType.pub) {
                            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                        } else {
                            MediatorManager.Ins.GetBaseMediator<BuildingInfoMediator>().ShowBuildingInfo(buildingVo);
                        }
                        break;
                    default:
                        break;
                }//建筑状态判断

                //如果打开铸坊 点击助手步骤数据
                if (kvp.Key == 15) {

                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ForgingWorkshop);
                } else if (kvp.Key == 18) {

                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GrandCouncil);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Extending takes priority over upgrading when both are possible. The upgrade path uses the
    /// same silver-or-marble item choice as construction.
    /// </summary>
    private void FastFunctionBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_fast_function) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                if (buildingVo.CanExtend()) {
                    //特殊操作
                    BuildingData.Ins.SendExtBuild(buildingVo.id);
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.TavernExtend);
                } else if (buildingVo.CanLevelUp()) {
                    //升级前判断消耗是否足够
                    int itemid = buildingVo.nextSubConfigVo.need_silver > 0 ? 1000002 : 1000004;
                    int costNum = buildingVo.nextSubConfigVo.need_silver > 0 ? buildingVo.nextSubConfigVo.need_silver : buildingVo.nextSubConfigVo.need_marble;
                    MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                    {
                        BuildingData.Ins.SendBuildingUpgrade(buildingVo.id);
                    }, itemid, costNum);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Sends a harvest request only when the building is complete and CanCollect returns true.
    /// Clicks in any other state are ignored.
    /// </summary>
    private void ProductBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_product) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                switch (buildingVo.state) {
                    case EBuildingUIState.buildComplete:
                        if (buildingVo.CanCollect()) {
                            BuildingData.Ins.SendHarvestProducts(buildingVo.id);//发包收取货物并显示
                        }
                        break;
                    default:
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Speed-up mode 0 is sent when at least one of item 1030501 is held. Otherwise mode 1 is sent
    /// after a cost confirmation in Const.ITEM_GOLD.
    /// </summary>
    private void AccelerateBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_accelerate) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                //判断是否有加速道具
                ItemVo itemVo = ItemData.Ins.GetItem(1030501);
                if (itemVo != null && itemVo.messageVo != null && itemVo.messageVo.itemNum > 0) {
                    //优先使用加速道具
                    BuildingData.Ins.SendBuildingConstructSpeedUp(buildingVo.id, 0);
                } else {
                    //消耗金锭立即完成
                    int goldNum = 0;
                    // The cost is tiered by remaining seconds, and the tiers join without jumps:
                    // 300 s costs 20, 720 s costs 37, 1800 s costs 73, 3600 s costs 118 and 7200 s
                    // costs 190. For example, 4000 s costs ceil(400 / 50 + 118) = 126, and 100 s
                    // costs ceil(6.67) = 7. A negative remaining time leaves the cost at 0.
                    float remainTime = buildingVo.messageVo.finishConstructRemainTime;
                    if (remainTime > 7200) {
                        goldNum = Mathf.CeilToInt((remainTime - 7200) / 60f + 190);
                    } else if (remainTime > 3600) {
                        goldNum = Mathf.CeilToInt((remainTime - 3600) / 50f + 118);
                    } else if (remainTime > 1800) {
                        goldNum = Mathf.CeilToInt((remainTime - 1800) / 40f + 73);
                    } else if (remainTime > 720) {
                        goldNum = Mathf.CeilToInt((remainTime - 720) / 30f + 37);
                    } else if (remainTime > 300) {
                        goldNum = Mathf.CeilToInt((remainTime - 300) / 25f + 20);
                    } else if (remainTime >= 0) {
                        goldNum = Mathf.CeilToInt((remainTime) / 15f);
                    }
                    //加速弹框判断点击加速
                    MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                    {
                        BuildingData.Ins.SendBuildingConstructSpeedUp(buildingVo.id, 1);
                    }, Const.ITEM_GOLD, goldNum, Language.GetTextByLanguageId(458, Const.GetColorString(goldNum + Language.GetTextByLanguageId(5), "fdc500")), Language.GetTextByLanguageId(459));
                }
                break;
            }
        }
    }

    private void ProcessEventBtnClick(CButton source)
    {
        // Config value 8602 is multiplied by 60 and added as seconds, so the config is read as
        // minutes. For example, 30 becomes 1800 seconds after startRefreshEventTime.
        float refreshBuildEventTimeSpan = Singleton<CurConfigManager>.Ins.GetCurConfigValue(8602) * 60;
        int deltaTime = WorldData.Ins.GetDeltaTime(BuildingData.Ins.buildEventInfo.startRefreshEventTime.AddSeconds(refreshBuildEventTimeSpan));
        // When GetDeltaTime returns zero or less for the end of that refresh window, tip 332 is
        // shown and no cancel request is sent for any building.
        if (deltaTime <= 0) {
            //显示文本332
            TipsConfigVo cvo621 = ConfigManager.Ins.Get<TipsConfigVo>(332);
            if (cvo621 != null)
                MediatorManager.Ins.OpenTipsMediator(cvo621.text);
            return;
        }

        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_process_event) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                //点击处理
                BuildingData.Ins.SendCancelBuildEvent(kvp.Key);
                if (kvp.Value.buildingEventArrow != null)
                    kvp.Value.buildingEventArrow.SetActive(false);
                break;
            }
        }
    }

    private void StopBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_stop) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                // The cancel request is sent only from the confirm callback of the two-button
                // popup, which shows text 460 and text 461.
                MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(460), () =>
                {
                    BuildingData.Ins.SendCancelConstruction(buildingVo.id);
                }, Language.GetTextByLanguageId(461));
                break;
            }
        }
    }

    private void ExtendBoardBtnClick(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in dicBuildingId_View) {
            if (source == kvp.Value.btn_extend_board) {
                BuildingVo buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
                MediatorManager.Ins.GetBaseMediator<BuildingExtendMediator>().Show(buildingVo);
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.TavernSign);
                break;
            }
        }
    }

    //--------------------------------------------------------------------------
    /**
     * 设置地图
     */
    public void SetMapScale(float scale)
    {
        // This does nothing before Init. It rescales the container only, so callers that need the
        // view to stay on a point must recompute mapOffset afterwards, as TweenScale and
        // FocusPosition do.
        if (!this.isInit) return;
        this.mapScale = scale;
        this.go_map_offset.tf.localScale = Vector3.one * this.mapScale;
    }

    public float GetMapScale()
    {
        return this.mapScale;
    }

    /**
     * 获取建筑当前位置
     */
    public Vector2 GetBuildingPosition(int buildingId)
    {
        // Returns the local position of the view's parent, which is the slot's place in unscaled
        // map units. It returns zero when the view is not initialised or the id has no view.
        if (!this.isInit) return Vector2.zero;
        if (this.dicBuildingId_View.ContainsKey(buildingId)) {
            ComponentBuildingView view = this.dicBuildingId_View[buildingId];
            if (view != null) {
                return view.go.transform.parent.localPosition;
            }
        }
        return Vector2.zero;
    }

    /**
     * 聚焦某个建筑
     */
    public void TweenScale(int buildingId)
    {
        Vector2 focusPosition = this.GetBuildingPosition(buildingId);
        // Zooms from 0.35 to 0.75 over 3 seconds while keeping the building centred.
        this.TweenScale(focusPosition, 0.35f, 0.75f, 3f);
    }

    private void TweenScale(Vector2 focusPosition, float scaleFrom, float scaleTo, float duration)
    {
        if (!this.isInit) return;

        // The getter returns the fixed scaleFrom, so the tween always starts at that scale rather
        // than the current mapScale.
        this.focusTweener = DOTween.To(() => { return scaleFrom; },
             x =>
             {
                 this.SetMapScale(x);
                 //更新偏移量
                 this.mapOffset = focusPosition * this.mapScale - this.viewSize / 2;
                 this.mapOffset = MapManager.CorrectMapOffset(this.mapOffset, this.mapSize * this.mapScale, this.viewSize);
                 this.go_map_offset.Position = -this.mapOffset;
             },
             scaleTo, duration);
        this.focusTweener.SetEase(Ease.OutCubic);
        this.focusTweener.PlayForward();
    }

    /**
     * 聚焦某个建筑
     */
    public void FocusPosition(int buildingId, TweenCallback callback = null, bool smooth = true)
    {
        Vector2 focusPosition = this.GetBuildingPosition(buildingId);
        this.FocusPosition(focusPosition, callback, smooth);
    }

    private void FocusPosition(Vector2 focusPosition, TweenCallback callback, bool smooth)
    {
        if (!this.isInit) return;

        // Centres the target in the 1280 by 720 view. The scaled position minus half the view size
        // is the offset that puts the point at the view's middle.
        Vector2 targetOffset = focusPosition * this.mapScale - this.viewSize / 2;
        targetOffset = MapManager.CorrectMapOffset(targetOffset, this.mapSize * this.mapScale, this.viewSize);
        // Small moves of 20 units or less snap instead of animating, even when smooth is
        // requested. The callback then runs synchronously.
        if (smooth && (targetOffset - this.mapOffset).magnitude > 20f) {
            this.focusTweener = DOTween.To(() => { return this.mapOffset; },
                 x =>
                 {
                     this.mapOffset = x;
                     this.go_map_offset.Position = -this.mapOffset;
                 },
                 targetOffset, 1f);
            this.focusTweener.SetEase(Ease.OutCubic);
            // The callback is attached to the tween's completion, so it fires only after the
            // one-second pan ends.
            this.focusTweener.OnComplete(callback);
            this.focusTweener.PlayForward();
        } else {
            this.mapOffset = targetOffset;
            this.go_map_offset.Position = -this.mapOffset;
            if (callback != null) callback();
        }
    }

    /**
     * 显示建筑箭头
     */
    public void ShowArrowEffect(int buildingId)
    {
        // Hides every cached event arrow first, so at most one building shows an event arrow after
        // this call.
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (kvp.Value.buildingEventArrow != null)
                kvp.Value.buildingEventArrow.SetActive(false);
        }
        if (dicBuildingId_View.ContainsKey(buildingId)) {
            ComponentBuildingView buildingView = dicBuildingId_View[buildingId];
            BuildingVo buildingVo = BuildingData.Ins.GetBuilding(buildingId);
            // An unhandled event with a non-zero eventId gets the event-processing arrow. It is
            // created once, stored on the view for reuse, and the method returns early.
            if (buildingVo != null && buildingVo.messageVo != null && buildingVo.messageVo.eventId != 0 && (!buildingVo.messageVo.isEventDispose)) {

                if (buildingView != null) {
                    if (buildingView.buildingEventArrow == null) {
                        //箭头
                        buildingView.buildingEventArrow = Singleton<EffectManager>.Ins.PlayUiEffect("jiantou", buildingView.go_process_event_arrow_effect.tf, buildingView.btn_process_event.GetWidget(), 5f);
                        if (buildingView.buildingEventArrow!=null) {
                            buildingView.buildingEventArrow.SetActive(true);
                        }
                    } else {
                        buildingView.buildingEventArrow.SetActive(true);
                    }
                }
                return;
            }

            // Without a pending event, the anchor is chosen by state: the build arrow for
            // canBuild, the fast-function arrow when it can level up, and the accelerate arrow
            // otherwise. These arrows are not stored on the view.
            if (buildingView.buildingVo.state == EBuildingUIState.canBuild) {
                Singleton<EffectManager>.Ins.PlayUiEffect("jiantou", buildingView.go_building_arrow_effect.tf, buildingView.btn_fast_function.GetWidget(), 3f);

            } else if (buildingView.buildingVo.CanLevelUp()) {
                Singleton<EffectManager>.Ins.PlayUiEffect("jiantou", buildingView.go_fast_function_arrow_effect.tf, buildingView.btn_fast_function.GetWidget(), 3f);

            } else {
                Singleton<EffectManager>.Ins.PlayUiEffect("jiantou", buildingView.go_acclerate_arrow_effect.tf, buildingView.btn_fast_function.GetWidget(), 3f);
            }
        }
    }

    /// <summary>
    /// Builds the popup body from heading 462, the building's build_effect, heading 463, then one
    /// line per prerequisite in dicBuildingId_Level.
    /// </summary>
    private void ShowTipPanel(BuildingVo buildingVo)
    {
        StringBuilder content = new StringBuilder();
        content.Append("\n" + Language.GetTextByLanguageId(462) + "\n");
        content.Append(buildingVo.configVo.build_effect + "。\n");
        content.Append("\n" + Language.GetTextByLanguageId(463) + "\n");
        foreach (KeyValuePair<int, int> kvp in buildingVo.configVo.dicBuildingId_Level) {
            BuildingVo vo = BuildingData.Ins.GetBuilding(kvp.Key);
            // A prerequisite below its required level is written in [FF0000] and a met one in
            // [00FF00]. For example, current level 2 against a required 3 is shown in the first
            // colour.
            if (vo.level < kvp.Value) {
                content.Append(vo.configVo.name + "([FF0000]" + Language.GetTextByLanguageId(464, vo.level, kvp.Value) + ")\n");
            } else {
                content.Append(vo.configVo.name + "([00FF00]" + Language.GetTextByLanguageId(464, vo.level, kvp.Value) + ")\n");
            }
        }

        MediatorManager.Ins.OpenPopUpMediatorOne(content.ToString(), null, string.Empty, buildingVo.configVo.name);
    }

    private void UpdateItem(int itemId)
    {
        // Only changes to item 1030501 trigger a refresh, and only views in the building or
        // upgrading state are updated.
        if (itemId == 1030501) {
            foreach (ComponentBuildingView view in this.dicBuildingId_View.Values) {
                if (view.buildingVo.state == EBuildingUIState.building
                    || view.buildingVo.state == EBuildingUIState.upgrading) {
                    view.UpdateInfo();
                }
            }
        }
    }

    private void UpdateBuildingInfo(int buildingId)
    {
        // Indexes the dictionary directly, so the changed building id must have a view. The
        // fast-function buttons are refreshed because build counts may have changed.
        this.dicBuildingId_View[buildingId].UpdateInfo();
        this.RefreshFastFunction();
    }

    private void UpdateRoleLevel()
    {
        this.RefreshBuildingInfo();
        this.RefreshFastFunction();
    }

    private void RefreshBuildingInfo()
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            ComponentBuildingView view = kvp.Value;
            // Rebinds each view to the current BuildingData entry. The vo recalculates its own
            // info before the view redraws from it.
            view.buildingVo = BuildingData.Ins.GetBuilding(kvp.Key);
            view.buildingVo.UpdateInfo();
            view.UpdateInfo();
        }
    }

    private void RefreshFastFunction()
    {
        // Read once before the loop. A level-up button is shown only while this count is below the
        // role's maxBuildCount.
        int curBuildCount = BuildingData.Ins.GetCurBuildCount();
        foreach (ComponentBuildingView view in this.dicBuildingId_View.Values) {
            if (view.buildingVo != null && view.buildingVo.messageVo != null) {
                // The extend sprite takes priority over upgrade. Both are hidden while the
                // building has a build event in progress.
                if (view.buildingVo.CanExtend()) {
                    view.btn_fast_function.SetActive(true &&
                                                    !BuildingData.Ins.IsBuildingContainBuildEvent(view.buildingVo.messageVo.buildingid)
                                                    );
                    view.btn_fast_function.SetSpriteName("icon_zc_0008_01");
                } else if (view.buildingVo.CanLevelUp() && curBuildCount < RoleData.Ins.GetCurRole().maxBuildCount) {
                    view.btn_fast_function.SetActive(true &&
                                                     !BuildingData.Ins.IsBuildingContainBuildEvent(view.buildingVo.messageVo.buildingid)
                                                     );
                    view.btn_fast_function.SetSpriteName("icon_zc_0007_01");
                } else {
                    view.btn_fast_function.SetActive(false);
                }
                // The grid is repositioned after visibility changes so the remaining function
                // buttons close any gaps.
                view.grid_function_buttons.Reposition();
            }
        }
    }

    private void UpdateBuildingProgress(float deltaTime)
    {
        // Hides every timer bar first, then re-enables it only for building or upgrading entries
        // that have no active build event.
        List<BuildingVo> list = BuildingData.Ins.GetBuildingList();
        for (int i = 0; i < list.Count; i++) {
            BuildingVo vo = list[i];
            ComponentBuildingView buildingView = this.dicBuildingId_View[vo.id];
            buildingView.pb_time.SetActive(false);
            switch (vo.state) {
                case EBuildingUIState.building:
                case EBuildingUIState.upgrading:
                    //建造事件进行中时 不显示倒计时进度条
                    buildingView.pb_time.SetActive(!BuildingData.Ins.IsBuildingContainBuildEvent(vo.messageVo.buildingid) &&
                                                   true);
                    //显示时间和进度条  以及 设置辅助队列图标
                    if (vo.messageVo != null) {
                        buildingView.sp_assistant_icon.SetActive(vo.messageVo.isAuto);
                    }
                    // One is added after truncating the remaining time, so 0.4 s shows as 1 rather
                    // than 0.
                    buildingView.lbl_time.Text = GameUtil.GetTimeString((int)vo.messageVo.finishConstructRemainTime + 1);
                    if (vo.nextSubConfigVo != null && vo.nextSubConfigVo.time > 0) {
                        // The bar fills as time passes. For example, 150 s remaining of a 600 s
                        // step gives 1 - 0.25 = 0.75. The time > 0 guard avoids dividing by zero.
                        float value = (1f - (vo.messageVo.finishConstructRemainTime / vo.nextSubConfigVo.time));
                        buildingView.pb_time.SetValue(value);
                    }
                    break;
            }
        }
    }

    private void UpdateBuildingEventProgress(float daltaTime)
    {
        List<BuildingVo> list = BuildingData.Ins.GetBuildingList();
        for (int i = 0; i < list.Count; i++) {
            BuildingVo vo = list[i];
            ComponentBuildingView buildingView = this.dicBuildingId_View[vo.id];

            // Shows the event countdown only for an undisposed event with a non-zero id and a
            // positive configured eventtime.
            if (vo != null && vo.messageVo != null && vo.buildEventConfigVo != null && !vo.messageVo.isEventDispose && vo.messageVo.eventId != 0 && vo.buildEventConfigVo.eventtime > 0) {
                // The countdown runs to triggerEventTime plus eventtime seconds. Zero or less
                // hides the bar and the begin effect.
                int deltaTime = WorldData.Ins.GetDeltaTime(vo.messageVo.triggerEventTime.AddSeconds(vo.buildEventConfigVo.eventtime));
                if (deltaTime <= 0) {
                    deltaTime = 0;
                    buildingView.pb_build_event.SetActive(false);
                    if (buildingView.buildingEventBeginEffect != null)
                        buildingView.buildingEventBeginEffect.SetActive(false);
                } else {

                    //设置事件开始特效
                    string effectBegin = BuildingData.Ins.GetBuildingEventBeginEffect(vo);
                    if (!string.IsNullOrEmpty(effectBegin)) {
                        // The begin effect is created once per view and cached. Its position is
                        // reapplied every frame while the event runs.
                        if (buildingView.buildingEventBeginEffect == null) {

                            buildingView.buildingEventBeginEffect = Singleton<EffectManager>.Ins.PlayUiEffect(effectBegin, buildingView.go_building_event_begin_effect.tf, buildingView.btn_building.GetWidget());
                            buildingView.buildingEventBeginEffect.SetActive(true);
                        } else {
                            buildingView.buildingEventBeginEffect.SetActive(true);
                        }
                        BuildingData.Ins.SetBeginEventEffectPosition(effectBegin, buildingView.go_building_event_begin_effect.tf);
                    }//end 设置事件开始特效

                    buildingView.lbl_build_event_left_time.Text = GameUtil.GetTimeString(deltaTime);
                    // This bar drains rather than fills. For example, 120 s left of a 300 s event
                    // gives 0.4.
                    float value = (float)deltaTime / vo.buildEventConfigVo.eventtime;
                    buildingView.pb_build_event.SetValue(value);
                    buildingView.pb_build_event.SetActive(true);
                    //更新事件箭头
                    if (vo.buildEventConfigVo.eventview == 1 || vo.buildEventConfigVo.eventview == 2) {
                        buildingView.spr_building_output_arrow.SetSpriteName(string.Format("ui_ty_0055_0{0}", vo.buildEventConfigVo.eventview.ToString()));

                        if (!buildingView.spr_building_output_arrow.GetActive()) {
                            buildingView.spr_building_output_arrow.SetActive(true);
                        }
                    }
                }
            } else {
                buildingView.pb_build_event.SetActive(false);
                if (buildingView.buildingEventBeginEffect != null)
                    buildingView.buildingEventBeginEffect.SetActive(false);
                if (buildingView.spr_building_output_arrow.GetActive()) {
                    buildingView.spr_building_output_arrow.SetActive(false);
                }
            }
        }
    }

    //显示事件处理完成之后的效果
    private void UpdateBuildingEventDoneEffect(float daltaTime)
    {
        List<BuildingVo> list = BuildingData.Ins.GetBuildingList();
        for (int i = 0; i < list.Count; i++) {
            BuildingVo vo = list[i];
            ComponentBuildingView buildingView = this.dicBuildingId_View[vo.id];

            // The done effect shows when the event is disposed, BuildingData allows the done
            // effect and eventdonetime is positive. In any other case a cached effect is hidden.
            if (vo != null && buildingView != null && vo.messageVo != null && vo.buildEventConfigVo != null && BuildingData.Ins.IsShowBuildingDoneEventEffect(vo) && vo.messageVo.isEventDispose && vo.buildEventConfigVo.eventdonetime > 0) {
                string effectEnd = BuildingData.Ins.GetBuildingEventDoneEffect(vo);
                if (!string.IsNullOrEmpty(effectEnd)) {
                    if (buildingView.buildingEventDoneEffect == null) {
                        buildingView.buildingEventDoneEffect = Singleton<EffectManager>.Ins.PlayUiEffect(effectEnd, buildingView.go_building_event_done_effect.tf, buildingView.btn_building.GetWidget());
                        buildingView.buildingEventDoneEffect.SetActive(true);
                    } else {
                        buildingView.buildingEventDoneEffect.SetActive(true);
                    }
                    BuildingData.Ins.SetDoneEventEffectPosition(effectEnd, buildingView.go_building_event_done_effect.tf);
                }
            } else if (buildingView.buildingEventDoneEffect != null) {
                buildingView.buildingEventDoneEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each view recomputes its own product display. Open calls this directly and Update calls it
    /// every five seconds.
    /// </summary>
    private void RefreshProduct()
    {
        foreach (ComponentBuildingView view in this.dicBuildingId_View.Values) {
            view.RefreshProduct();
        }
    }

    /**
     * 建筑升级成功
     */
    private void BuildingLevelUpSuccess(int buildingid)
    {
        // The sound plays even when the id has no view. Only the effect depends on the view
        // existing.
        SoundManager.Ins.sePlayer.PlaySE("ui_jianzaojieshu");

        //建筑升级成功特效
        if (this.dicBuildingId_View.ContainsKey(buildingid)) {
            ComponentBuildingView view = this.dicBuildingId_View[buildingid];
            Singleton<EffectManager>.Ins.PlayUiEffect("jianzhushengji_01", view.go_building_lvlup_effect.tf, view.go_building_lvlup_effect.GetWidget(), 2f);
        }
    }

    /**
     * 建筑扩建成功
     */
    public void BuildingExtendSuccess(int buildingid)
    {
        if (this.dicBuildingId_View.ContainsKey(buildingid)) {
            ComponentBuildingView view = this.dicBuildingId_View[buildingid];
            Singleton<EffectManager>.Ins.PlayUiEffect("jianzhukuojian_02", view.go_building_extend_effect.tf, view.btn_fast_function.GetWidget(), 2f);
        }
    }
    #region 酒馆交易
    /// <summary>
    /// Returns the view's position as computed by AssistantMgr.GetGoPos, or zero when the id has no
    /// view.
    /// </summary>
    public Vector2 GetBuildPos(int buildID)
    {
        Vector2 position = Vector2.zero;
        if (dicBuildingId_View.ContainsKey(buildID)) {
            position = AssistantMgr.Ins.GetGoPos(dicBuildingId_View[buildID].go.transform);
        }
        return position;
    }

    public Vector2 GetBtnFastFunctionPos(int buildID)
    {
        if (dicBuildingId_View.ContainsKey(buildID)) {
            return dicBuildingId_View[buildID].BtnFastFunctionPos;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Returns false for an unknown id, so a missing view reads the same as a hidden button.
    /// </summary>
    public bool IsBtnFastFunctionActive(int buildID)
    {
        if (dicBuildingId_View.ContainsKey(buildID)) {
            return dicBuildingId_View[buildID].btn_fast_function.GetActive();
        }
        return false;
    }

    public Vector2 GetTavernExtendPos()
    {
        if (dicBuildingId_View.ContainsKey(9)) {
            return dicBuildingId_View[9].BtnExtendPos;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Does nothing while a trade is already running. Otherwise it asks for confirmation, and
    /// SureOrder sends the start request.
    /// </summary>
    private void BtnClickTradeRole(CButton source)
    {
        foreach (KeyValuePair<int, ComponentBuildingView> kvp in this.dicBuildingId_View) {
            if (source == kvp.Value.btn_tradeRole) {
                if (TradeData.Ins.myTradeQueueMessageVo.isTrading) {
                    return;
                } else {
                    MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(465), SureOrder, CanelOder, Language.GetTextByLanguageId(1));
                }
                break;
            }
        }

    }

    private void SureOrder()
    {
        TradeData.Ins.SendStartTradeReq();
    }

    private void CanelOder()
    {
        MediatorManager.Ins.GetBaseMediator<PopUpMediator>().Close();
    }

    /// <summary>
    /// Refreshes the trade UI on view 12, then the speed-up display on views 1 to 4 when they
    /// exist.
    /// </summary>
    private void RefreshInnBuildingTradeRoleUI()
    {
        if (dicBuildingId_View.ContainsKey(12)) {

            dicBuildingId_View[12].RefreshTradeRoleUI();
        }
        //酒馆界面 就无法刷新 酒馆界面对应的建筑，所以必须要刷新了某些建筑
        for (int i = 1; i <= 4; i++) {
            if (dicBuildingId_View.ContainsKey(i)) {
                dicBuildingId_View[i].RefreshSliverSpeedUp();
            }
        }
    }

    /// <summary>
    /// When the queue size is zero or less, the trade widget shows only while a trade runs with
    /// time left, as a countdown. When the size is positive, the widget stays visible and shows
    /// either the countdown or the queue UI once the trade has ended or is not trading.
    /// </summary>
    private void UpdateInnBuildingTradeRoleTime()
    {
        if (TradeData.Ins.myTradeQueueMessageVo != null && dicBuildingId_View.ContainsKey(12)) {
            if (TradeData.Ins.myTradeQueueMessageVo.size <= 0) {
                if (TradeData.Ins.myTradeQueueMessageVo.isTrading) {
                    // A remaining time of exactly zero still counts as running and shows the
                    // countdown. Only negative values switch to the ended branch.
                    int deltaTime = WorldData.Ins.GetDeltaTime(TradeData.Ins.myTradeQueueMessageVo.endTime);
                    if (deltaTime >= 0) {
                        dicBuildingId_View[12].ShowTrade(true);
                        dicBuildingId_View[12].lbl_tradeNum.Text = Const.GetColorString(GameUtil.GetTimeStringFilterHour(deltaTime), "fdc500");
                    } else {
                        dicBuildingId_View[12].ShowTrade(false);
                    }

                } else {
                    dicBuildingId_View[12].ShowTrade(false);
                }

            } else {
                dicBuildingId_View[12].ShowTrade(true);
                if (TradeData.Ins.myTradeQueueMessageVo.isTrading) {
                    int deltaTime = WorldData.Ins.GetDeltaTime(TradeData.Ins.myTradeQueueMessageVo.endTime);
                    if (deltaTime >= 0) {
                        dicBuildingId_View[12].lbl_tradeNum.Text = Const.GetColorString(GameUtil.GetTimeStringFilterHour(deltaTime), "fdc500");
                    } else {
                        dicBuildingId_View[12].RefreshTradeQueueUI();
                    }
                } else {
                    dicBuildingId_View[12].RefreshTradeQueueUI();
                }
            }
        }
    }
    #endregion
    //--------------------------------------------------------------------------
}
