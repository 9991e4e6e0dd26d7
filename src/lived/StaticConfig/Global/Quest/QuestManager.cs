/*
 * Owns the current main, chain and three trial quests, plus the per-NPC quest queues. Quests call
 * back into it when submitted. DoNextMainQuest follows next_task, while the chain and trial
 * methods count completions and create a fresh quest until the cap of 15 is reached. AddNpcQuest
 * and GetNpcQuestQueue keep a FIFO queue of quests for each NPC id, filled by main quests when
 * they need an NPC to accept or take them in.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestManager : Singleton<QuestManager>
{
    public MainQuest mainQuest;

    public ChainQuest chainQuest;
    public const int CHAIN_QUEST_NPC_ID = 10008;  // 环式任务npc
    public int completeChainCount;                // 环式任务完成数
    public const int MAX_CHAIN_COUNT = 15;        // 每日环式任务最大数

    public HardTrialQuest hardTrialQuest;
    public NormalTrialQuest normalTrialQuest;
    public EasyTrialQuest easyTrialQuest;
    public const int TRIAL_QUEST_NPC_ID = 10009;  // 试炼之塔任务npc
    public int completeTrialCount;                // 试炼之塔完成数
    public const int MAX_TRIAL_COUNT = 15;        // 每日试炼之塔任务最大数

    /// <summary>
    /// Keys are NPC ids; a queue is created for the first quest at an id and reused for later ones.
    /// </summary>
    private Dictionary<int, Queue<Quest>> dicNpcId_Tasks = new Dictionary<int, Queue<Quest>>();

    public void Init()
    {
        
    }

    /// <summary>
    /// 把任务添加到NPC队列
    /// </summary>
    public void AddNpcQuest(int npcId, Quest quest)
    {
        if (dicNpcId_Tasks.ContainsKey(npcId))
        {
            Queue<Quest> quests = dicNpcId_Tasks[npcId];
            quests.Enqueue(quest);
        }
        else
        {
            Queue<Quest> quests = new Queue<Quest>();
            quests.Enqueue(quest);
            dicNpcId_Tasks.Add(npcId, quests);
        }
    }

    /// <summary>
    /// 返回NPC队列
    /// </summary>
    public Queue<Quest> GetNpcQuestQueue(int npcId)
    {
        // Returns the stored queue itself, so a caller that dequeues changes it here; null means
        // nothing was ever queued for that NPC.
        if (dicNpcId_Tasks.ContainsKey(npcId))
        {
            return dicNpcId_Tasks[npcId];
        }
        else
        {
            return null;
        }
    }

    public void TrackMainQuest()
    {
        if (mainQuest != null)
        {
            mainQuest.Track();
        }
    }

    public void DoNextMainQuest()
    {
        // A next_task of 0 ends the main line, and mainQuest then stays the submitted quest.
        if (mainQuest.mainQuestConfigVo.next_task != 0)
        {
            mainQuest = QuestFactory.CreateMainQuest(mainQuest.mainQuestConfigVo.next_task);

            TrackMainQuest();
        }
    }

    public void TrackChainQuest()
    {
        if (chainQuest != null)
        {
            chainQuest.Track();
        }
    }

    public void DoNextChainQuest()
    {
        // The count rises before the check. After the 14th submit the count is 14 and a 15th quest
        // is created; after the 15th submit it is 15, no quest is created, and chainQuest stays
        // the submitted one.
        completeChainCount += 1;

        if (completeChainCount < MAX_CHAIN_COUNT)
        {
            chainQuest = QuestFactory.CreateChainQuest();

            TrackChainQuest();
        }
    }

    public void TrackHardTrialQuest()
    {
        if (hardTrialQuest != null)
        {
            hardTrialQuest.Track();
        }
    }

    public void DoNextHardTrialQuest()
    {
        // All three trial difficulties add to this same completeTrialCount, so MAX_TRIAL_COUNT
        // caps their combined total.
        completeTrialCount += 1;

        if (completeTrialCount < MAX_TRIAL_COUNT)
        {
            hardTrialQuest = QuestFactory.CreateHardTrialQuest();

            TrackHardTrialQuest();
        }
    }

    public void TrackNormalTrialQuest()
    {
        if (normalTrialQuest != null)
        {
            normalTrialQuest.Track();
        }
    }

    public void DoNextNormalTrialQuest()
    {
        completeTrialCount += 1;

        if (completeTrialCount < MAX_TRIAL_COUNT)
        {
            normalTrialQuest = QuestFactory.CreateNormalTrialQuest();

            TrackNormalTrialQuest();
        }
    }

    public void TrackEasyTrialQuest()
    {
        if (easyTrialQuest != null)
        {
            easyTrialQuest.Track();
        }
    }

    public void DoNextEasyTrialQuest()
    {
        completeTrialCount += 1;

        if (completeTrialCount < MAX_TRIAL_COUNT)
        {
            easyTrialQuest = QuestFactory.CreateEasyTrialQuest();

            TrackEasyTrialQuest();
        }
    }
}
