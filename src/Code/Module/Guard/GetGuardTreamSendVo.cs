/// <summary>
/// Request message that carries no fields of its own.
/// </summary>
public class GetGuardTreamSendVo:BaseSendVo
{
   
}
