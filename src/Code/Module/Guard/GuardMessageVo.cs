/*
 * Server data for one guard: slot index, general type, start time and duration in seconds.
 */
using System;


public class GuardMessageVo:BaseMessageVo
{
    [MessageMember(1)]
	public int index;

    [MessageMember(2)]
    public int generalType;

    [MessageMember(3)]
	public DateTime startGuardTime;

    [MessageMember(4)]
	public int guardTimeDuration;
}
