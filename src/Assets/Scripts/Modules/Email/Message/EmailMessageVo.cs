/*
 * Wire record for one email, with each field tagged by a numbered attribute. The emailState values
 * 1, 2 and 3 drive icons, red points and state-change requests elsewhere.
 */
using System;

public class EmailMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public long id;
    [MessageMemberAttribute(2)]
    public DateTime sendTime;
    [MessageMemberAttribute(3)]
    public DateTime receiveTime;
    [MessageMemberAttribute(4)]
    public string title;
    [MessageMemberAttribute(5)]
    public string content;
    [MessageMemberAttribute(6)]
    public string adjunctContent;
    [MessageMemberAttribute(7)]
    public int emailState;
}
