/*
 * Decides when to show the system unlock popup. CheckSystemOpen walks the config list and calls
 * ShowView for each entry whose unlock level matches the role. The first match found while the
 * world map or building window is open is shown at once if that window is on top; otherwise it is
 * kept in laterShowVo. Every other match is queued on MainMediator. ShowLaterPreview later shows
 * and clears the kept entry once a world or building window is back on top.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 系统开启
/// </summary>
public class SystemOpenMgr
{
    public static readonly SystemOpenMgr Ins = new SystemOpenMgr();
    public string moveEndEffectBtnName = string.Empty;//系统开启完成后移动到的位置的名字

    //查找最先显示的
    bool findFirstShow = false;
    /// <summary>
    /// Holds at most one postponed entry; a newer postponement overwrites an older one.
    /// </summary>
    SystemOpenConfigVo laterShowVo = null;//稍后再显示的


    public Action ClickSysOpenNewOnBattle;//点击首次查看新手地图的回调
    public void CheckSystemOpen()
    {
        // Nothing is checked until the guide is complete.
        if (!GuideMgr.Ins.IsGuideComplete()) return;
        //检测触发
        int level = RoleData.Ins.GetCurRole().level;
        int worldLevel = RoleData.Ins.GetCurRole().worldLevel;
        // Reset on every check, so each call can show at most one entry directly.
        findFirstShow = false;
        List<SystemOpenConfigVo> list = ConfigManager.Ins.GetList<SystemOpenConfigVo>();
        for (int i = 0; i < list.Count; i++)
        {
            SystemOpenConfigVo vo = list[i];
            // Ids from 30023 through 30049 are skipped.
            if (vo.id <= 30022 || vo.id >= 30050)
            {
                int[] levels = vo.LevelUnLock;
                // A single level must equal the role level exactly; levels [10], for example, fire
                // only at level 10.
                if (levels.Length == 1)
                {
                    if (level == levels[0])
                    {
                        ShowView(vo);
                    }
                }
                else if (levels.Length > 1)
                {
                    // Two levels are honored only for id 30022, which needs both the role level
                    // and the world level to match.
                    if (vo.id == 30022 && level == levels[0] && worldLevel == levels[1]) ShowView(vo);
                }
            }
        }
    }

    //开启预告提示界面
    void ShowView(SystemOpenConfigVo vo)
    {
        if (!findFirstShow && (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen || MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen))//第一个打开的且在世界地图或者内政界面
        {
            if (MediatorManager.Ins.IsTopWorldOrBuild()) //如果在地图或者建筑最顶层
            {
                MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(vo);
            }
            else
            {
                laterShowVo = vo;//不在最顶层时，延迟打开
            }
            // Set even when the entry is postponed, so later matches in the same check go to the
            // MainMediator queue.
            findFirstShow = true;
        }
        else
        {
            //后续的放入待处理队列中
            MediatorManager.Ins.GetBaseMediator<MainMediator>().AddNewSystemGo(vo);
        }

    }

    //功能是否在预告中
    public bool IsOnPreview(SysOpenType type)
    {
        int level = RoleData.Ins.GetCurRole().level;
        SystemOpenConfigVo vo = ConfigManager.Ins.Get<SystemOpenConfigVo>((int)type);
        // True only when the role level equals level_pre exactly, not when it is at or above it.
        if (vo != null && vo.level_pre == level)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //显示一个稍后显示的开启预告的界面
    public void ShowLaterPreview(BaseMediator bm)
    {
        if (!GuideMgr.Ins.IsGuideComplete()) return;

        // The rebel guide check runs even when no entry is postponed.
        AssistantMgr.Ins.CheckRebelGuide();

        if (laterShowVo == null) return;

        //是武将详情页/装备信息/装备强化/装备洗练/演武/方舟/胜利或者失败/三国战将结算/擂台赛 间不弹出
        if (bm is HandbookMediator || bm is GeneralInfoMediator || bm is GeneralEquipInMediator || bm is GeneralEquipSuitQualityMediator
            || bm is GeneralEquipSuitReinforceMediator || bm is ArenaMediator || bm is InstanceDetailMediator
            || bm is ThreeKindomsWarMediator || bm is ThreeKindomsLevelMediator) return;

        // If no world or building window is on top, laterShowVo is kept for a later call.
        if (MediatorManager.Ins.IsTopWorldOrBuild()) //如果在地图或者建筑最顶层
        {
            MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(laterShowVo);
            laterShowVo = null;
        }
    }
}
