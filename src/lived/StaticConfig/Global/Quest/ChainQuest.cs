/// <summary>
/// A chain quest built from a ChainQuestConfigVo that mirrors its track name, track content and
/// quest content into the quest-track and chain-quest panels. Create resets the status, rerolls the
/// star level and shows the accept prompt. Accept forwards to the sub-quest, Complete switches the
/// text to the hand-in prompt, and Submit hides the tracker and asks QuestManager for the next
/// ring. VisitNpc opens the config's dialog list only while the quest is accepted. RefreshStarLevel
/// replaces starLevel with RandomInt(5) + 1 unless it is already 5, in which case it shows a tip
/// instead; GiveUp reruns Create and so rerolls too.
/// </summary>
public class ChainQuest : Quest
{
    private ChainQuestConfigVo chainQuestConfigVo;

    public int starLevel;

    public override void Init(SubQuest subQuest, params object[] args)
    {
        base.Init(subQuest);

        // args[0] must be the ChainQuestConfigVo, since Create, called next, reads its name.
        chainQuestConfigVo = args[0] as ChainQuestConfigVo;

        Create();
    }

    protected override void Create()
    {
        base.Create();

        RefreshStarLevel();

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetChainQuestEnable(true);
        SetTrackName("[00ffff]" + chainQuestConfigVo.name + "[-][00ff00]【环】[-]");
        SetTrackContent("找[00ff00]环式任务使者[-]接任务");
    }

    protected override void Accept()
    {
        base.Accept();

        subQuest.Accept();
    }

    protected override void Complete()
    {
        base.Complete();

        SetTrackName("[00ffff]" + chainQuestConfigVo.name + "[-][ffff00](已完成)[-][00ff00]【环】[-]");
        SetTrackContent("找[00ff00]环式任务使者[-]交任务");

        Track();
    }

    protected override void Submit()
    {
        base.Submit();

		MediatorManager.Ins.GetBaseMediator<QuestTrackMediator> ().SetChainQuestEnable (false);

		Singleton<QuestManager>.Ins.DoNextChainQuest();
    }

    public override void Track()
    {

    }

    public override void VisitNpc()
    {
        if (questStatus == eQuestStatus.accepted)
        {
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<NpcDialogMediator>().SetQuestDialogList(this, chainQuestConfigVo.dialogList);
        }
    }

    public override void SetTrackName(string content)
    {
        base.SetTrackName(content);

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetChainQuestName(content);
    }

    public override void SetTrackContent(string content)
    {
        base.SetTrackContent(content);

        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetChainQuestContent(content);
    }

    public override void SetQuestContent(string content)
    {
        base.SetQuestContent(content);

        MediatorManager.Ins.GetBaseMediator<ChainQuestMediator>().SetQuestContent(content);
    }

    public void RefreshStarLevel()
    {
        if (this.starLevel != 5)
        {
            this.starLevel = RandomUtil.RandomInt(5) + 1;
            MediatorManager.Ins.GetBaseMediator<ChainQuestMediator>().UpdateStarInfo();
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator("任务星级已满");
        }
    }
}
