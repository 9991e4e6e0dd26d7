/*
 * Keeps the client's flag state for each scene: at most one exp flag per scene id, and a map of
 * military flags per scene keyed by role id. Server messages reach UpdateExpFlag and
 * UpdateMilitiaryFlag through the receive classes. There, operate 1 deletes an entry; any other
 * value adds it or merges it into the stored object through UpdateData. After each change,
 * listeners registered on the public Action fields are called. The Send methods only post a
 * request with the scene id, and the state changes only when the reply arrives. Reset empties both
 * maps and drops every listener.
 */
using System;
using System.Collections.Generic;

public class BattleFlagData : BaseData
{
    /// <summary>
    /// Exp flags keyed by scene id.
    /// </summary>
    Dictionary<int, ExpFlagMessageVo> dicExpFlag_Vo = new Dictionary<int, ExpFlagMessageVo>();

    /// <summary>
    /// The outer key is the scene id and the inner key is the role id. An inner map stays in place
    /// after its last role is deleted.
    /// </summary>
    Dictionary<int, Dictionary<long, MilitiaryFlagMessageVo>> dicMilitiaryFlag_Vo = new Dictionary<int, Dictionary<long, MilitiaryFlagMessageVo>>();

    public Action<int> updateExpFlagDelegate;
    /// <summary>
    /// Called with the scene id only when the changed military flag belongs to the current role.
    /// </summary>
    public Action<int> updateMilitalyFlagDelegate;
    /// <summary>
    /// Called with scene id, role id and a change code: 1 when a role's flag is removed, 2 when one
    /// is added. It is not called when an existing entry is merged in place.
    /// </summary>
    public Action<int, long, int> updateBattleMilitalyFlagDelegate;
    public static BattleFlagData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<BattleFlagData>();
        }
    }

    /// <summary>
    /// Listeners are cleared along with the data, so views must subscribe again after a reset.
    /// </summary>
    public override void Reset()
    {
        updateExpFlagDelegate = null;
        updateMilitalyFlagDelegate = null;
        updateBattleMilitalyFlagDelegate = null;
        dicExpFlag_Vo.Clear();
        dicMilitiaryFlag_Vo.Clear();
    }

    /// <summary>
    /// Only sends the request. The stored flag changes when UseExpFlagRespReceive handles the
    /// reply.
    /// </summary>
    public void SendUseExpFlagReq(int sceneid)
    {
        UseExpFlagReqSendVo sendVo = new UseExpFlagReqSendVo();
        sendVo.sceneid = sceneid;

        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendUseMilitaryFlagReq(int sceneid)
    {
        UseMilitaryFlagReqSendVo sendVo = new UseMilitaryFlagReqSendVo();
        sendVo.sceneid = sceneid;

        NetManager.Ins.SendSocket(sendVo);
    }

    public void UpdateExpFlag(ExpFlagMessageVo expFlagMessageVo)
    {
        if (expFlagMessageVo == null)
            return;

        int expAdd = 0;
        int sceneid = expFlagMessageVo.sceneid;

        // operate 1 means delete. A missing scene id is logged, and updateExpFlagDelegate still
        // fires below.
        if (expFlagMessageVo.operate == 1)
        {
            if (dicExpFlag_Vo.ContainsKey(sceneid))
            {
                dicExpFlag_Vo.Remove(sceneid);
            }
            else
            {
                LogUtil.LogError_sys("Del ExpFlagMessageVo Error : " + sceneid);
            }
        }
        else
        {
            if (dicExpFlag_Vo.ContainsKey(sceneid))
            {
                if (dicExpFlag_Vo[sceneid] != null)
                {
                    expAdd = expFlagMessageVo.exp - dicExpFlag_Vo[sceneid].exp;
                    // The stored instance is kept and given the new message, so an object already
                    // returned by GetExpFlag is still the one in the map.
                    dicExpFlag_Vo[sceneid].UpdateData(expFlagMessageVo);
                }
                else
                {
                    // A null slot takes the incoming message object itself.
                    dicExpFlag_Vo[sceneid] = expFlagMessageVo;
                }
            }
            else
            {
                dicExpFlag_Vo.Add(sceneid, expFlagMessageVo);
            }
        }

        if (updateExpFlagDelegate != null)
        {
            updateExpFlagDelegate(sceneid);
        }
    }

    /// <summary>
    /// Returns null when the scene has no exp flag.
    /// </summary>
    public ExpFlagMessageVo GetExpFlag(int sceneid)
    {
        if (dicExpFlag_Vo.ContainsKey(sceneid))
        {
            return dicExpFlag_Vo[sceneid];
        }

        return null;
    }

    /// <summary>
    /// Each element goes through the single-item overload, so null entries are skipped and
    /// listeners fire once per element.
    /// </summary>
    public void UpdateMilitiaryFlag(List<MilitiaryFlagMessageVo> militiaryFlagList)
    {
        foreach (MilitiaryFlagMessageVo data in militiaryFlagList)
        {
            UpdateMilitiaryFlag(data);
        }
    }

    public void UpdateMilitiaryFlag(MilitiaryFlagMessageVo militiaryFlagMessageVo)
    {
        if (militiaryFlagMessageVo == null)
            return;

        int sceneid = militiaryFlagMessageVo.sceneid;
        long roleid = militiaryFlagMessageVo.roleid;

        // In the delete path, a missing scene is logged, but a present scene without this role
        // does nothing and fires no delegate.
        if (militiaryFlagMessageVo.operate == 1)
        {
            if (dicMilitiaryFlag_Vo.ContainsKey(sceneid))
            {
                if (dicMilitiaryFlag_Vo[sceneid].ContainsKey(roleid))
                {
                    dicMilitiaryFlag_Vo[sceneid].Remove(roleid);

                    if (this.updateBattleMilitalyFlagDelegate != null)
                    {
                        this.updateBattleMilitalyFlagDelegate(sceneid, roleid, 1);
                    }
                }
            }
            else
            {
                LogUtil.LogError_sys("Del MilitiaryFlagMessageVo Error : " + sceneid);
            }
        }
        else
        {
            if (dicMilitiaryFlag_Vo.ContainsKey(sceneid))
            {
                if (dicMilitiaryFlag_Vo[sceneid].ContainsKey(roleid))
                {
                    if (dicMilitiaryFlag_Vo[sceneid][roleid] != null)
                    {
                        // An in-place merge fires no battle delegate, because the flag's presence
                        // did not change.
                        dicMilitiaryFlag_Vo[sceneid][roleid].UpdateData(militiaryFlagMessageVo);
                    }
                    else
                    {
                        dicMilitiaryFlag_Vo[sceneid][roleid] = militiaryFlagMessageVo;
                    }
                }
                else
                {
                    // This role is new in a scene that already has flags, so add it and report
                    // change code 2.
                    MilitiaryFlagMessageVo militiaryFlagNew = militiaryFlagMessageVo;

                    dicMilitiaryFlag_Vo[sceneid].Add(roleid, militiaryFlagNew);

                    if (this.updateBattleMilitalyFlagDelegate != null)
                    {
                        this.updateBattleMilitalyFlagDelegate(sceneid, roleid, 2);
                    }
                }
            }
            else
            {
                // This is the first flag seen for the scene: create its inner map holding this
                // role, then report change code 2.
                Dictionary<long, MilitiaryFlagMessageVo> dicMilitiaryFlagNew = new Dictionary<long, MilitiaryFlagMessageVo>();
                dicMilitiaryFlagNew.Add(roleid, militiaryFlagMessageVo);
                dicMilitiaryFlag_Vo.Add(sceneid, dicMilitiaryFlagNew);

                if (this.updateBattleMilitalyFlagDelegate != null)
                {
                    this.updateBattleMilitalyFlagDelegate(sceneid, roleid, 2);
                }
            }
        }

        // The current-role listener fires for deletes, merges and adds alike, but only when the
        // flag's role id matches the current role.
        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo != null && roleid == roleVo.roleid)
        {
            if (updateMilitalyFlagDelegate != null)
            {
                updateMilitalyFlagDelegate(sceneid);
            }
        }
    }

    /// <summary>
    /// Returns null if either the scene or the role is absent.
    /// </summary>
    public MilitiaryFlagMessageVo GetMilitiaryFlag(int sceneid, long roleId)
    {
        if (dicMilitiaryFlag_Vo.ContainsKey(sceneid) && dicMilitiaryFlag_Vo[sceneid].ContainsKey(roleId))
        {
            return dicMilitiaryFlag_Vo[sceneid][roleId];
        }

        return null;
    }
}
