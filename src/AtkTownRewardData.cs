/*
 * Server-sent award record: award id, city id and creation time, in slots 1–3.
 */
using System;
public class AtkCityAwardInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public long id;

    [MessageMember(2)]
    public int cityId;

    [MessageMember(3)]
    public DateTime createTime;
}
