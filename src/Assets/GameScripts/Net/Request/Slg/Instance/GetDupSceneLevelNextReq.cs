/// <summary>
/// Receives the server's notice about the next instance level. The receiver forwards only level and
/// type to InstanceData.UpdateDuplicateNextLevelNotify. By the field comment, a level of 0 means
/// the next level is not open.
/// </summary>
public class DuplicateNextLevelNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int sceneid;
    [MessageMemberAttribute(2)]
    public int level; //下一副本(关卡)的编号(Dupscene_Level表中的编号),可以通过StartDupReqSendVo重新打开副本(关卡),如果下一个副本(关卡)没有开放, 则level为0, 并且后面的数据无需理会
    [MessageMemberAttribute(3)]
    public int type; //副本类型

    public DuplicateNextLevelNotifyMessageVo()
    {
        
    }
}

public class DuplicateNextLevelNotifyReceive : BaseReceive
{
    public DuplicateNextLevelNotifyReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        DuplicateNextLevelNotifyMessageVo duplicateNextLevelNotifyMessageVo = baseMessageVo as DuplicateNextLevelNotifyMessageVo;
        InstanceData.Ins.UpdateDuplicateNextLevelNotify(duplicateNextLevelNotifyMessageVo.level, duplicateNextLevelNotifyMessageVo.type);
    }
}
