
/// <summary>
/// Defines the server-list request, which carries channel and sub-channel, and its reply holding
/// the servers. ServerResp stores the received list in LoginData and then has LoginMediator open
/// its server picker.
/// </summary>
public class ServerReq : BaseSendVo {
         [MessageMember(1)]
         public int channel;              //渠道
         [MessageMember(2)]
         public int subChannel;
 }

public class ServerReqMessageVo: BaseMessageVo {
    [MessageMember(1)]
    public System.Collections.Generic.List<ServerMessageVo> servers = new System.Collections.Generic.List<ServerMessageVo>();
}
public class ServerResp : BaseReceive {
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ServerReqMessageVo vo = baseMessageVo as ServerReqMessageVo;
        LoginData.Ins.SetAllServers(vo.servers);
        MediatorManager.Ins.GetBaseMediator<LoginMediator>().ShowServers();
    }
}
