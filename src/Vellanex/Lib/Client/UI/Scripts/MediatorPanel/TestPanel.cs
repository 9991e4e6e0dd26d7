/*
 * A test panel that lists one handbook entry per general type and places a chosen general on the
 * map. Init loads every LeaderConfigVo, sorts the list and keeps the first config of each id/100
 * group. Rarity checkboxes show or hide those entries, and camp checkboxes set selectFightTribe.
 * Clicking an entry maps that camp to a fixed map point and an EGroupCamp, then passes them with
 * the leader id to RefreshManager.RefreshLeaderSim. selectFightTribe and dicGeneralType_View are
 * the state the handlers share.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class TestMediator : BaseMediator
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    CButton btn_close;
    /// <summary>
    /// 蜀选择按钮
    /// </summary>
    CCheckbox cb_shu;
    /// <summary>
    /// 魏选择按钮
    /// </summary>
    CCheckbox cb_wei;
    /// <summary>
    /// 吴选择按钮
    /// </summary>
    CCheckbox cb_wu;
    /// <summary>
    /// 识别界面
    /// </summary>
    CGameObject go_test;
    /// <summary>
    /// all选择按钮
    /// </summary>
    CCheckbox cb_all;
    /// <summary>
    /// 红将选择按钮
    /// </summary>
    CCheckbox cb_red;
    /// <summary>
    /// 橙将选择按钮
    /// </summary>
    CCheckbox cb_orange;
    /// <summary>
    /// 紫将选择按钮
    /// </summary>
    CCheckbox cb_purple;
    /// <summary>
    /// 蓝将选择按钮
    /// </summary>
    CCheckbox cb_blue;
    /// <summary>
    /// 绿将选择按钮
    /// </summary>
    CCheckbox cb_green;
    /// <summary>
    /// 白将选择按钮
    /// </summary>
    CCheckbox cb_white;
    /// <summary>
    /// 滚动页面
    /// </summary>
    CScrollPanel spl_test;

    /// <summary>
    /// 选择战斗阵营
    /// </summary>
    EBattleCamp selectFightTribe;

    /// <summary>
    /// 阵营复选框注册
    /// </summary>
    private readonly List<CCheckbox> campCheckboxGroup = new List<CCheckbox>();
    /// <summary>
    /// 类型复选框注册
    /// </summary>
    private readonly List<CCheckbox> typeCheckboxList = new List<CCheckbox>();
    /// <summary>
    /// 将领类型-对应view
    /// </summary>
    private readonly Dictionary<int, ComponentHandbookView> dicGeneralType_View =
        new Dictionary<int, ComponentHandbookView>();

    /// <summary>
    /// 蜀 设置的坐标
    /// </summary>
    private Point shuPoint = new Point(19, 27);
    /// <summary>
    /// 魏 设置的坐标
    /// </summary>
    private Point weiPoint = new Point(14, 9);
    /// <summary>
    /// 吴 设置的坐标
    /// </summary>
    private Point wuPoint = new Point(10, 18);

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/panel_test");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_shu = panel.GetCom("(Checkbox)cb_shu") as CCheckbox;
        cb_wei = panel.GetCom("(Checkbox)cb_wei") as CCheckbox;
        cb_wu = panel.GetCom("(Checkbox)cb_wu") as CCheckbox;
        go_test = panel.GetCom("(GameObject)go_test");
        cb_all = panel.GetCom("(Checkbox)cb_all") as CCheckbox;
        cb_red = panel.GetCom("(Checkbox)cb_red") as CCheckbox;
        cb_orange = panel.GetCom("(Checkbox)cb_orange") as CCheckbox;
        cb_purple = panel.GetCom("(Checkbox)cb_purple") as CCheckbox;
        cb_blue = panel.GetCom("(Checkbox)cb_blue") as CCheckbox;
        cb_green = panel.GetCom("(Checkbox)cb_green") as CCheckbox;
        cb_white = panel.GetCom("(Checkbox)cb_white") as CCheckbox;
        spl_test = panel.GetCom("(ScrollPanel)spl_test") as CScrollPanel;
    }

    /// <summary>
    /// Looks up the widgets itself, wires the three camp checkboxes and seven rarity checkboxes
    /// into two separate group lists, then builds the handbook list.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(41);
        SetMaskActive(false);

        btn_close.SetClickDelegate(Close);

        //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
        campCheckboxGroup.Clear();
        typeCheckboxList.Clear();
        dicGeneralType_View.Clear();
        // Camp boxes share campCheckboxGroup and rarity boxes share typeCheckboxList, so the two
        // choices are kept in separate lists.
        cb_shu.SetGroup(campCheckboxGroup);
        cb_shu.SetStateChange(CampStateChange);
        cb_wei.SetGroup(campCheckboxGroup);
        cb_wei.SetStateChange(CampStateChange);
        cb_wu.SetGroup(campCheckboxGroup);
        cb_wu.SetStateChange(CampStateChange);

        // Shu is the initial camp choice, set only after all three camp boxes have their group and
        // callback.
        cb_shu.IsChecked = true;

        cb_all.SetGroup(typeCheckboxList);
        cb_all.SetStateChange(TypeStateChange);
        cb_red.SetGroup(typeCheckboxList);
        cb_red.SetStateChange(TypeStateChange);
        cb_orange.SetGroup(typeCheckboxList);
        cb_orange.SetStateChange(TypeStateChange);
        cb_purple.SetGroup(typeCheckboxList);
        cb_purple.SetStateChange(TypeStateChange);
        cb_blue.SetGroup(typeCheckboxList);
        cb_blue.SetStateChange(TypeStateChange);
        cb_green.SetGroup(typeCheckboxList);
        cb_green.SetStateChange(TypeStateChange);
        cb_white.SetGroup(typeCheckboxList);
        cb_white.SetStateChange(TypeStateChange);

        // All is the initial rarity choice. It is set before the loop below creates any view, so
        // dicGeneralType_View is still empty at this point.
        cb_all.IsChecked = true;

        //初始化武将图鉴
        List<LeaderConfigVo> list = ConfigManager.Ins.GetList<LeaderConfigVo>();
        // The sort decides which config represents each type, because only the first config of a
        // type gets a view.
        SortUtil.Sort(list);

        foreach (var generalConfig in list)
        {
            //4位卡牌ID去除后两位标识是同一种武将
            //举例 1
            //61
            //62
            //则为把类型为6的将领都加载入总列表
            int generalType = generalConfig.id / 100;
            //是否添加过该项
            if (dicGeneralType_View.ContainsKey(generalType))
            {
                // For example, ids 6101 and 6102 both give 61, so 6102 is skipped once 6101 has
                // its view.
                continue;
            }

            // Each new view is added to the scroll panel and keyed by type, so dicGeneralType_View
            // holds one view per type.
            ComponentHandbookView temp = spl_test.AddItem<ComponentHandbookView>();
            temp.leaderConfigVo = generalConfig;
            //已经解锁的全亮得了
            temp.go_general_not_recruited.SetActive(false);
            temp.UpdateGeneral();
            // All views share CreateBtnClick, which finds the clicked view by comparing buttons.
            temp.btn_general.SetClickDelegate(CreateBtnClick);
            dicGeneralType_View.Add(generalType, temp);
        }
    }
    /// <summary>
    /// 刷新选择状态
    /// </summary>
    /// <param name="checkbox"></param>
    /// <param name="state"></param>
    private void CampStateChange(CCheckbox checkbox, bool state)
    {
        // Unchecking is ignored, so selectFightTribe keeps the last checked camp.
        if (state)
        {
            // Shu maps to player_atk, wei to player_def and wu to monster_guard.
            if (checkbox == cb_shu)
                selectFightTribe = EBattleCamp.player_atk;
            else if (checkbox == cb_wei)
                selectFightTribe = EBattleCamp.player_def;
            else if (checkbox == cb_wu)
                selectFightTribe = EBattleCamp.monster_guard;
        }
    }
    /// <summary>
    /// 刷新选择状态
    /// </summary>
    /// <param name="checkbox"></param>
    /// <param name="state"></param>
    private void TypeStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            // All makes every view visible; each rarity box calls Filter, which shows only the
            // matching views.
            if (checkbox == cb_all)
            {
                foreach (var temp in dicGeneralType_View.Values)
                {
                    temp.SetActive(true);
                }
            }
            else if (checkbox == cb_red)
                Filter(ERare.hong);
            else if (checkbox == cb_orange)
                Filter(ERare.cheng);
            else if (checkbox == cb_purple)
                Filter(ERare.zi);
            else if (checkbox == cb_blue)
                Filter(ERare.lan);
            else if (checkbox == cb_green)
                Filter(ERare.lv);
            else if (checkbox == cb_white)
                Filter(ERare.bai);

            // The scroll panel is repositioned after any checked box changes visibility.
            spl_test.Reposition(true);
        }

    }

    /// <summary>
    /// 武将创建按钮点击
    /// </summary>
    /// <param name="source"></param>
    private void CreateBtnClick(CButton source)
    {
        // Searches all views for the one owning the clicked button and stops after the first
        // match.
        foreach (var general_view in dicGeneralType_View)
        {
            if (source == general_view.Value.btn_general)
            {

                // These defaults apply when selectFightTribe matches none of the cases: the shu
                // point with EGroupCamp.attack.
                Point point = shuPoint;
                EGroupCamp attackCamp = EGroupCamp.attack;


                switch (selectFightTribe)
                {
                    // player_atk uses shuPoint (19, 27) with attack, player_def uses weiPoint (14,
                    // 9) with def, and monster_guard uses wuPoint (10, 18) with def.
                    case EBattleCamp.player_atk:
                        point = shuPoint;
                        attackCamp = EGroupCamp.attack;
                        break;
                    case EBattleCamp.player_def:
                        point = weiPoint;
                        attackCamp = EGroupCamp.def;
                        break;
                    case EBattleCamp.monster_guard:
                        point = wuPoint;
                        attackCamp = EGroupCamp.def;
                        break;
                    default:
                        break;
                }
                // Sends the leader id of the config chosen for this type in Init, together with
                // both the battle camp and the group camp.
                Singleton<RefreshManager>.Ins.RefreshLeaderSim(point, general_view.Value.leaderConfigVo.id, selectFightTribe, attackCamp);

                break;
            }
        }
    }
    /// <summary>
    /// 筛选
    /// </summary>
    /// <param name="eRare"></param>
    private void Filter(ERare eRare)
    {
        // Every view is set explicitly, shown when eGeneralRare equals eRare and hidden otherwise,
        // so visibility from the previous filter never carries over.
        foreach (var temp in dicGeneralType_View.Values)
        {
            if (temp.leaderConfigVo.eGeneralRare == eRare)
            {
                temp.SetActive(true);
            }
            else
            {
                temp.SetActive(false);
            }
        }
    }
}
