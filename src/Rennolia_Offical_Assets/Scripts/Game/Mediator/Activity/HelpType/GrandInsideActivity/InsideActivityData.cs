/*
 * InsideActVo holds one inside activity's info message, tasks and otherData. As soon as it is
 * built, it registers itself with ActivityData under its id, taking its type from the message's
 * actType.
 */
using System.Collections.Generic;

public class InsideActVo : BaseActVo
{
	public InsActivityInfoMessageVo messageVo;

	public List<TaskMessageVo> tasks;

	public string otherData;

	public InsideActVo(int id, InsActivityInfoMessageVo activityInfoMessageVo)
	{
		this.actId = id;
		this.messageVo = activityInfoMessageVo;
		this.Init();
	}

	public bool IsHadTaskIndex(int taskId)
	{
		if (this.tasks != null)
		{
			for (int i = 0; i < this.tasks.Count; i++)
			{
				if (this.tasks[i].taskId == taskId)
				{
					return true;
				}
			}
		}
		return false;
	}

	public override void Init()
	{
		this.type = (ActivityType)this.messageVo.actType;
		ActivityData.Ins.Add(this.actId, this);
	}

	public override int CompareTo(object obj)
	{
		return 1;
	}
}
