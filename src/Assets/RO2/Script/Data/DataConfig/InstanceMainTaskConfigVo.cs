/*
 * Configuration row for one stage. Four properties return localized text through GetStrByType.
 * Init parses the raw string columns: reward, number, brush_id and the localized enemy text are
 * split on ';' into lists, and point is split on '_' into playerPoint. A list whose source string
 * is null or empty is left null rather than empty, so callers have to check for null before
 * iterating.
 */
using System;
using System.Collections.Generic;

public class InstanceMainTaskConfigVo : BaseConfigVo
{
    public string nameChinese;//名字（剧情1）
    public string nameEnglish;//名字（剧情1）
    public string nameKorean;//名字（剧情1）
    public string nameTw;//名字（剧情1）
    public string chapterChinese;//所属的章节
    public string chapterEnglish;//所属的章节
    public string chapterKorean;//所属的章节
    public string chapterTw;//所属的章节
    public string informationChinese;//关卡简介
    public string informationEnglish;//关卡简介
    public string informationKorean;//关卡简介
    public string informationTw;//关卡简介
    public string chapter_map;//地图才有的需求
    public string enemyChinese;//关卡敌军信息
    public string enemyEnglish;//关卡敌军信息
    public string enemyKorean;//关卡敌军信息
    public string enemyTw;//关卡敌军信息
    public int battleFieldId;//战场Id
    public int openlevel;//开启等级
    public int timeLimit;//时间限制
    public int armylimit;//兵力上限
    public string point;//进入战场后出生位置，有值则为新手村用主城，否则为关卡用关卡
    public string brush_id;//辅助画笔刷新ID
    public int energy;//行动力消耗
    public string skilltime;//收兵时间限制
    public string reward;//掉落ID
    public string number;//掉落数量
    public int expup;//增加经验
    public int nextid;//下一个关卡
    public int protid;//保护id
    public int fight;//战力
    /// <summary>
    /// Built from reward and rewardNumList from number, each parsed on its own. Both lists keep the
    /// segment order of their source strings.
    /// </summary>
    public List<int> rewardIDList;//掉落的列表
    public List<int> rewardNumList;//掉落的数量
    /// <summary>
    /// Keeps Point.Zero unless Init parses a non-empty point string.
    /// </summary>
    public Point playerPoint = Point.Zero;//初始位置，给主城做的
    public List<int> brushIdList;//刷辅助画笔ID
    public List<string> enemyList;//关卡敌军信息
    
    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public string chapter
    {
        get
        {
            return GetStrByType(chapterChinese, chapterEnglish, chapterKorean, chapterTw);
        }
    }

    public string information
    {
        get
        {
            return GetStrByType(informationChinese, informationEnglish, informationKorean, informationTw);
        }
    }

    public string enemy
    {
        get
        {
            return GetStrByType(enemyChinese, enemyEnglish, enemyKorean, enemyTw);
        }
    }

    /******************************************以上为构造必须项，可自行添加*************************************************************/

    /// <summary>
    /// 初始化奖励列表
    /// </summary>
    public override void Init()
    {
        // Example: "1001;1002" gives [1001, 1002]. Each segment goes through GameUtil.IntParse,
        // including empty ones produced by a trailing ';'.
        if (!string.IsNullOrEmpty(reward))//初始化奖励物品
        {
            string[] sArray = reward.Split(';');
            rewardIDList = new List<int>();
            for (int i = 0; i < sArray.Length; i++)
            {
                rewardIDList.Add(GameUtil.IntParse(sArray[i]));
            }
        }
        if (!string.IsNullOrEmpty(number))//初始化奖励物品数量
        {
            string[] sArray = number.Split(';');
            rewardNumList = new List<int>();
            for (int i = 0; i < sArray.Length; i++)
            {
                rewardNumList.Add(GameUtil.IntParse(sArray[i]));
            }
        }
        if (!string.IsNullOrEmpty(brush_id))//初始化刷怪ID
        {
            string[] sArray = brush_id.Split(';');
            brushIdList = new List<int>();
            for (int i = 0; i < sArray.Length; i++)
            {
                brushIdList.Add(GameUtil.IntParse(sArray[i]));
            }
        }
        // This reads the enemy property, not a raw column, so enemyList holds the segments of the
        // text for the current language.
        if (!string.IsNullOrEmpty(enemy))//初始化敌军信息
        {
            string[] sArray = enemy.Split(';');
            enemyList = new List<string>();
            for (int i = 0; i < sArray.Length; i++)
            {
                enemyList.Add(sArray[i]);
            }
        }
        // Example: "12_34" gives Point(12, 34). Only the first two '_' segments are read, so the
        // string needs at least one '_'.
        if (point != string.Empty)
        {
            string[] str = point.Split('_');
            int x = GameUtil.IntParse(str[0]);
            int z = GameUtil.IntParse(str[1]);
            playerPoint = new Point(x, z);
        }
    }
}
