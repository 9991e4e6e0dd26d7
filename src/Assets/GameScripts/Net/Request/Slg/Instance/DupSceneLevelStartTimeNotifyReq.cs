/*
 * Receives the server's push of a level's start time and passes it to
 * InstanceData.UpdateGetDupSceneLevelStartTime. Nothing else reads the message here.
 */
using System;

public class DupSceneLevelStartTimeNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public DateTime startTime;

    public DupSceneLevelStartTimeNotifyMessageVo()
    {
        
    }
}

public class DupSceneLevelStartTimeNotifyReceive : BaseReceive
{
    public DupSceneLevelStartTimeNotifyReceive()
	{
		
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        DupSceneLevelStartTimeNotifyMessageVo dupSceneLevelStartTimeNotifyMessageVo = baseMessageVo as DupSceneLevelStartTimeNotifyMessageVo;
        InstanceData.Ins.UpdateGetDupSceneLevelStartTime(dupSceneLevelStartTimeNotifyMessageVo.startTime);
    }
}
