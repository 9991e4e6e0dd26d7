/*
 * Defines the messages for fetching sacrifice entries: an empty request, a per-type entry carrying
 * type, leftCount and consume, and a list response. Its receiver hands every entry to
 * SacrificeData.UpdateSacrifice.
 */
using System.Collections.Generic;

public class GetSacrificesSendVo:BaseSendVo
{
    public GetSacrificesSendVo()
        : base()
    {

    }
}

public class SacrificMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int type;

    [MessageMember(2)]
    public int leftCount;

    [MessageMember(3)]
    public int consume;
}

public class GetSacrificesMessageVo : BaseMessageVo
{
    /// <summary>
    /// Starts as an empty list.
    /// </summary>
    [MessageMember(1)]
    public List<SacrificMessageVo> sacrifics = new List<SacrificMessageVo>();

}

public class GetSacrificesReceive : BaseReceive
{
    public GetSacrificesReceive()
        : base()
    {

    }
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetSacrificesMessageVo vo = baseMessageVo as GetSacrificesMessageVo;

        SacrificeData.Ins.UpdateSacrifice(vo.sacrifics);
    }
}
