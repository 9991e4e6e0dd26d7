/*
 * Handles the server's notice that an instance fight is over. The receiver first updates resources
 * and the instance type info, then records the battle result, which the result panel later reads
 * from InstanceData. rewards starts as an empty list, while extraRewards is only filled when the
 * server sends it.
 */
using System.Collections.Generic;

public class DuplicateFightOverNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int sceneId;//场景号
    [MessageMemberAttribute(2)]
    public bool isWin; //是否胜利
    [MessageMemberAttribute(3)]
    public ResourceMessageVo resource; //战斗后资源数目
    [MessageMemberAttribute(4)]
    public List<ShowItemMessageVo> rewards = new List<ShowItemMessageVo>(); //掉落物品
    [MessageMemberAttribute(5)]
    public DupInfoMessageVo dupinfo; //副本信息
    [MessageMemberAttribute(6)]
    public List<ShowItemMessageVo> extraRewards; //额外物品奖励


    public DuplicateFightOverNotifyMessageVo()
    {
        
    }
}

public class DuplicateFightOverNotifyReceive : BaseReceive
{
    public DuplicateFightOverNotifyReceive()
	{
		
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        DuplicateFightOverNotifyMessageVo duplicateFightOverNotifyMessageVo = baseMessageVo as DuplicateFightOverNotifyMessageVo;
        ResourceData.Ins.UpdateResource(duplicateFightOverNotifyMessageVo.resource);
        InstanceData.Ins.UpdateInstanceType(duplicateFightOverNotifyMessageVo.dupinfo);
        // Integer division picks the scene type. A sceneId of 712345 gives 7, so it counts as a
        // three-kingdoms battle and its extra rewards are passed on. A sceneId of 512345 gives 5,
        // so it counts as a plain instance and the extra rewards are not passed.
        if (duplicateFightOverNotifyMessageVo.sceneId / 100000 == 7)
        {
            InstanceData.Ins.UpdateBattleResult(duplicateFightOverNotifyMessageVo.isWin, duplicateFightOverNotifyMessageVo.rewards, ESceneType.threeKindomsWar, duplicateFightOverNotifyMessageVo.extraRewards);
        }
        else
        {
            InstanceData.Ins.UpdateBattleResult(duplicateFightOverNotifyMessageVo.isWin, duplicateFightOverNotifyMessageVo.rewards, ESceneType.instance);
        }
    }
}
