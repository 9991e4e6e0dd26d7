/*
 * Base for outgoing messages: a tagged guide step and a query-string hook.
 */
using System;

public class BaseSendVo
{
    [MessageMemberAttribute(102)]
    //是否教学步骤
    public int step;

    public BaseSendVo()
    {
    }

    public virtual string ToUrl() {
        return String.Empty;
    }
}
