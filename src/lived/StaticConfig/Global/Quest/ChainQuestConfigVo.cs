/*
 * Holds one chain-quest config row; QuestFactory picks one at random and passes target_id and
 * target_num to the sub-quest chosen by type.
 */
using System.Collections.Generic;

public class ChainQuestConfigVo : BaseConfigVo
{
    private enum eConfig
    {
        name,
        type,
        open_level,
        prev_task,
        next_task,
        target_id,
        target_num,
        dialog,
        listCount
    }

    public string name;
    public eSubQuestType type;
    public int open_level;
    public int prev_task;
    public int next_task;
    public int target_id;
    public int target_num;
    public List<NpcDialog> dialogList = new List<NpcDialog>();
}
