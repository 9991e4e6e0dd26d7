/// <summary>
/// Runs the easy trial: kill TARGET_BOSS_COUNT (2) bosses on mapId 5. Init stores the step and
/// calls Create, which writes the opening quest text; GiveUp zeroes killBossCount, hides the easy
/// row on QuestTrackMediator and calls Create again. Accept subscribes MonsterDead to BattleMgr,
/// shows the row and writes 0/2 progress. Each boss death on map 5 refreshes both texts: the first
/// shows 1/2, and the second shows 2/2, unsubscribes and calls Process. Complete writes 2/2 with a
/// turn-in hint, and Submit hides the row and asks QuestManager for the next easy trial. Track
/// setters mirror to QuestTrackMediator, and quest content goes to TrialQuestMediator.
/// </summary>
public class EasyTrialQuest : Quest
{
    private const int TARGET_BOSS_COUNT = 2;

    private int trackBossId;
    private int killBossCount;

    public EasyTrialQuest() { }

    public override void Init(SubQuest subQuest, params object[] args)
    {
        base.Init(subQuest);
        Create();
    }

    public override void GiveUp()
    {
        killBossCount = 0;
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetEasyTrialQuestEnable(false);

        Create();
    }

    protected override void Create()
    {
        base.Create();
        SetQuestContent("[00FF00]熔恶之地击杀2只Boss[-]");

        trackBossId = GetTrackBossId();
    }

    protected override void Accept()
    {
        base.Accept();
        BattleMgr.Ins.monsterDeadCallback += MonsterDead;
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetEasyTrialQuestEnable(true);
        SetTrackName("[00ffff]初级试炼[-][00ff00]【试】[-]");
        
        SetTrackContent("[00FF00]熔恶之地击杀Boss[-][FF0000]" + killBossCount + "/" + TARGET_BOSS_COUNT + "[-]");
        SetQuestContent("[00FF00]熔恶之地击杀Boss[-][FF0000]" + killBossCount + "/" + TARGET_BOSS_COUNT + "[-]");
    }

    protected override void Complete()
    {
        base.Complete();
        SetTrackName("[00ffff]初级试炼[-][ffff00](已完成)[-][00ff00]【试】[-]");
        SetTrackContent("找[00ff00]试炼任务使者[-]交任务");
        SetQuestContent("[00FF00]熔恶之地击杀Boss[-][FF0000]" + TARGET_BOSS_COUNT + "/" + TARGET_BOSS_COUNT + "[-]");
        Track();
    }

    protected override void Submit()
    {
        base.Submit();
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetEasyTrialQuestEnable(false);
        Singleton<QuestManager>.Ins.DoNextEasyTrialQuest();
    }

    public override void Track()
    {
    }

    public override void SetTrackName(string content)
    {
        base.SetTrackName(content);
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetEasyTrialQuestName(content);
    }

    public override void SetTrackContent(string content)
    {
        base.SetTrackContent(content);
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetEasyTrialQuestContent(content);
    }

    public override void SetQuestContent(string content)
    {
        base.SetQuestContent(content);
        MediatorManager.Ins.GetBaseMediator<TrialQuestMediator>().SetEasyQuestContent(content);
    }

    private void MonsterDead(Monster monster)
    {
        if (monster.monsterConfigVo.mapId == 5 && monster.isBoss)
        {
            killBossCount++;
            SetQuestContent("[00FF00]熔恶之地击杀Boss[-][FF0000]" + killBossCount + "/" + TARGET_BOSS_COUNT + "[-]");
            SetTrackContent("[00FF00]熔恶之地击杀Boss[-][FF0000]" + killBossCount + "/" + TARGET_BOSS_COUNT + "[-]");
            if (killBossCount >= TARGET_BOSS_COUNT)
            {
                BattleMgr.Ins.monsterDeadCallback -= MonsterDead;
                Process();
            }
        }
    }

    private int GetTrackBossId()
    {
        int id = 5002;

        return id;
    }
}
