/// <summary>
/// 公告
/// </summary> 
public class NoticeMessageVo : BaseMessageVo
{
    /// <summary>公告id</summary>
    [MessageMember(1)]
    public long id;

    ///<summary>公告标题</summary>
    [MessageMember(2)]
    public string title;

    ///<summary>公告内容</summary>
    [MessageMember(3)]
    public string content;

    /// <summary>
    /// construct
    /// </summary>
    public NoticeMessageVo()
        : base()
    {

    }
}
