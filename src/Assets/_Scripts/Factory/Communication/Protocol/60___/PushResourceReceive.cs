/// <summary>
/// Applies a server-pushed resource snapshot to ResourceData; no UI is touched here.
/// </summary>
public class PushResourceReceive : BaseReceive
{
    public PushResourceReceive()
        : base()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushResourceMessageVo receiveVo = baseMessageVo as PushResourceMessageVo;
        ResourceData.Ins.UpdateResource(receiveVo.resource);
    }
}
