/*
 * Handles the reply to role creation. The new role is added to the login list, and an enter
 * request is sent for it at once on the current server. Its creation time is then stored as
 * seconds and it becomes the current role. The SDK is told of the new role only when the VestMgr
 * check passes.
 */
using UnityEngine;
using System;

public class PlayerCreateReceive : BaseReceive {

    public PlayerCreateReceive() {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {

        PlayerCreateMessageVo pcmv = (PlayerCreateMessageVo)baseMessageVo;

        LoginData.Ins.AddRole(pcmv.role);
        RoleData.Ins.SendPlayerEnter(LoginData.Ins.GetCurUser().userid, pcmv.role.roleid, RoleData.Ins.GetCurServer().serverId, RoleData.Ins.GetCurServer().serverIndex, RoleData.Ins.GetCurServer().serverAreaId);
        // The creation time becomes whole seconds since the Unix epoch taken in local time; a
        // moment 90.7 seconds after that instant gives 90, because the cast truncates.
        DateTime timeStamp = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long second = (long)(pcmv.role.createTime - timeStamp).TotalSeconds;
        RoleData.Ins.CreateRoleTime = second;

        RoleData.Ins.SetCurRole(pcmv.role);


        if (Singleton<VestMgr>.Ins.IsRenrovoAndroidMother())
        {
            SdkMgr.Ins.CreateRole(RoleData.Ins.GetRoleSdkDate(SdkMgr.ESdkSendType.CreateRole));
        }
    }
}
