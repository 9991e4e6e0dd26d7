/// <summary>
/// Makes its owning Quest wait on a talk with one NPC. Init reads an optional boxed int id from
/// args[0], looks up its NpcConfigVo and sets the quest text, or logs an error if the config is
/// missing. On Accept with a nonzero id, it refreshes the quest and track text and registers the
/// quest with QuestManager under that id. With id 0, including when no args were given, Accept
/// calls quest.Process immediately.
/// </summary>
public class NpcVisitQuest : SubQuest
{
    private int npcId;
    private NpcConfigVo npcConfigVo;

    public NpcVisitQuest() { }

    public override void Init(Quest quest, params object[] args)
    {
        base.Init(quest);
        if (args.Length > 0)
        {
            npcId = (int)args[0];
            npcConfigVo = ConfigManager.Ins.Get<NpcConfigVo>(npcId);
            if (npcConfigVo != null)
            {
                quest.SetQuestContent("找[00ff00]" + npcConfigVo.name + "[-]对话");
            }
            else
            {
                LogUtil.LogError_sys("未找到任务目标NPC！ ID = " + npcId);
            }
        }
    }

    public override void Accept()
    {
        if(npcId != 0)
        {
            UpdateQuestInfo();
            Singleton<QuestManager>.Ins.AddNpcQuest(npcId, this.quest);
            Track();
        }
        else
        {
            quest.Process();
        }
    }

    public override void Track()
    {
        if (npcId != 0)
        {
        }
    }

    private void UpdateQuestInfo()
    {
        if (npcId != 0)
        {
            quest.SetQuestContent("找[00ff00]" + npcConfigVo.name + "[-]对话");
            quest.SetTrackContent("找[00ff00]" + npcConfigVo.name + "[-]对话");
        }
    }
}
