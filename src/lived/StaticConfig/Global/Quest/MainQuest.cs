/// <summary>
/// A main-line quest tied to the accept and submit NPCs named in its MainQuestConfigVo. Create and
/// Complete look up the NPC, set the tracker text with that NPC's name and enqueue the quest in
/// QuestManager's queue for that NPC. When the NPC config is missing, they log an error and skip
/// both the text and the enqueue, though the base status change has already happened. VisitNpc
/// shows the accept dialogs while the quest is created and the submit dialogs once it is completed.
/// Submit hides the main tracker and lets QuestManager create the quest named by next_task.
/// </summary>
public class MainQuest : Quest
{
	public MainQuestConfigVo mainQuestConfigVo;
    
    public override void Init(SubQuest subQuest, params object[] args)
	{
        base.Init(subQuest);

		// args[0] must be the MainQuestConfigVo; QuestManager also reads it through this public
		// field to find next_task.
		mainQuestConfigVo = args[0] as MainQuestConfigVo;

		Create();
	}

    protected override void Create() 
    {
        base.Create();

        NpcConfigVo npcConfigVo = ConfigManager.Ins.Get<NpcConfigVo>(mainQuestConfigVo.accept_npc_id);
        if (npcConfigVo != null)
        {
            MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetMainQuestEnable(true);
            SetTrackName("[00ffff]" + mainQuestConfigVo.name + "[-][00ff00]【主】[-]");
            SetTrackContent("找[00ff00]" + npcConfigVo.name + "[-]接任务");

            Singleton<QuestManager>.Ins.AddNpcQuest(mainQuestConfigVo.accept_npc_id, this);
        }
        else
        {
            LogUtil.LogError_sys("未找到接任务NPC！ ID = " + mainQuestConfigVo.accept_npc_id);
        }
    }

    protected override void Accept()
    {
        base.Accept();

        // The base call sets the accepted status before the sub-quest is started.
        subQuest.Accept();
    }

    protected override void Complete()
    {
        base.Complete();

        NpcConfigVo npcConfigVo = ConfigManager.Ins.Get<NpcConfigVo>(mainQuestConfigVo.submit_npc_id);
        if (npcConfigVo != null)
        {
            SetTrackName("[00ffff]" + mainQuestConfigVo.name + "[-][ffff00](已完成)[-][00ff00]【主】[-]");
            SetTrackContent("找[00ff00]" + npcConfigVo.name + "[-]交任务");

            Singleton<QuestManager>.Ins.AddNpcQuest(mainQuestConfigVo.submit_npc_id, this);
            Track();
        }
        else
        {
            LogUtil.LogError_sys("未找到交任务NPC！ ID = " + mainQuestConfigVo.submit_npc_id);
        }
    }

    protected override void Submit()
    {
        base.Submit();

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetMainQuestEnable(false);

        Singleton<QuestManager>.Ins.DoNextMainQuest();
    }

    public override void Track()
    {
    }

    public override void VisitNpc()
    { 
        if (questStatus == eQuestStatus.created)
        {
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().SetQuestDialogList(this, mainQuestConfigVo.acceptDialogList);
        }
        else if (questStatus == eQuestStatus.completed)
        {
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().SetQuestDialogList(this, mainQuestConfigVo.submitDialogList);
        }
    }

    public override void SetTrackName(string content)
    {
        base.SetTrackName(content);

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetMainQuestName(content);
    }

    public override void SetTrackContent(string content)
    {
        base.SetTrackContent(content);

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetMainQuestContent(content);
    }
}
