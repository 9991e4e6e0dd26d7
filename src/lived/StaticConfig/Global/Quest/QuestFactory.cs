/*
 * Builds quests: a main quest from a config id, a chain quest from a random chain config, and
 * trial quests with no sub-quest. For main and chain quests, the sub-quest is created and bound to
 * the quest first. Then quest.Init stores it and runs Create, which updates the tracker panels
 * and, for main quests, the NPC queues.
 */
using System;
using System.Collections.Generic;
public class QuestFactory : Singleton<QuestFactory>
{
    /// <summary>
    /// 创建主线任务
    /// </summary>
    public static MainQuest CreateMainQuest(int questId)
    {
        MainQuestConfigVo mainQuestConfigVo = ConfigManager.Ins.Get<MainQuestConfigVo>(questId);

        MainQuest quest = new MainQuest();
        SubQuest subQuest = null;

        // An unsupported type returns null before quest.Init runs, so the tracker and NPC queues
        // stay untouched for it.
        switch (mainQuestConfigVo.type)
        {
            case eSubQuestType.kill_monster:
                subQuest = new KillMonsterQuest();
                subQuest.Init(quest, mainQuestConfigVo.target_id, mainQuestConfigVo.target_num);
            break;
            case eSubQuestType.npc_visit:
                subQuest = new NpcVisitQuest();
                // A main-quest NPC visit gets no target id, unlike the chain version below.
                subQuest.Init(quest); 
            break;
            default:
                return null;
        }

        quest.Init(subQuest, mainQuestConfigVo);

        return quest;
    }

    public static ChainQuest CreateChainQuest()
    {
        List<ChainQuestConfigVo> mainQuestConfigVoList = ConfigManager.Ins.GetList<ChainQuestConfigVo>();

        // The row is chosen by RandomUtil.RandomInt over the list count, not by next_task, so
        // chain quests do not follow each other in config order.
        ChainQuestConfigVo chainQuestConfigVo = mainQuestConfigVoList[RandomUtil.RandomInt(mainQuestConfigVoList.Count)];

        ChainQuest quest = new ChainQuest();
        SubQuest subQuest = null;

        switch (chainQuestConfigVo.type)
        {
            case eSubQuestType.kill_monster:
                subQuest = new KillMonsterQuest();
                subQuest.Init(quest, chainQuestConfigVo.target_id, chainQuestConfigVo.target_num);
            break;
            case eSubQuestType.npc_visit:
                subQuest = new NpcVisitQuest();
                subQuest.Init(quest, chainQuestConfigVo.target_id);
            break;
            default:
                return null;
        }

        quest.Init(subQuest, chainQuestConfigVo);

        return quest;
    }

    public static HardTrialQuest CreateHardTrialQuest()
    {
        HardTrialQuest quest = new HardTrialQuest();
        // Init(null) gives the quest a null sub-quest and no config arguments.
        quest.Init(null);
        return quest;
    }

    public static NormalTrialQuest CreateNormalTrialQuest()
    {
        NormalTrialQuest quest = new NormalTrialQuest();
        quest.Init(null);
        return quest;    
    }

    public static EasyTrialQuest CreateEasyTrialQuest()
    {
        EasyTrialQuest quest = new EasyTrialQuest();
        quest.Init(null);
        return quest;
    }
}
