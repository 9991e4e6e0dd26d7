/*
 * Keeps the player's guard positions, which UpdateGuard rebuilds whole from each server team list.
 * UpdateGuard then fires updateGuardDelegate so an open guard window redraws. GuardVo pairs a
 * position index with its server message. HasGuardRedPoint combines that state with unlock config,
 * role and general data to decide whether an empty position can be filled now. The Send methods
 * put guard requests on the socket.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuardVo
{
    public int id;
    public GuardMessageVo messageVo;

    public GuardVo(int guardId, GuardMessageVo guardMessageVo)
    {
        id = guardId; messageVo = guardMessageVo;
    }
    public void UpdateInfo()
    {

    }
}

public class GuardData : BaseData
{
    /// <summary>
    /// Single listener slot that GuardMediator adds to; Reset clears it.
    /// </summary>
    public Action updateGuardDelegate;

    /// <summary>
    /// Keyed by GuardMessageVo.index, the position number.
    /// </summary>
    Dictionary<int, GuardVo> dicGuardId_Vo = new Dictionary<int, GuardVo>();
    public GuardData()
    {

    }

    public static GuardData Ins
    {
        get
        {
            return (GuardData)DataManager.Ins.GetBaseData<GuardData>();
        }
    }

    public override void Reset()
    {
        dicGuardId_Vo.Clear();
        updateGuardDelegate = null;
    }

    public void UpdateGuard(List<GuardMessageVo> guardList)
    {
        // The whole map is replaced, so positions missing from guardList disappear; a repeated
        // index makes Dictionary.Add throw.
        dicGuardId_Vo.Clear();
        foreach (GuardMessageVo guardMessageVo in guardList)
        {
            int guardId = guardMessageVo.index;
            GuardVo guardVo = new GuardVo(guardId, guardMessageVo);
            dicGuardId_Vo.Add(guardId, guardVo);
        }
        if (updateGuardDelegate != null)
        {
            updateGuardDelegate();
        }
    }

    public GuardVo GetGuard(int id)
    {
        if (dicGuardId_Vo.ContainsKey(id))
        {
            return dicGuardId_Vo[id];
        }
        // Empty positions take this path too, so each lookup of one writes a log line and returns
        // null.
        LogUtil.Log_sl("GetGuard Error : " + id);
        return null;
    }

    public List<GuardVo> GetGuardList()
    {
        List<GuardVo> lis = new List<GuardVo>();
        foreach (GuardVo vo in dicGuardId_Vo.Values)
        {
            lis.Add(vo);
        }
        return lis;
    }

    public bool HasGuardRedPoint(int index)
    {
        GuardVo guardVo = GetGuard(index);
        // An occupied position (generalType above zero) never shows the red point.
        if (guardVo != null && guardVo.messageVo != null && guardVo.messageVo.generalType > 0)//正在驻守
        {
            return false;
        }
        // Config ids are one-based, so position 0 reads config 1. Example: level 30 and VIP 3
        // against config level 25 and vip_level 2 pass; then any unrecruited general meeting
        // quality and fighting gives true.
        GuardUnlockConfigVo configVo = ConfigManager.Ins.Get<GuardUnlockConfigVo>(index + 1);
        if (configVo != null)
        {
            if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= configVo.level
                && RoleData.Ins.GetCurRole().vipLevel >= configVo.vip_level)         //等级、VIP等级条件
            {
                foreach (GeneralVo generalVo in GeneralData.Ins.GetGeneralList())    //筛选武将
                {
                    if (generalVo.messageVo.state == 0)      // 未被征召
                    {
                        if (generalVo.configVo.quality >= configVo.quality
                            && generalVo.GetFighting() >= configVo.fighting) //品质、战力条件
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        return false;
    }

    public bool HasRedPoint()
    {
        // Checks four positions, 0 to 3, matching the four views GuardMediator builds.
        for (int i = 0; i < 4; i++)
        {
            if (HasGuardRedPoint(i))
            {
                return true;
            }
        }
        return false;
    }

    public void SendGetGuardTream()
    {
        GetGuardTreamSendVo vo = new GetGuardTreamSendVo();
        NetManager.Ins.SendSocket(vo);
    }
    public void SendAddGuardGeneral(int generalType, int position, int timeIndex)
    {
        AddGuardGeneralSendVo vo = new AddGuardGeneralSendVo();
        vo.generalType = generalType;
        vo.position = position;
        vo.timeIndex = timeIndex;
        NetManager.Ins.SendSocket(vo);
    }
    public void SendRecallGuardGeneral(int position)
    {
        RecallGuardGeneralSendVo vo = new RecallGuardGeneralSendVo();
        vo.position = position;
        NetManager.Ins.SendSocket(vo);
    }
    public void SendBudgetGuardAward(int position)
    {
        BudgetGuardAwardSendVo vo = new BudgetGuardAwardSendVo();
        vo.position = position;
        NetManager.Ins.SendSocket(vo);
    }
}
