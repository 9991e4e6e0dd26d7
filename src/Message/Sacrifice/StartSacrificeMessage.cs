/// <summary>
/// Defines the start-sacrifice request, which carries the sacrifice type, and its response, which
/// bundles the updated entry, role and item, a Crit value and a showNum amount. The receiver stores
/// the item, sacrifice and role updates first, then calls ShowTip with the type, Crit and showNum.
/// </summary>
public class StartSacrificeSendVo:BaseSendVo
{
    [MessageMember(1)]
    public int type;

    public StartSacrificeSendVo()
        : base()
    {

    }
}

public class StartSacrificeMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public SacrificMessageVo sacrific;

    [MessageMember(2)]
    public RoleMessageVo role;

    [MessageMember(3)]
    public int Crit;

    [MessageMember(4)]
    public ItemMessageVo item;

    [MessageMember(5)]
    public int showNum;
}

public class StartSacrificeReceive:BaseReceive
{
    public StartSacrificeReceive():base()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        StartSacrificeMessageVo vo = baseMessageVo as StartSacrificeMessageVo;
        ItemData.Ins.UpdateItem(vo.item);
        SacrificeData.Ins.UpdateSacrifice(vo.sacrific);
        RoleData.Ins.UpdateCurRole(vo.role);

        SacrificeData.Ins.ShowTip(vo.sacrific.type, vo.Crit, vo.showNum);
    }
}
