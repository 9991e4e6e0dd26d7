/*
 * Keeps a cache of VIP gift reward states keyed by vipId and sends the two VIP gift requests to
 * the server. The network receivers write results back through the UpdateVip overloads, and
 * callers read entries with GetVipVo. Only the overload that takes a list of ids with one shared
 * state fires updateCurVipDelegate, and it does so once after the whole batch. Reset drops the
 * delegate and empties the cache.
 */
using System.Collections.Generic;
using System;

public class VipData : BaseData
{
    /// <summary>
    /// 更新当前会员包委托
    /// </summary>
    public Action<int> updateCurVipDelegate;

    /// <summary>
    /// key是vipId
    /// </summary>
    private Dictionary<int, VipVo> dicVip_Vo = new Dictionary<int, VipVo>();

    #region 实例
    public static VipData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<VipData>();
        }
    }
    #endregion

    public override void Reset()
    {
        updateCurVipDelegate = null;
        // Both the subscriber and all cached states are dropped, so after Reset, GetVipVo returns
        // null for every id until new updates arrive.
        dicVip_Vo.Clear();
   }

    public void SendGetGiftBagInfoReq()
    {
        GetGiftBagInfoReqSendVo vo = new GetGiftBagInfoReqSendVo();

        NetManager.Ins.SendSocket(vo);
    }

    public void SendReceiveVipGiftReq(int vipLevel)
    {
        ReceiveVipGiftReqSendVo reqVo = new ReceiveVipGiftReqSendVo();
        reqVo.vipLevel = vipLevel;
        NetManager.Ins.SendSocket(reqVo);
    }

    /// <summary>
    /// 批量更新最强会员包信息
    /// </summary>
    public void UpdateVip(List<VipVo> vipVoList)
    {
        for (int i = 0; i < vipVoList.Count; i++)
        {
            // Each entry goes through the single-id overload, so this batch never fires
            // updateCurVipDelegate.
            UpdateVip(vipVoList[i].vipId, vipVoList[i].state);
        }
    }

    public void UpdateVip(List<int> vipIdList, VipGetRewardState state)
    {
        for (int i = 0; i < vipIdList.Count; i++)
        {
            UpdateVip(vipIdList[i], state);
        }

        if (updateCurVipDelegate != null)
        {
            RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
            if (roleVo != null)
            {
                // A role at VIP level 0 is reported as level 1. For example, level 0 passes 1 and
                // level 3 passes 3. If there is no current role, no call is made.
                if (roleVo.vipLevel == 0)
                {
                    updateCurVipDelegate(1);
                }
                else
                {
                    updateCurVipDelegate(roleVo.vipLevel);
                }
            }
        }
    }

    /// <summary>
    /// 更新单个最强会员包信息
    /// </summary>
    public void UpdateVip(int vipId, VipGetRewardState state)
    {
        // Id 0 is ignored, so it never gets a cache entry.
        if (vipId == 0)
        {
            return;
        }

        if (dicVip_Vo.ContainsKey(vipId))
        {
            // The existing VipVo is changed in place, so references already returned by GetVipVo
            // see the new state.
            dicVip_Vo[vipId].state = state;
        }
        else
        {
            // The VipVo constructor also looks up the VipConfigVo for this id.
            VipVo vo = new VipVo(vipId, state);
            dicVip_Vo.Add(vipId, vo);
        }
    }

    /// <summary>
    /// 通过vipId获得一个VipVo
    /// </summary>
    public VipVo GetVipVo(int vipId)
    {
        if (dicVip_Vo.ContainsKey(vipId))
        {
            return dicVip_Vo[vipId];
        }
        return null;
    }
}
