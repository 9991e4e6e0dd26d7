/*
 * Keeps the alliance camp state in one AllianceVo and refreshes it from server replies:
 * SendGetAllianceCamps only sends the request, and the reply reaches UpdateAlliance, which updates
 * that object in place and then calls UpdateAllianceDelegate.
 */
using System;
using UnityEngine;

/// <summary>
/// 联盟
/// </summary>
public class AllianceData : BaseData
{
    public AllianceVo curAlliance_Vo = new AllianceVo(0, null);
    

    public static AllianceData Ins
    {
        get { return DataManager.Ins.GetBaseData<AllianceData>(); }
    }

    public override void Reset()
    {
        UpdateAllianceDelegate = null;
        // A fresh object brings isFirstSend back to true, so the next reply sets curState again.
        curAlliance_Vo = new AllianceVo(0, null);
    }

    /// <summary>
    /// 查询势力联盟站位信息
    /// </summary>
    public void SendGetAllianceCamps()
    {
        GetAllianceCampsSendVo sendVo = new GetAllianceCampsSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    public Action UpdateAllianceDelegate;

    /// <summary>
    /// 查询势力联盟站位信息右上角按钮
    /// </summary>
    public AllianceVo UpdateAlliance(GetAllianceCampsMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return null;
        }

        curAlliance_Vo.UpdateInfo(messageVo.state, messageVo.allianceCamps);

        if (UpdateAllianceDelegate != null)
        {
            UpdateAllianceDelegate();
        }
        return curAlliance_Vo;
    }
}
