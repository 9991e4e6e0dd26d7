/// <summary>
/// Counts kills of one monster config id for its owning Quest. Init unboxes args[0] as the monster
/// id and args[1] as the target count, then looks up the MonsterConfigVo; if the lookup fails it
/// logs an error instead of writing text. Accept subscribes to BattleMgr's death callback and
/// writes the same progress text to both quest and track content. Each matching death refreshes
/// that text, and reaching target_num, for example the 3rd kill of 3, unsubscribes and calls
/// quest.Process.
/// </summary>
public class KillMonsterQuest : SubQuest
{
    private int target_id;
    private int target_num;
    private int killMonsterCount;

    private MonsterConfigVo monsterConfigVo;

    public KillMonsterQuest() { }

    public override void Init(Quest quest, params object[] args)
    {
        base.Init(quest);
        target_id = (int)args[0];
        target_num = (int)args[1];

        monsterConfigVo = ConfigManager.Ins.Get<MonsterConfigVo>(target_id);
        if (monsterConfigVo != null)
        {
            quest.SetQuestContent("击杀[00ff00]" + monsterConfigVo.name + "[-][FF0000]" + killMonsterCount + "/" + target_num + "[-]");
        }
        else
        {
            LogUtil.LogError_sys("未找到任务目标怪物！ ID = " + target_id);
        }
    }

    public override void Accept()
    {
        BattleMgr.Ins.monsterDeadCallback += MonsterDead;

        UpdateQuestInfo();

        Track();
    }

    private void MonsterDead(Monster monster)
    {
        if (monster.monsterConfigVo.id == target_id)
        {
            killMonsterCount++;

            UpdateQuestInfo();

            if (killMonsterCount >= target_num)
            {
                BattleMgr.Ins.monsterDeadCallback -= MonsterDead;
                quest.Process();
            }
        }
    }

    private void UpdateQuestInfo()
    {
        quest.SetQuestContent("击杀[00ff00]" + monsterConfigVo.name + "[-][FF0000]" + killMonsterCount + "/" + target_num + "[-]");
        quest.SetTrackContent("击杀[00ff00]" + monsterConfigVo.name + "[-][FF0000]" + killMonsterCount + "/" + target_num + "[-]");
    }

    public override void Track() { }
}
