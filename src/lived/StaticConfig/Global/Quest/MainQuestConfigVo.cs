/*
 * Defines a main-quest config row with separate accept and submit NPCs and dialog lists, plus
 * TaskReward pairs of a reward type and a count.
 */
using System.Collections.Generic;

public class TaskReward
{
    public string rewardType;
    public int count;
}

public class MainQuestConfigVo : BaseConfigVo
{
    private enum eConfig
    {
        name,
        type,
        open_level,
        prev_task,
        next_task,
        accept_npc_id,
        accept_dialog,
        target_id,
        target_num,
        submit_npc_id,
		submit_dialog,
        reward,
        /// <summary>
        /// listCount, 12, is the number of column names before it.
        /// </summary>
        listCount
    }

    public string name;
    public eSubQuestType type;
    public int open_level;
    public int prev_task;
    /// <summary>
    /// A next_task of 0 makes QuestManager stop creating main quests.
    /// </summary>
    public int next_task;
    public int accept_npc_id;
    public int target_id;
    public int target_num;
    public int submit_npc_id;
    public List<NpcDialog> acceptDialogList = new List<NpcDialog>();
    public List<NpcDialog> submitDialogList = new List<NpcDialog>();
    public List<TaskReward> rewardList = new List<TaskReward>();
}
