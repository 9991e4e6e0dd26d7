/// <summary>
/// Request with no fields, sent by SendResetTechnology.
/// </summary>
public class ResetTechnologySendVo : BaseSendVo {

    public ResetTechnologySendVo()
    {

    }
}
