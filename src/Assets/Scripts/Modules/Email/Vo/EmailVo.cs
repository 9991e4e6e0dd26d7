/// <summary>
/// Pairs an email id with its latest message record; EmailData keys its dictionary by this id.
/// </summary>
public class EmailVo
{
    public long id;
    public EmailMessageVo messageVo;
    
    public EmailVo(long emailId, EmailMessageVo emailMessageVo)
    {
        id = emailId;
        messageVo = emailMessageVo;
    }
    
    public void UpdateInfo()
    {
    }
}
