/// <summary>
/// 获取军功内容 (309016)
/// </summary>
public class MeritInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public MeritMessageVo merit;
}
