/*
 * Pairs a task id and its server TaskMessageVo with the activity's inside config entry. That entry
 * is resolved by Init at construction and again through UpdateInfo, and CompareTo sorts tasks by
 * ascending task id.
 */
using System;

public class InsActTaskVo : IComparable
{
	public int taskId;

	public int activityId;

	public TaskMessageVo messageVo;

	public Act_insideMessageVo insideConfigVo;

	public InsActTaskVo(int id, TaskMessageVo taskMessageVo, int activityID)
	{
		this.taskId = id;
		this.activityId = activityID;
		this.messageVo = taskMessageVo;
		this.Init();
	}

	public void Init()
	{
		InsideActVo activity = InsideActivityData.Ins.GetActivity(this.activityId);
		if (activity != null && activity.messageVo != null)
		{
			BaseActVo baseActVo = ActivityData.Ins.get(this.activityId);
			if (baseActVo != null)
			{
				// Seven-day and army-flag activities look the config up in dicActs by the config
				// id that SevenDayActivityData maps from the task id. Other types use the
				// activity's current config. If nothing resolves, insideConfigVo keeps its
				// previous value.
				if (baseActVo.type == ActivityType.SevenDayHappy || baseActVo.type == ActivityType.ArmyFlag)
				{
					int configIDByTaskID = SevenDayActivityData.Ins.GetConfigIDByTaskID(this.taskId);
					if (activity.messageVo.dicActs.ContainsKey(configIDByTaskID))
					{
						this.insideConfigVo = activity.messageVo.dicActs[configIDByTaskID];
					}
				}
				else
				{
					this.insideConfigVo = activity.messageVo.curActInsideMessageVo;
				}
			}
		}
	}

	public void UpdateInfo()
	{
		this.Init();
	}

	public int CompareTo(object obj)
	{
		InsActTaskVo actTaskVo = obj as InsActTaskVo;
		if (actTaskVo == null)
		{
			// A null object, or one that is not a task, sorts before this task.
			return 1;
		}
		if (this.taskId > actTaskVo.taskId)
		{
			return 1;
		}
		if (this.taskId < actTaskVo.taskId)
		{
			return -1;
		}
		return 0;
	}
}
