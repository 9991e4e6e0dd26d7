/*
 * Defines the network messages for fief building production and passes each server reply on to the
 * client stores. Send VOs carry the request fields, and message VOs declare their fields with
 * MessageMember order numbers. Each Receive class casts the incoming BaseMessageVo to its own type
 * in ProcessDataSuccess and forwards the parts to FiefBuildingData.Ins, ResourceData.Ins or
 * MediatorManager.Ins. The full-list, construct, cancel, award and server-pushed change replies
 * all end in FiefBuildingData.Ins.UpdateFiefBuilding, with either the list or a single item.
 * FiefBuildingVo pairs one production id with its last server record and its ProductionConfigVo,
 * and derives a countdown from them.
 */
#region using

using UnityEngine;
using System.Collections.Generic;

#endregion

#region NDItemMessageVo

/// <summary>
/// 农垦条目
/// </summary>
public class NDItemMessageVo:BaseMessageVo
{
	/// <summary>
	/// 建造物品id
	/// </summary>
	[MessageMember(1)]
	public int productionId;
    /// <summary>
    /// 当前开始的时间  服务器返回时间
    /// </summary>
	[MessageMember(2)]
	public long startproductime;
    /// <summary>
    /// 1:正在建造,2:建造完成,3:取消建造
    /// </summary>
	[MessageMember(3)]
	public int state;

    public NDItemMessageVo()
    {
    }

    /// <summary>
    /// Builds a record on the client from an id, a server start time and a state value, without
    /// needing a received message.
    /// </summary>
    public NDItemMessageVo(int id,long startTime,int itemState)
    {
        productionId = id;
        startproductime = startTime;
        state = itemState;
    }

}

#endregion

#region GetNDItems

/// <summary>
/// 请求创建完整view
/// </summary>
public class GetNDItemsSendVo : BaseSendVo
{
    public GetNDItemsSendVo()
    {
    }
}

/// <summary>
/// 创建完整view返回
/// </summary>
public class GetNDItemsMessageVo : BaseMessageVo
{
    /// <summary>
    /// 区域对象
    /// </summary>
    [MessageMember(1)]
    public List<NDItemMessageVo> items = new List<NDItemMessageVo>();

    public GetNDItemsMessageVo()
    {
    }
}

/// <summary>
/// 创建完整view
/// </summary>
public class GetNDItemsReceive : BaseReceive
{
    public GetNDItemsReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetNDItemsMessageVo vo = baseMessageVo as GetNDItemsMessageVo;
        // The whole list goes to FiefBuildingData in one call rather than item by item.
        FiefBuildingData.Ins.UpdateFiefBuilding(vo.items);
    }
}

#endregion


#region NDConstract

/// <summary>
/// 请求创建单个view
/// </summary>
public class NDConstractSendVo:BaseSendVo
{
    [MessageMember(1)]
	public int itemId;
    public NDConstractSendVo()
    {
    }
}

/// <summary>
/// 创建单个view返回
/// </summary>
public class NDConstractMessageVo:BaseMessageVo
{
	/// <summary>
	/// 区域对象
	/// </summary>
	[MessageMember(1)]
	public NDItemMessageVo item;
	
	/// <summary>
	/// 资源对象
	/// </summary>
	[MessageMember(2)]
	public ResourceMessageVo resource;

    public NDConstractMessageVo()
    { 
    }
}

/// <summary>
/// 创建单个view
/// </summary>
public class NDConstractReceive : BaseReceive
{
    public NDConstractReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        NDConstractMessageVo vo = baseMessageVo as NDConstractMessageVo;
        // One construct reply updates two stores: the building record first, then the resources
        // that were spent on it.
        FiefBuildingData.Ins.UpdateFiefBuilding(vo.item);
        ResourceData.Ins.UpdateResource(vo.resource);
    }
}

#endregion

#region CancelNDConstract

/// <summary>
/// 请求取消单个建设
/// </summary>
public class CancelNDConstractSendVo:BaseSendVo
{
	/// <summary>
	/// 生产数据id
	/// </summary>
	[MessageMember(1)]
	public int proId;
    public CancelNDConstractSendVo()
    {
    }
}

/// <summary>
/// 取消单个建设返回
/// </summary>
public class CancelNDConstractMessageVo:BaseMessageVo
{
	/// <summary>
	/// 区域对象
	/// </summary>
	[MessageMember(1)]
	public NDItemMessageVo item;

    public CancelNDConstractMessageVo()
    { 
    }
}

/// <summary>
/// 取消单个建设
/// </summary>
public class CancelNDConstractReceive : BaseReceive
{
    public CancelNDConstractReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        CancelNDConstractMessageVo vo = baseMessageVo as CancelNDConstractMessageVo;
        FiefBuildingData.Ins.UpdateFiefBuilding(vo.item);
    }
}

#endregion

#region ReciveNDAward

/// <summary>
/// 请求领取奖励
/// </summary>
public class ReciveNDAwardSendVo:BaseSendVo
{
	/// <summary>
	/// 建造物品id
	/// </summary>
	[MessageMember(1)]
	public int itemid;
    public ReciveNDAwardSendVo()
    {
    }
}

/// <summary>
/// 领取奖励返回
/// </summary>
public class ReciveNDAwardMessageVo:BaseMessageVo
{
	/// <summary>
	/// 道具对象集合
	/// </summary>
	[MessageMember(1)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();
	
	/// <summary>
	/// 区域对象
	/// </summary>
	[MessageMember(2)]
	public NDItemMessageVo ndItem;
	
	/// <summary>
	/// 资源对象
	/// </summary>
	[MessageMember(3)]
	public ResourceMessageVo resource;

    public ReciveNDAwardMessageVo()
    { 
    }
}

/// <summary>
/// 领取奖励
/// </summary>
public class ReciveNDAwardReceive : BaseReceive
{
    public ReciveNDAwardReceive()
    {
    }
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReciveNDAwardMessageVo vo = baseMessageVo as ReciveNDAwardMessageVo;
        // Resources are updated before any reward tips open, and the building record is updated
        // only after all of them.
        ResourceData.Ins.UpdateResource(vo.resource);

        // Opens one tip per awarded item, in list order; an empty item list opens none.
        for(int i=0;i<vo.items.Count;i++)
        {
            MediatorManager.Ins.OpenTipItemMediator(vo.items[i].itemId, vo.items[i].itemNum);
        }
        FiefBuildingData.Ins.UpdateFiefBuilding(vo.ndItem);
    }
}

#endregion

#region TackManor

/// <summary>
/// 请求接管城池
/// </summary>
public class TackManorSendVo:BaseSendVo
{
	/// <summary>
	/// 城池ID
	/// </summary>
	[MessageMember(1)]
	public int cityId;
    public TackManorSendVo()
    {
    }
}

/// <summary>
/// 请求接管城池
/// </summary>
public class TackManorMessageVo:BaseMessageVo
{
    public TackManorMessageVo()
    { 
    }
}

/// <summary>
/// 请求接管城池
/// </summary>
public class TackManorReceive : BaseReceive
{
    public TackManorReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        TackManorMessageVo vo = baseMessageVo as TackManorMessageVo;
    }
}

#endregion

#region NDItemChangedNotify

/// <summary>
/// 主动推送变化通知
/// </summary>
public class NDItemChangedNotifyMessageVo : BaseMessageVo
{
    /// <summary>
    /// 道具对象
    /// </summary>
    [MessageMember(1)]
    public NDItemMessageVo item;
    public NDItemChangedNotifyMessageVo()
    { 
        
    }
}

/// <summary>
/// 主动推送变化通知
/// </summary>
public class NDItemChangedNotifyReceive : BaseReceive
{
    public NDItemChangedNotifyReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        NDItemChangedNotifyMessageVo ndItemChange = baseMessageVo as NDItemChangedNotifyMessageVo;
        // A pushed change for a single record goes through the same single-item update as the
        // construct, cancel and award replies, so requested and pushed changes reach the store the
        // same way.
        FiefBuildingData.Ins.UpdateFiefBuilding(ndItemChange.item);
    }
}

#endregion

#region RefreshInroReq

/// <summary>
/// 伐木场刷新请求
/// </summary>
public class RefreshInroReqSendVo : BaseSendVo
{
    public RefreshInroReqSendVo()
    { 
    
    }
}

/// <summary>
/// 伐木场刷新返回结构
/// </summary>
public class RefreshInroRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// 玩家数据
    /// </summary>
    [MessageMember(1)]
    public RoleMessageVo role;


}

/// <summary>
///伐木场刷新击返回
/// </summary>
public class RefreshInroRespReceive : BaseReceive
{
    public RefreshInroRespReceive()
    { 
    
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RefreshInroRespMessageVo vo = baseMessageVo as RefreshInroRespMessageVo;
        // This reply carries a full role message, which is passed to UpdateIronDate rather than to
        // the building update.
        FiefBuildingData.Ins.UpdateIronDate(vo.role);
    }
}

#endregion

/// <summary>
/// 采邑建筑数据结构
/// </summary>
public class FiefBuildingVo
{
    /// <summary>
    /// Production id, also used as the key for looking up ProductionConfigVo in Init.
    /// </summary>
    public int itemId;
    /// <summary>
    /// Last server record for this building; it may be null, in which case UpdateInfo leaves the
    /// countdown unchanged.
    /// </summary>
    public NDItemMessageVo messageVo;
    public ProductionConfigVo configVo;
    /// <summary>
    /// Remaining time, set to 0 on construction and recomputed by UpdateInfo as the configured time
    /// minus the elapsed time.
    /// </summary>
    public float curCountDownTime;

    /// <summary>
    /// Init runs inside the constructor, so configVo is already loaded before UpdateInfo reads
    /// configVo.time.
    /// </summary>
    public FiefBuildingVo(int id, NDItemMessageVo messageVo)
    {
        itemId = id;
        this.messageVo = messageVo;
        curCountDownTime = 0;
        Init();
    }
    public void Init()
    {
        configVo = ConfigManager.Ins.Get<ProductionConfigVo>(itemId);
    }

    /// <summary>
    /// Countdown example: configVo.time 3600 with GetDeltaTimeStart returning 600 gives 3000; once
    /// the elapsed value passes the total, the result goes negative.
    /// </summary>
    public void UpdateInfo()
    {
        if(messageVo!=null)
        {
            // The start time is converted from the server timestamp before the elapsed time is
            // measured against it.
            System.DateTime time = WorldData.Ins.JavaTimeToCSharpTime(messageVo.startproductime);
            int deltaTime = WorldData.Ins.GetDeltaTimeStart(time);       
            int totalTime = configVo.time;
            curCountDownTime =  totalTime - deltaTime;  
        }
    }

};
