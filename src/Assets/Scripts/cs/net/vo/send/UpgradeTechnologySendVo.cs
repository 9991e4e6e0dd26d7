/// <summary>
/// Upgrade request; member 1 carries the technology type, not a config id.
/// </summary>
public class UpgradeTechnologySendVo : BaseSendVo {
    [MessageMember(1)]
    public int techType;

    public UpgradeTechnologySendVo()
    {

    }
}
