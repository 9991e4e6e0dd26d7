/// <summary>
/// 获取军功内容 (309015)
/// </summary>
public class MeritInfoSendVo : BaseSendVo
{
}
