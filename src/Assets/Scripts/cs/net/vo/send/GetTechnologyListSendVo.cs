/// <summary>
/// Request with no fields, sent by SendGetTechnologyList.
/// </summary>
public class GetTechnologyListSendVo : BaseSendVo {

    public GetTechnologyListSendVo()
    {

    }
}
