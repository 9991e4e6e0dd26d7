/*
 * Caches labor-gathering state received from the server and notifies views through Action fields.
 * The send methods post requests through NetManager, and each Receive class casts its reply and
 * hands it to the matching Update method on the InteralRefreshData singleton. That singleton keeps
 * the event state object, the remaining resource count and a dictionary of applicants keyed by
 * roleId, and after each change it invokes whichever callbacks are set. Reset wipes the cached
 * state and every callback, so views must subscribe again afterwards.
 */
using System.Collections.Generic;
using System;

public class GAGatherApplyInfoMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public long roleId;
    [MessageMemberAttribute(2)]
    public int order;
    [MessageMemberAttribute(3)]
    public int office;
    [MessageMemberAttribute(4)]
    public string name;
    [MessageMemberAttribute(5)]
    public int state;
}

public class GetGAGatherEventSendVo : BaseSendVo {
}

public class GetGAGatherEventMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public int state;
    [MessageMemberAttribute(2)]
    public int gatherType;
    [MessageMemberAttribute(3)]
    public DateTime stateChangedTime;

    //自己执行的
    [MessageMemberAttribute(4)]
    public bool isExec;

    public void SetState(int stateValue) {
        state = stateValue;
    }
}

public class GetGAGatherEventReceive : BaseReceive {
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetGAGatherEventMessageVo receivedVo = baseMessageVo as GetGAGatherEventMessageVo;
        InteralRefreshData.Ins.UpdateGetGAGatherEvent(receivedVo);
    }
}

public class GetGAGatherApplyInfoSendVo : BaseSendVo {
}

public class GetGAGatherApplyInfoMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public int resourceCount;
    [MessageMemberAttribute(2)]
    public List<GAGatherApplyInfoMessageVo> infos = new List<GAGatherApplyInfoMessageVo>();
}

public class GetGAGatherApplyInfoReceive : BaseReceive {
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetGAGatherApplyInfoMessageVo receivedVo = baseMessageVo as GetGAGatherApplyInfoMessageVo;
        // Set before merging, so the flag is already true when UpdateInitListInfo invokes
        // UpdateInitItemListDelegate.
        InteralRefreshData.Ins.isSendGetGAGatherApplyInfo = true;
        InteralRefreshData.Ins.UpdateInitListInfo(receivedVo);
    }
}

public class ApprovalGAGatherApplySendVo : BaseSendVo {
    [MessageMemberAttribute(1)]
    public long roleId;
}

public class ApprovalGAGatherApplyMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public long roleId;
}

public class ApprovalGAGatherApplyReceive : BaseReceive {
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ApprovalGAGatherApplyMessageVo receivedVo = baseMessageVo as ApprovalGAGatherApplyMessageVo;
        // Reads roleId without a null check, so the reply must cast to
        // ApprovalGAGatherApplyMessageVo.
        InteralRefreshData.Ins.UpdateApprovalGAGatherApply(receivedVo.roleId);
    }
}

public class GAGatherDataPushMsgMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public GAGatherApplyInfoMessageVo gaGatherInfo;
    [MessageMemberAttribute(2)]
    public int resourceCount;
}

public class GAGatherDataPushMsgReceive : BaseReceive {
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GAGatherDataPushMsgMessageVo receivedVo = baseMessageVo as GAGatherDataPushMsgMessageVo;
        InteralRefreshData.Ins.UpdateGAGatherDataPushMsg(receivedVo);
    }
}

public class InteralRefreshData : BaseData {
    /// <summary>
    /// True once an apply-info reply has been handled; Reset clears it, and so does an event update
    /// whose state is 0.
    /// </summary>
    public bool isSendGetGAGatherApplyInfo = false;

    //劳工召集次数
    public int GAGatherResourceCount = 0;

    //劳工召集职位
    public GetGAGatherEventMessageVo getGAGatherEventMessageVo = new GetGAGatherEventMessageVo();


    //劳工召集 队列人员列表
    public Dictionary<long, GAGatherApplyInfoMessageVo> dicGAGatherApplyInfo = new Dictionary<long, GAGatherApplyInfoMessageVo>();

    public static InteralRefreshData Ins { get { return DataManager.Ins.GetBaseData<InteralRefreshData>(); } }

    public override void Reset() {
        isSendGetGAGatherApplyInfo = false;

        GAGatherResourceCount = 0;
        // Set to null rather than cleared. UpdateGetGAGatherEvent recreates it, and
        // InteralRefreshItemView treats null as having no event data when it chooses what to show.
        getGAGatherEventMessageVo = null;

        dicGAGatherApplyInfo.Clear();

        // Subscribers are dropped here, so a view still open after Reset gets no updates until it
        // assigns its callbacks again.
        UpdateGetGAGatherEventDelegate = null;
        UpdateGetGAGatherEventAffairDelegate = null;
        UpdateGAGatherApplyInfoListDelegate = null;
        CreateGAGatherApplyItemDelegate = null;
        RefreshGAGatherApplyItemDelegate = null;
        RemoveGAGatherApplyItemDelegate = null;
        UpdateInitItemListDelegate = null;
    }

    //获取 劳工召集 职位
    public void SendGetGAGatherEvent() {
        GetGAGatherEventSendVo sendVo = new GetGAGatherEventSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    //获取 劳工召集 信息
    public void SendGetGAGatherApplyInfo() {
        GetGAGatherApplyInfoSendVo sendVo = new GetGAGatherApplyInfoSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    //内部发出 劳工召集 批准
    public void SendApprovalGAGatherApply(long roleId) {
        ApprovalGAGatherApplySendVo sendVo = new ApprovalGAGatherApplySendVo();
        sendVo.roleId = roleId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Keeps one long-lived instance and passes the reply through UpdateData instead of replacing
    /// the reference; it recreates the instance only after Reset has nulled it. A null reply is
    /// ignored entirely and fires no callbacks.
    /// </summary>
    public void UpdateGetGAGatherEvent(GetGAGatherEventMessageVo messageVo) {
        if (messageVo != null) {
            if (getGAGatherEventMessageVo == null) {
                getGAGatherEventMessageVo = new GetGAGatherEventMessageVo();
            }
            getGAGatherEventMessageVo.UpdateData(messageVo);

            // State 0 clears the apply-info flag, so a later GetGAGatherApplyInfo reply sets it
            // again.
            if (messageVo.state == 0) {
                isSendGetGAGatherApplyInfo = false;
            }

            // The general event callback runs before the affair callback, and both run for every
            // non-null reply.
            if (UpdateGetGAGatherEventDelegate != null) {
                UpdateGetGAGatherEventDelegate();
            }

            if (UpdateGetGAGatherEventAffairDelegate != null) {
                UpdateGetGAGatherEventAffairDelegate();
            }
        }
    }

    public void UpdateGAGatherDataPushMsg(GAGatherDataPushMsgMessageVo messageVo) {
        if (messageVo == null) {
            return;
        }
        // The count is taken even when gaGatherInfo is null, but the affair callback fires only
        // when the push carried an applicant entry.
        GAGatherResourceCount = messageVo.resourceCount;
        UpdateGAGatherApplyInfo(messageVo.gaGatherInfo);
        if (messageVo.gaGatherInfo != null) {
            if (UpdateGetGAGatherEventAffairDelegate != null) {
                UpdateGetGAGatherEventAffairDelegate();
            }
        }
    }

    //初始化列表信息
    public Action UpdateGetGAGatherEventDelegate;
    public Action UpdateGetGAGatherEventAffairDelegate;
    public Action UpdateGAGatherApplyInfoListDelegate;

    /// <summary>
    /// Merges a full applicant list into the dictionary and then invokes UpdateInitItemListDelegate
    /// once; roleIds missing from the reply are not removed. Unlike the other Update methods this
    /// one has no guard, so messageVo must be non-null.
    /// </summary>
    public void UpdateInitListInfo(GetGAGatherApplyInfoMessageVo messageVo) {
        GAGatherResourceCount = messageVo.resourceCount;
        // Sorts the reply's list with SortUtil before merging; the dictionary keeps no order, so
        // GetGAGatherApplyInfoListBySort sorts again on read.
        SortUtil.Sort(messageVo.infos);
        for (int i = 0; i < messageVo.infos.Count; i++) {
            long roleId = messageVo.infos[i].roleId;
            // An existing non-null entry keeps its identity and receives the new data through
            // UpdateData; a null slot or a missing key stores the incoming object itself.
            if (dicGAGatherApplyInfo.ContainsKey(roleId)) {
                if (dicGAGatherApplyInfo[roleId] != null) {
                    dicGAGatherApplyInfo[roleId].UpdateData(messageVo.infos[i]);
                }
                else {
                    dicGAGatherApplyInfo[roleId] = messageVo.infos[i];
                }
            }
            else {
                dicGAGatherApplyInfo.Add(roleId, messageVo.infos[i]);
            }
        }
        if (UpdateInitItemListDelegate != null) {
            UpdateInitItemListDelegate();
        }
    }

    //修改 劳工召集 Item
    public Action<long, bool> CreateGAGatherApplyItemDelegate;
    public Action<long, bool> RefreshGAGatherApplyItemDelegate;
    public Action<long> RemoveGAGatherApplyItemDelegate;
    public Action UpdateInitItemListDelegate;
    /// <summary>
    /// Applies one pushed applicant change. Example: if roleId 42 is absent and operate is 0, it is
    /// added and CreateGAGatherApplyItemDelegate(42, true) fires. A second push for 42 updates the
    /// entry and fires RefreshGAGatherApplyItemDelegate(42, true), and a push with operate 1
    /// removes 42 and fires RemoveGAGatherApplyItemDelegate(42).
    /// </summary>
    public void UpdateGAGatherApplyInfo(GAGatherApplyInfoMessageVo GAGatherApplyInfo) {
        if (GAGatherApplyInfo == null) {
            return;
        }
        long roleId = GAGatherApplyInfo.roleId;
        if (GAGatherApplyInfo.operate == 1) {
            if (dicGAGatherApplyInfo.ContainsKey(roleId)) {
                dicGAGatherApplyInfo.Remove(roleId);
            }
            // The remove callback fires even when roleId was not in the dictionary.
            if (RemoveGAGatherApplyItemDelegate != null) {
                RemoveGAGatherApplyItemDelegate(roleId);
            }
        }
        else {
            if (dicGAGatherApplyInfo.ContainsKey(roleId)) {
                if (dicGAGatherApplyInfo[roleId] != null) {
                    dicGAGatherApplyInfo[roleId].UpdateData(GAGatherApplyInfo);
                }
                else {
                    dicGAGatherApplyInfo[roleId] = GAGatherApplyInfo;
                }

                // Both office branches pass true, so every refresh and create made here receives
                // true as the flag argument.
                if (GAGatherApplyInfo.office == 1 || GAGatherApplyInfo.office == 2) {
                    if (RefreshGAGatherApplyItemDelegate != null) {
                        RefreshGAGatherApplyItemDelegate(roleId, true);
                    }
                }
                else {
                    if (RefreshGAGatherApplyItemDelegate != null) {
                        RefreshGAGatherApplyItemDelegate(roleId, true);
                    }
                }
            }
            else {
                dicGAGatherApplyInfo.Add(roleId, GAGatherApplyInfo);
                if (CreateGAGatherApplyItemDelegate != null) {
                    if (GAGatherApplyInfo.office == 1 || GAGatherApplyInfo.office == 2) {
                        CreateGAGatherApplyItemDelegate(roleId, true);
                    }
                    else {
                        CreateGAGatherApplyItemDelegate(roleId, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dictionary enumeration order is not guaranteed, so each call copies the values into a fresh
    /// list and sorts it with SortUtil. The list belongs to the caller, but its items are the
    /// cached objects.
    /// </summary>
    public List<GAGatherApplyInfoMessageVo> GetGAGatherApplyInfoListBySort() {
        List<GAGatherApplyInfoMessageVo> gAGatherApplyInfoList = new List<GAGatherApplyInfoMessageVo>();
        foreach (GAGatherApplyInfoMessageVo value in dicGAGatherApplyInfo.Values) {
            gAGatherApplyInfoList.Add(value);
        }
        SortUtil.Sort(gAGatherApplyInfoList);

        return gAGatherApplyInfoList;
    }

    public void UpdateApprovalGAGatherApply(long roleId) {
        // Only forwards roleId to InteralRefreshMediator; this method leaves the applicant
        // dictionary and the callbacks untouched.
        MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().RefreshApprovalGAGatherApply(roleId);
    }
}
