/// <summary>
/// Runs the normal trial: kill TARGET_MONSTER_COUNT (250) non-boss monsters on mapId 5 whose config
/// def is at least monsterLevel, which Create sets to 1. Init calls Create for the opening text,
/// and GiveUp resets the counter, hides the normal row and calls Create again. Accept subscribes
/// MonsterDead to BattleMgr, shows the row and writes 0/250. Each qualifying death increments
/// killBossCount and refreshes both texts, and the 250th kill unsubscribes and calls Process.
/// Complete writes 250/250 with a turn-in hint, and Submit hides the row and asks QuestManager for
/// the next normal trial.
/// </summary>
public class NormalTrialQuest : Quest
{
    private const int TARGET_MONSTER_COUNT = 250;

    private int trackMonsterId;
    private int monsterLevel;
    private int killBossCount;

    public NormalTrialQuest() { }

    public override void Init(SubQuest subQuest, params object[] args)
    {
        base.Init(subQuest);
        Create();
    }

    public override void GiveUp()
    {
        killBossCount = 0;
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetNormalTrialQuestEnable(false);

        Create();
    }

    protected override void Create()
    {
        base.Create();
        monsterLevel = 1;
        SetQuestContent("[00FF00]熔恶之地击杀250只" + monsterLevel + "级以上小怪[-]");
        trackMonsterId = GetTrackMonsterId();
    }

    protected override void Accept()
    {
        base.Accept();
        BattleMgr.Ins.monsterDeadCallback += MonsterDead;
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetNormalTrialQuestEnable(true);
        SetTrackName("[00ffff]中级试炼[-][00ff00]【试】[-]");
        SetTrackContent("[00FF00]熔恶之地击杀" + monsterLevel + "级以上小怪[-][FF0000]" + killBossCount + "/"+ TARGET_MONSTER_COUNT + "[-]");
        SetQuestContent("[00FF00]熔恶之地击杀" + monsterLevel + "级以上小怪[-][FF0000]" + killBossCount + "/" + TARGET_MONSTER_COUNT + "[-]");
    }

    protected override void Complete()
    {
        base.Complete();
        SetTrackName("[00ffff]中级试炼[-][ffff00](已完成)[-][00ff00]【试】[-]");
        SetTrackContent("找[00ff00]试炼任务使者[-]交任务");
        SetQuestContent("[00FF00]熔恶之地击杀" + monsterLevel + "级以上小怪[-][FF0000]" + TARGET_MONSTER_COUNT + "/" + TARGET_MONSTER_COUNT + "[-]");
        Track();
    }

    protected override void Submit()
    {
        base.Submit();
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetNormalTrialQuestEnable(false);
        Singleton<QuestManager>.Ins.DoNextNormalTrialQuest();
    }

    public override void Track()
    {
    }

    public override void SetTrackName(string content)
    {
        base.SetTrackName(content);
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetNormalTrialQuestName(content);
    }

    public override void SetTrackContent(string content)
    {
        base.SetTrackContent(content);
        MediatorManager.Ins.GetBaseMediator<QuestTrackMediator>().SetNormalTrialQuestContent(content);
    }

    public override void SetQuestContent(string content)
    {
        base.SetQuestContent(content);
        MediatorManager.Ins.GetBaseMediator<TrialQuestMediator>().SetNormalQuestContent(content);
    }

    private void MonsterDead(Monster monster)
    {
        if (monster.monsterConfigVo.mapId == 5 && monster.isBoss == false && monster.monsterConfigVo.def >= monsterLevel)
        {
            killBossCount++;
            SetQuestContent("[00FF00]熔恶之地击杀" + monsterLevel + "级以上小怪[-][FF0000]" + killBossCount + "/" + TARGET_MONSTER_COUNT + "[-]");
            SetTrackContent("[00FF00]熔恶之地击杀" + monsterLevel + "级以上小怪[-][FF0000]" + killBossCount + "/" + TARGET_MONSTER_COUNT + "[-]");
            if (killBossCount >= TARGET_MONSTER_COUNT)
            {
                BattleMgr.Ins.monsterDeadCallback -= MonsterDead;
                Process();
            }
        }
    }

    private int GetTrackMonsterId()
    {
        int id = 5002;

        return id;
    }
}
