/*
 * Drives a building-technology panel and models per-building view data. The mediator loads its
 * prefab, binds labels and buttons in Init, and on first open fills a scroll panel with one item
 * view per military technology entry, indexed by that entry's type; it also subscribes its refresh
 * method to the data's change delegate, so both Open and data changes redraw the point label and
 * every item. Each item view looks up its display config by the entry's id. BuildingVo combines a
 * building's static config with the optional server message to derive maximum levels, UI state,
 * per-level configs, pending output, eligibility checks and coloured attribute lines. Its
 * constructor leaves level, state and the per-level configs unset, so UpdateInfo must run before
 * anything reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 建筑科技界面Mediator
/// </summary>
public class BuildingTechnologyMediator : BaseMediator
{
    /// <summary>
    /// Bound in GetCom from the loaded panel; each field stays null until Init has run.
    /// </summary>
    private CButton btn_close; //关闭按钮

    private CLabel lbl_technology_point; //城防科技点标签
    private CButton btn_technology_reset; //重置按钮
    private CScrollPanel spl_technology; //城防科技滚动面板

    /// <summary>
    /// Static caption labels whose text InitDefault fills from language ids.
    /// </summary>
    private CLabel lbl_d_title;
    private CLabel lbl_d_reset;

    /// <summary>
    /// Dictionary《体系类型,建筑科技负责件视图》
    /// </summary>
    private readonly Dictionary<int, ComponentBuildingTechnologyView> dicTechType_View =
        new Dictionary<int, ComponentBuildingTechnologyView>();

    /// <summary>
    /// 加载面板物体
    /// </summary>
    public override void LoadWin()
    {
        // Must run before Init, because GetCom reads every component from the panel this prefab
        // creates.
        LoadWinPrefab("panel/slg/building/technology/panel_building_technology");
    }

    /// <summary>
    /// 获取组件
    /// </summary>
    protected override void GetCom()
    {
        // Each lookup uses a "(Kind)name" path into the prefab; if a name does not match, the cast
        // yields null and later use of that field fails.
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_technology_point = panel.GetCom("(Label)lbl_technology_point") as CLabel;
        btn_technology_reset = panel.GetCom("(Button)btn_technology_reset") as CButton;
        spl_technology = panel.GetCom("(ScrollPanel)spl_technology") as CScrollPanel;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_reset = panel.GetCom("(Label)lbl_d_reset") as CLabel;
    }

    /// <summary>
    /// Mediator的初始化
    /// </summary>
    protected override void Init()
    {
        // Components are fetched first because InitDefault and the click bindings below
        // dereference them.
        GetCom();
        SetFix(18);
        InitDefault();
        btn_close.SetClickDelegate(Close);
        btn_technology_reset.SetClickDelegate(TechnologyResetBtnClick);
    }

    /// <summary>
    /// 根据游戏默认设置,设置各组件信息
    /// </summary>
    private void InitDefault()
    {
        // Texts come from fixed language ids, so changing the captions means editing the language
        // table rather than this code.
        lbl_d_title.Text = Language.GetTextByLanguageId(712);
        lbl_d_reset.Text = Language.GetTextByLanguageId(713);
    }

    /// <summary>
    /// MediatorManager的mediatorDispatch第一次成功open之后调用此方法,用于初始化
    /// </summary>
    protected override void FirstOpen()
    {
        // Clearing first keeps Add below from hitting keys left over from an earlier build of the
        // list.
        dicTechType_View.Clear();
        // From here on, any change the data object reports through this delegate calls
        // UpdateBuildingTechnology, which reuses the views built below.
        BuildingTechnologyData.Ins.updateMilitaryTechnologyDelegate += UpdateBuildingTechnology;
        //刷新军事科技滚动面板
        spl_technology.ClearItem();
        // One item per technology entry, in the order the data object returns them.
        foreach (var technologyVo in BuildingTechnologyData.Ins.GetMilitaryTechnologyVoList())
        {
            // Every item's button is bound to the shared TechnologyBtnClick, which later works out
            // which item was pressed by comparing button references.
            var view = spl_technology.AddItem<ComponentBuildingTechnologyView>();
            view.technologyVo = technologyVo;
            view.btn_technology.SetClickDelegate(TechnologyBtnClick);
            view.UpdateData();
            // The dictionary is keyed by technology type, so two entries of the same type would
            // make Dictionary.Add throw ArgumentException.
            dicTechType_View.Add(technologyVo.type, view);
        }
        // Lays out the items once after all of them have been added.
        spl_technology.Reposition(true);
    }

    /// <summary>
    /// 打开面板除初始化之外的操作
    /// </summary>
    public override void Open()
    {
        // The refresh runs on every open, not only the first, so values changed while the panel
        // was hidden are shown again.
        base.Open();
        UpdateBuildingTechnology();
    }

    /// <summary>
    /// 建筑科技点击回调函数
    /// </summary>
    /// <param name="source">CButton.</param>
    private void TechnologyBtnClick(CButton source)
    {
        // Linear search over the item views, matching the pressed button by reference; the first
        // match opens the detail panel and stops the loop.
        foreach (var view in dicTechType_View.Values)
        {
            if (source == view.btn_technology)
            {
                // The detail mediator receives only the technology type, not the entry itself.
                MediatorManager.Ins.GetBaseMediator<BuildingTechnologyInfoMediator>()
                    .Show(view.technologyVo.type);
                break;
            }
        }
    }

    /// <summary>
    /// 建筑科技重置点击回调函数
    /// </summary>
    /// <param name="source">CButton.</param>
    private void TechnologyResetBtnClick(CButton source)
    {
        // Tip config 4 supplies the confirmation text; if that config is missing, the click does
        // nothing.
        var vo = ConfigManager.Ins.Get<TipsConfigVo>(4);
        if (vo != null)
        {
            // Opens a two-choice popup; the reset request is sent only from the confirm callback,
            // never directly by the click.
            MediatorManager.Ins.OpenPopUpMediatorTwo(vo.text,
                () =>
                {
                    //发送建筑科技重置消息
                    BuildingTechnologyData.Ins.SendResetTechnology();
                }, Language.GetTextByLanguageId(731));
        }
    }

    /// <summary>
    /// 刷新建筑科技数据面板
    /// </summary>
    private void UpdateBuildingTechnology()
    {
        // Shows 0 when no current role exists yet, rather than reading a field from null.
        var point = 0;
        if (RoleData.Ins.GetCurRole() != null)
        {
            point = RoleData.Ins.GetCurRole().technologyPoint;
        }
        lbl_technology_point.Text = point.ToString();
        //刷新军事科技滚动面板
        foreach (var technologyVo in BuildingTechnologyData.Ins.GetMilitaryTechnologyVoList())
        {
            // Relies on the list holding the same types that FirstOpen put into the dictionary;
            // indexing a type that is not present throws KeyNotFoundException.
            var view = dicTechType_View[technologyVo.type];
            // The fresh entry replaces the view's old reference before UpdateData, so the view
            // draws current values.
            view.technologyVo = technologyVo;
            view.UpdateData();
        }
    }
}


/// <summary>
/// 建筑科技Item视图
/// 用于继承
/// </summary>
public class ComponentBuildingTechnologyView : BaseComponentView
{
    //组件部分
    public CButton btn_technology; //科技按钮
    /// <summary>
    /// Icon whose tint marks whether the technology is unlocked.
    /// </summary>
    public CSprite sp_technology_image; //科技图片
    public CLabel lbl_technology_name; //科技名称
    /// <summary>
    /// Written only while the technology is unlocked; for a locked one it keeps whatever text it
    /// already had.
    /// </summary>
    public CLabel lbl_technology_level; //科技等级

    //数据部分
    public MilitaryTechnologyVo technologyVo; //军事科技VO

    /// <summary>
    /// 获取组件
    /// </summary>
    protected override void GetCom()
    {
        // Fields are public so the mediator can bind btn_technology's click handler after creating
        // the item.
        btn_technology = panel.GetCom("(Button)btn_technology") as CButton;
        sp_technology_image = panel.GetCom("(Sprite)sp_technology_image") as CSprite;
        lbl_technology_name = panel.GetCom("(Label)lbl_technology_name") as CLabel;
        lbl_technology_level = panel.GetCom("(Label)lbl_technology_level") as CLabel;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public override void UpdateData()
    {
        // With no entry assigned, or no config for its id, the view is left unchanged.
        if (technologyVo != null)
        {
            // Static display data (name, icon) is looked up by the entry's id, whereas the
            // mediator indexes views by the entry's type.
            var vo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(technologyVo.id);
            if (vo != null)
            {
                lbl_technology_name.Text = vo.name;
                sp_technology_image.SetSpriteName(vo.icon);
                // The tint uses isUnlock as it stands before CheckUnlock runs below, and the level
                // label uses the value after it.
                if (technologyVo.isUnlock)
                {
                    sp_technology_image.SetSpriteColor(Color.white);
                }
                else
                {
                    sp_technology_image.SetSpriteColor(Color.gray);
                }

                technologyVo.CheckUnlock();
                if (technologyVo.isUnlock)
                {
                    // Shows "level/maxLevel", for example "3/10", wrapped in a colour by
                    // Const.GetColorString.
                    lbl_technology_level.Text = Const.GetColorString(technologyVo.level + "/" + technologyVo.maxLevel,
                        "bebeb7");
                }
            }
        }
    }
}


/// <summary>
/// 建筑视图数据类
/// </summary>
public class BuildingVo
{
    /// <summary> 建筑编号(角色身上的唯一标识,如城墙,城门,议事厅等) </summary>
    public int id;

    /// <summary>
    /// 建筑配置Vo 
    /// </summary>
    public BuildingConfigVo configVo;

    /// <summary>
    /// 建筑信息Vo,角色身上有则不为null
    /// </summary>
    public BuildingMessageVo messageVo;

    /// <summary> 建筑类型(玩家视角,可有多个重复建筑供玩家建造,数值与id一样) </summary>
    public EBuildingType type;

    /// <summary> 最大建筑等级 </summary>
    public int maxLevel;

    /// <summary> 最大建筑扩建/科技等级 </summary>
    public int maxExtendLevel;

    /// <summary> UI状态 </summary>
    public EBuildingUIState state;

    /// <summary> 建筑等级(没有拥有状态则为0) </summary>
    public int level;

    /// <summary> 建筑扩建/科技等级(没有拥有状态则为0) </summary>
    public int extLevel;

    /// <summary>
    /// 当前建筑子配置Vo 
    /// </summary>
    public BuildingSubConfigVo currentSubConfigVo;

    /// <summary>
    /// 下一等级建筑子配置Vo 
    /// </summary>
    public BuildingSubConfigVo nextSubConfigVo;

    /// <summary> 上一次收取资源Product产出的时间 </summary>
    public DateTime lastCollectTime;

    /// <summary> 收取系统自动离线产出资源的时间间隔 </summary>
    private const int COLLECT_INTERVAL = 20;

    /// <summary>
    /// Event config for the message's eventId; set in the constructor and refreshed by UpdateInfo,
    /// and left null while there is no message.
    /// </summary>
    public BuildEventConfigVo buildEventConfigVo;

    /// <summary>
    /// buildingMessageVo may be null for a building the role does not yet have; the id, however,
    /// must exist in the building config, because configVo.technologyList is read unconditionally.
    /// </summary>
    public BuildingVo(int buildingId, BuildingMessageVo buildingMessageVo)
    {
        id = buildingId;
        configVo = ConfigManager.Ins.Get<BuildingConfigVo>(buildingId);
        messageVo = buildingMessageVo;
        // The enum value is the id itself, so the id-based checks in the rest of this class depend
        // on the id and enum numbering staying aligned.
        type = (EBuildingType) buildingId;
        maxLevel = GetMaxLevel();
        // The maximum extend level equals the number of technology ids listed for the building,
        // for example 3 entries giving 3.
        maxExtendLevel = configVo.technologyList.Count;
        if (messageVo != null)
        {
            buildEventConfigVo = ConfigManager.Ins.Get<BuildEventConfigVo>(messageVo.eventId);
        }
    }

    /// <summary>
    /// 获取该建筑的最大等级
    /// </summary>
    /// <returns></returns>
    private int GetMaxLevel()
    {
        // The maximum level is the row count of the config table for this building family,
        // assuming one row per level; types that match no branch get 1.
        if (type == EBuildingType.market_01 ||
            type == EBuildingType.market_02 ||
            type == EBuildingType.market_03 ||
            type == EBuildingType.market_04 ||
            type == EBuildingType.farm_01 ||
            type == EBuildingType.farm_02 ||
            type == EBuildingType.farm_03 ||
            type == EBuildingType.farm_04)
        {
            return ConfigManager.Ins.GetList<BuildingMarketFarmConfigVo>().Count;
        }
        else if (type == EBuildingType.pub)
        {
            return ConfigManager.Ins.GetList<BuildingPubConfigVo>().Count;
        }
        else if (type == EBuildingType.warehouse_food ||
                 type == EBuildingType.warehouse_money)
        {
            return ConfigManager.Ins.GetList<BuildingWarehouseConfigVo>().Count;
        }
        else if (type == EBuildingType.inn)
        {
            return ConfigManager.Ins.GetList<BuildingInnConfigVo>().Count;
        }
        else if (type == EBuildingType.department)
        {
            return ConfigManager.Ins.GetList<BuildingDepartmentConfigVo>().Count;
        }
        else if (type == EBuildingType.banquet)
        {
            return ConfigManager.Ins.GetList<BuildingBanquetConfigVo>().Count;
        }
        else if (type == EBuildingType.forging)
        {
            return ConfigManager.Ins.GetList<BuildingForgingConfigVo>().Count;
        }
        else if (type == EBuildingType.firm)
        {
            return ConfigManager.Ins.GetList<BuildingFirmConfigVo>().Count;
        }
        else if (type == EBuildingType.stele)
        {
            return ConfigManager.Ins.GetList<BuildingSteleConfigVo>().Count;
        }
        else if (type == EBuildingType.army)
        {
            return ConfigManager.Ins.GetList<BuildingArmyConfigVo>().Count;
        }
        else if (type == EBuildingType.military)
        {
            return ConfigManager.Ins.GetList<BuildingMilitaryConfigVo>().Count;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 更新建筑视图数据
    /// </summary>
    public void UpdateInfo()
    {
        // Without a message, level and extLevel keep their previous values, which start at 0.
        if (messageVo != null)
        {
            level = messageVo.level;
            extLevel = messageVo.extLevel;
            buildEventConfigVo = ConfigManager.Ins.Get<BuildEventConfigVo>(messageVo.eventId);
        }
        // Must come after level is updated, because both the state and the sub-config lookups read
        // it.
        state = GetBuildingState();
        currentSubConfigVo = GetSubConfigVo(level);
        // At the top level this lookup may find no row, and a null nextSubConfigVo is what
        // GetAttributeList uses to hide the "next" column and the upgrade-cost lines.
        nextSubConfigVo = GetSubConfigVo(level + 1);
    }

    /// <summary>
    /// 获取建筑状态
    /// </summary>
    /// <returns></returns>
    private EBuildingUIState GetBuildingState()
    {
        if (messageVo != null)
        {
            // constructState 1 means building and 3 means upgrading; any other value falls through
            // to the level-based checks.
            if (messageVo.constructState == 1) //建筑建造中
            {
                return EBuildingUIState.building;
            }
            else if (messageVo.constructState == 3)
            {
                return EBuildingUIState.upgrading;
            }
        }
        //以下的constructState为finish
        if (level == 0)
        {
            // For an unbuilt building, canBuild wins over tip, and tip over none.
            if (CanBuild())
            {
                return EBuildingUIState.canBuild;
            }
            else if (IsTip())
            {
                return EBuildingUIState.tip;
            }
            else
            {
                // The assignment to state inside the return has the same effect that UpdateInfo's
                // own assignment has afterwards.
                return state = EBuildingUIState.none;
            }
        }
        else
        {
            // Any owned building (level above 0) that is not under construction counts as
            // complete.
            return state = EBuildingUIState.buildComplete; //建筑已建成
        }
    }

    /// <summary>
    /// 判断是否拥有建造条件
    /// </summary>
    /// <returns></returns>
    private bool CanBuild()
    {
        // Needs the role level to reach level_demand and each prerequisite building to reach its
        // required level; with no prerequisites, the role level alone decides.
        if (RoleData.Ins.GetCurRole().level < configVo.level_demand)
        {
            return false;
        }
        foreach (var id_Level in configVo.dicBuildingId_Level)
        {
            // Every prerequisite id is assumed to be known to BuildingData, because its result is
            // dereferenced without a check.
            var requireBuildingVo = BuildingData.Ins.GetBuilding(id_Level.Key);
            if (requireBuildingVo.level < id_Level.Value)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 判断是否提示可以解锁建筑
    /// </summary>
    /// <returns></returns>
    private bool IsTip()
    {
        // Reached only when CanBuild failed; true means the role level is met and every
        // prerequisite is built at least once, so some prerequisite is still below its required
        // level.
        if (RoleData.Ins.GetCurRole().level < configVo.level_demand)
        {
            return false;
        }
        foreach (var id_Level in configVo.dicBuildingId_Level)
        {
            var requireBuildingVo = BuildingData.Ins.GetBuilding(id_Level.Key);
            if (requireBuildingVo.level == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 获取建筑该等级配置Vo
    /// </summary>
    /// <returns></returns>
    private BuildingSubConfigVo GetSubConfigVo(int buildingLevel)
    {
        // Looks up a row by level in the same family tables that GetMaxLevel counts; types outside
        // these families have no per-level config and return null.
        if (type == EBuildingType.market_01 ||
            type == EBuildingType.market_02 ||
            type == EBuildingType.market_03 ||
            type == EBuildingType.market_04 ||
            type == EBuildingType.farm_01 ||
            type == EBuildingType.farm_02 ||
            type == EBuildingType.farm_03 ||
            type == EBuildingType.farm_04)
        {
            return ConfigManager.Ins.Get<BuildingMarketFarmConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.pub)
        {
            return ConfigManager.Ins.Get<BuildingPubConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.warehouse_food ||
                 type == EBuildingType.warehouse_money)
        {
            return ConfigManager.Ins.Get<BuildingWarehouseConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.inn)
        {
            return ConfigManager.Ins.Get<BuildingInnConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.department)
        {
            return ConfigManager.Ins.Get<BuildingDepartmentConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.banquet)
        {
            return ConfigManager.Ins.Get<BuildingBanquetConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.forging)
        {
            return ConfigManager.Ins.Get<BuildingForgingConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.firm)
        {
            return ConfigManager.Ins.Get<BuildingFirmConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.stele)
        {
            return ConfigManager.Ins.Get<BuildingSteleConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.army)
        {
            return ConfigManager.Ins.Get<BuildingArmyConfigVo>(buildingLevel);
        }
        else if (type == EBuildingType.military)
        {
            return ConfigManager.Ins.Get<BuildingMilitaryConfigVo>(buildingLevel);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取建筑含有资源Product产出
    /// </summary>
    /// <returns></returns>
    public int GetProduct()
    {
        // Returns 0 unless the building has a message, is complete, and has a positive
        // productSpeed.
        var product = 0;
        if (messageVo != null && state == EBuildingUIState.buildComplete && messageVo.productSpeed > 0)
        {
            // Within COLLECT_INTERVAL seconds of the last collection the method reports 0, so
            // output does not show up again right after collecting.
            var cacheTime = (Game.Ins.serverTime - lastCollectTime).TotalSeconds;
            if (cacheTime >= COLLECT_INTERVAL)
            {
                var totalTime = (Game.Ins.serverTime - messageVo.startProduceTime).TotalSeconds;
                // productSpeed acts as seconds per unit: 100 s since startProduceTime at speed 10
                // gives 10 units, the cast truncates any fraction, the stored product (for example
                // 5) is added to give 15, and the result is clamped to between 0 and
                // productUpperLimit.
                product = (int) (totalTime / messageVo.productSpeed);
                product += messageVo.product;
                if (product < 0)
                {
                    product = 0;
                }
                if (product > messageVo.productUpperLimit)
                {
                    product = messageVo.productUpperLimit;
                }
            }
        }
        return product;
    }

    /// <summary>
    /// 判断建筑是否可以收取资源Product产出
    /// </summary>
    /// <returns></returns>
    public bool CanCollect()
    {
        // Runs the full GetProduct check, so the interval and state rules above apply here too.
        var product = GetProduct();
        if (product > 0)
        {
            if (type == EBuildingType.market_01 ||
                type == EBuildingType.market_02 ||
                type == EBuildingType.market_03 ||
                type == EBuildingType.market_04)
            {
                // A market can be collected only while coins do not exceed the silver capacity;
                // otherwise tip 1 is shown and the method returns false, so calling this has a UI
                // side effect.
                if (RoleData.Ins.GetCurRole().coin <= RoleData.Ins.GetCurRole().silver_capacity)
                {
                    return true;
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(ConfigManager.Ins.Get<TipsConfigVo>(1).text); //请提升银币仓库容量
                }
            }
            else if (type == EBuildingType.farm_01 ||
                     type == EBuildingType.farm_02 ||
                     type == EBuildingType.farm_03 ||
                     type == EBuildingType.farm_04)
            {
                // Farms follow the same rule with food against grain capacity, and show tip 2 when
                // it fails.
                if (RoleData.Ins.GetCurRole().food <= RoleData.Ins.GetCurRole().grain_capacity)
                {
                    return true;
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(ConfigManager.Ins.Get<TipsConfigVo>(2).text); //请提升粮草仓库容量
                }
            }
            else if (type == EBuildingType.army)
            {
                // The army building can be collected whenever it has output, with no capacity
                // check; every other type returns false even when it has output.
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断有没有建筑升级条件
    /// </summary>
    /// <returns></returns>
    public bool CanLevelUp()
    {
        if (messageVo != null && state == EBuildingUIState.buildComplete)
        {
            // The building level must be below both its maximum and the role level; for example,
            // level 5 with role level 5 cannot upgrade.
            if (level < maxLevel && level < RoleData.Ins.GetCurRole().level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断有没有建筑可扩建
    /// </summary>
    /// <returns></returns>
    public bool CanExtend()
    {
        if (messageVo != null && state == EBuildingUIState.buildComplete)
        {
            // These three types can never be extended, whatever their config lists say.
            if (type == EBuildingType.department ||
                type == EBuildingType.stele ||
                type == EBuildingType.military)
            {
                return false;
            }
            // The building-level list takes priority; the role-level list is consulted only when
            // the building-level list is empty.
            if (configVo.extendBuildingLevelList.Count > 0) //该建筑是根据建筑等级条件判断是否扩建
            {
                // extLevel indexes the next requirement: with the list [5,10,15], extLevel 1 and
                // level 10, entry [1] = 10 is met, so the result is true; once extLevel reaches 3,
                // the bounds check returns false.
                if (extLevel < configVo.extendBuildingLevelList.Count &&
                    level >= configVo.extendBuildingLevelList[extLevel])
                {
                    return true;
                }
            }
            else if (configVo.extendPlayerLevelList.Count > 0) //该建筑是根据角色等级条件判断是否扩建
            {
                if (extLevel < configVo.extendPlayerLevelList.Count &&
                    RoleData.Ins.GetCurRole().level >= configVo.extendPlayerLevelList[extLevel])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 建筑属性计算
    /// </summary>
    /// <param name="buildingVo"></param>
    /// <returns></returns>
    public List<string> GetAttributeList(BuildingVo buildingVo)
    {
        // Builds one display string per attribute, choosing the fields by building type; all
        // branches cast the sub configs set by UpdateInfo, so UpdateInfo must have run, and
        // currentSubConfigVo must be non-null wherever it is dereferenced.
        var attributeList = new List<string>();
        if (type == EBuildingType.market_01 ||
            type == EBuildingType.market_02 ||
            type == EBuildingType.market_03 ||
            type == EBuildingType.market_04) //市场
        {
            //科技资源加成属性
            var technologyCapacityAdd = GetFarmAndMarketExtAddCapacity(buildingVo.id, buildingVo.extLevel);
            var currentSubVo = currentSubConfigVo as BuildingMarketFarmConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingMarketFarmConfigVo;
            //当前容量
            var curValue = currentSubVo.market_capacity + technologyCapacityAdd;
            //资源单位
            var unit = Singleton<CurConfigManager>.Ins.GetCurConfigValue(7101);
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                //下一等级资源容量
                var nextValue = nextSubVo.market_capacity + technologyCapacityAdd;
                // The first row shows capacity divided by the config unit and passed through
                // Math.Ceiling; the second row shows the raw capacity.
                AddAttribute(attributeList, Language.GetTextByLanguageId(298),
                    Math.Ceiling(curValue / unit), Math.Ceiling(nextValue / unit)); //市场可以提供
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), curValue, nextValue); //银币仓库容量
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(298),
                    Math.Ceiling(curValue / unit), null); //市场可以提供
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), curValue, null); //银币仓库容量
            }
        }
        else if (type == EBuildingType.farm_01 ||
                 type == EBuildingType.farm_02 ||
                 type == EBuildingType.farm_03 ||
                 type == EBuildingType.farm_04) //农田
        {
            //科技资源加成属性
            var technologyCapacityAdd = GetFarmAndMarketExtAddCapacity(buildingVo.id, buildingVo.extLevel);
            var currentSubVo = currentSubConfigVo as BuildingMarketFarmConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingMarketFarmConfigVo;
            //当前容量
            var curValue = currentSubVo.farmland_capacity + technologyCapacityAdd;
            //资源单位
            var unit = Singleton<CurConfigManager>.Ins.GetCurConfigValue(7102);
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                //下一等级资源容量
                var nextValue = nextSubVo.farmland_capacity + technologyCapacityAdd;
                AddAttribute(attributeList, Language.GetTextByLanguageId(298),
                    Math.Ceiling(curValue / unit), Math.Ceiling(nextValue / unit)); //农田提供
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), curValue, nextValue); //粮草仓库容量
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(298),
                    Math.Ceiling(curValue / unit), null); //农田提供
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), curValue, null); //粮草仓库容量
            }
        }
        else if (type == EBuildingType.pub) //酒馆
        {
        }
        else if (type == EBuildingType.warehouse_food) //仓库（粮草）
        {
            //科技资源加成属性
            var technologyCapacityAdd = BuildingTechnologyData.Ins.GrainCapacityAdd;
            var currentSubVo = currentSubConfigVo as BuildingWarehouseConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingWarehouseConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(300),
                    currentSubVo.grain_capacity + technologyCapacityAdd,
                    nextSubVo.grain_capacity + technologyCapacityAdd); //粮草仓库容量
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(300),
                    currentSubVo.grain_capacity + technologyCapacityAdd, null); //粮草仓库容量
            }
        }
        else if (type == EBuildingType.warehouse_money) //仓库（银币）
        {
            //科技资源加成属性
            var technologyCapacityAdd = BuildingTechnologyData.Ins.SilverCapacityAdd;
            var currentSubVo = currentSubConfigVo as BuildingWarehouseConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingWarehouseConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(301),
                    currentSubVo.silver_capacity + technologyCapacityAdd,
                    nextSubVo.silver_capacity + technologyCapacityAdd); //银币仓库容量
                // The marble row gets no technology bonus, unlike the silver row above it.
                AddAttribute(attributeList, Language.GetTextByLanguageId(302),
                    currentSubVo.marble_capacity, nextSubVo.marble_capacity); //铜钱仓库容量
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(301),
                    currentSubVo.silver_capacity + technologyCapacityAdd, null); //银币仓库容量
                AddAttribute(attributeList, Language.GetTextByLanguageId(302),
                    currentSubVo.marble_capacity, null); //铜钱仓库容量
            }
        }
        else if (type == EBuildingType.inn) //招贤馆
        {
            var currentSubVo = currentSubConfigVo as BuildingInnConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingInnConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, nextSubVo.reward_bonus); //寻访提高奖励等级
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, null); //寻访提高奖励等级
            }
        }
        else if (type == EBuildingType.department) //使者处
        {
            var currentSubVo = currentSubConfigVo as BuildingDepartmentConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingDepartmentConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                // The rate is multiplied by 100 and formatted with "G7", which limits it to 7
                // significant digits, so 0.05 is shown as "5%".
                AddAttribute(attributeList, Language.GetTextByLanguageId(305),
                    (currentSubVo.reward_crit_rate1 * 100).ToString("G7") + "%",
                    (nextSubVo.reward_crit_rate1 * 100).ToString("G7") + "%"); //任务暴击概率
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(305),
                    (currentSubVo.reward_crit_rate1 * 100).ToString("G7") + "%", null); //任务暴击概率
            }
        }
        else if (type == EBuildingType.banquet) //演兵场
        {
            var currentSubVo = currentSubConfigVo as BuildingBanquetConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingBanquetConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, nextSubVo.reward_bonus); //演武场奖励
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, null); //演武场奖励
            }
        }
        else if (type == EBuildingType.forging) //摘星楼
        {
            var currentSubVo = currentSubConfigVo as BuildingForgingConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingForgingConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                // Uses default number formatting rather than "G7", so float digits are printed as
                // they come.
                AddAttribute(attributeList, Language.GetTextByLanguageId(306),
                    (currentSubVo.enhanced_reduction * 100) + "%",
                    (nextSubVo.enhanced_reduction * 100) + "%"); //强化消耗降低
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(306),
                    (currentSubVo.enhanced_reduction * 100) + "%", null); //强化消耗降低
            }
        }
        else if (type == EBuildingType.firm) //聚义堂（五官将处）
        {
            var currentSubVo = currentSubConfigVo as BuildingFirmConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingFirmConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, nextSubVo.reward_bonus); //任务系统银币加成
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(303),
                    currentSubVo.reward_bonus, null); //任务系统银币加成
            }
        }
        else if (type == EBuildingType.stele) //朝拜处（统领处）
        {
            var currentSubVo = currentSubConfigVo as BuildingSteleConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingSteleConfigVo;
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(307),
                    currentSubVo.crit_number, nextSubVo.crit_number); //神之一击次数
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(307),
                    currentSubVo.crit_number, null); //神之一击次数
            }
        }
        else if (type == EBuildingType.army) //兵营(练武场)
        {
            //兵书产量每天加成
            var bookProductionAdd = BuildingTechnologyData.Ins.StrategicBookProductionAdd;
            //兵书产量倍数加成
            var bookProductionMultiplying = BuildingTechnologyData.Ins.StrategicBookProductionMultiplying;
            var currentSubVo = currentSubConfigVo as BuildingArmyConfigVo;
            var nextSubVo = nextSubConfigVo as BuildingArmyConfigVo;
            //兵书产量
            var curValue = 86400f / currentSubVo.book_production * bookProductionMultiplying + bookProductionAdd;
            var unit = Singleton<CurConfigManager>.Ins.GetCurConfigValue(7103); //兵书经验
            //下一等级该数值不为null
            if (nextSubVo != null)
            {
                //下一等级兵书产量
                var nextValue = 86400f / nextSubVo.book_production * bookProductionMultiplying + bookProductionAdd;
                // The count is rounded down with Math.Floor, while the experience row below is
                // rounded up after multiplying by the config unit.
                AddAttribute(attributeList, Language.GetTextByLanguageId(308), Math.Floor(curValue),
                    Math.Floor(nextValue)); //兵书每天可产出
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), Math.Ceiling(curValue * unit),
                    Math.Ceiling(nextValue * unit)); //兵书经验
            }
            else
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(308), Math.Floor(curValue), null); //兵书每天可产出
                AddAttribute(attributeList, Language.GetTextByLanguageId(299), Math.Ceiling(curValue * unit),
                    null); //兵书经验
            }
        }
        else if (type == EBuildingType.military) //左将处（军机处）
        {
            // Only the points gained by the next upgrade are listed, so at the top level this
            // building adds no row of its own.
            var nextSubVo = nextSubConfigVo as BuildingMilitaryConfigVo;
            if (nextSubVo != null)
            {
                AddAttribute(attributeList, Language.GetTextByLanguageId(309),
                    nextSubVo.technological_point, null); //升级可获得
            }
        }
        // The upgrade time and experience rows are added for any type with a next-level config,
        // including pub, which has no rows of its own.
        if (nextSubConfigVo != null)
        {
            AddAttribute(attributeList, Language.GetTextByLanguageId(310),
                GameUtil.GetTimeString(nextSubConfigVo.time), null); //升级耗时
            AddAttribute(attributeList, Language.GetTextByLanguageId(311), nextSubConfigVo.exp, null); //升级经验
        }
        return attributeList;
    }

    /// <summary>
    /// 添加属性值至list（用于UI表现）
    /// </summary>
    /// <param name="list">存储属性值的list</param>
    /// <param name="desc">属性描述</param>
    /// <param name="current">属性当前数值</param>
    /// <param name="next">属性升级后数值</param>
    private void AddAttribute(List<string> list, string desc, object current, object next = null)
    {
        if (next != null)
        {
            // Produces lines such as "[fabc44]Name：[dcdcd2]5[3b9e18]  → 6": the bracketed colour
            // codes tint the label, the description, the current value and the arrow with the next
            // value.
            list.Add("[fabc44]" + desc + "：[dcdcd2]" + current + "[3b9e18]  → " + next);
        }
        else
        {
            list.Add("[fabc44]" + desc + "：[dcdcd2]" + current);
        }
    }

    /// <summary>
    /// 获取市场/农田该扩建等级的倍数加成（仅仓库）
    /// </summary>
    /// <param name="id"></param>
    /// <param name="extLevel"></param>
    /// <returns></returns>
    private int GetFarmAndMarketExtAddCapacity(int id, int extLevel)
    {
        // Ids or extend levels below 1 give no bonus.
        if (id < 1 || extLevel < 1)
        {
            return 0;
        }
        var vo = ConfigManager.Ins.Get<BuildingConfigVo>(id);
        // Extend level n maps to technologyList[n - 1], so extLevel 2 reads the second id, whose
        // config value1 is parsed as an int; int.Parse throws if value1 is not an integer string.
        if (vo != null && vo.technologyList.Count >= extLevel)
        {
            var buildingTechnologyId = vo.technologyList[extLevel - 1];
            var technologyVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(buildingTechnologyId);
            if (technologyVo != null)
            {
                return int.Parse(technologyVo.value1);
            }
        }
        return 0;
    }
}


/// <summary>
/// Item view that holds a single label; it is given one of the strings produced by
/// GetAttributeList.
/// </summary>
public class ComponentBuildingAttributeView : BaseComponentView
{
    public CLabel lbl_building_attribute;

    protected override void GetCom()
    {
        // Binds the label by the same "(Kind)name" path convention the other views use.
        lbl_building_attribute = panel.GetCom("(Label)lbl_building_attribute") as CLabel;
    }
}
