/// <summary>
/// Outgoing change request whose only field, flagID, is message member 1.
/// </summary>
public class ChangeArmyFlagReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int flagID;

    public ChangeArmyFlagReqSendVo()
    {

    }
}
