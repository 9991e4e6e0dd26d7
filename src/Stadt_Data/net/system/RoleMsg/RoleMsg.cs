/*
 * Holds a player role as received, with fields numbered for messages, plus two values UpdateInfo
 * computes locally: the building limit and the arena experience multiplier. UpdateInfo reads
 * level, vipLevel, lastUnlockMainTaskId and global config, technology and flag data, so it gives
 * meaningful results only after those are filled.
 */
using System;

public class RoleMessageVo : BaseMessageVo {
    /// <summary>
    /// Member numbers are not contiguous: 12, 19, 24 and 25 are unused.
    /// </summary>
    [MessageMember(1)]
    public long roleid;             //角色id
    [MessageMember(2)]
    public string rolename;         //角色名称	
    [MessageMember(3)]
    public long userid;             //用户账号ID
    [MessageMember(4)]
    public int coin;                //铜币
    [MessageMember(5)]
    public int gold;                //金币
    [MessageMember(6)]
    public int level;               //等级
    [MessageMember(7)]
    public long exp;                //经验
    [MessageMember(8)]
    public int serverId;            //区服编号
    [MessageMember(9)]
    public int serverIndex;         //所在服
    [MessageMember(10)]
    public int imageId;             //头象id
    [MessageMember(11)]
    public int camp;                //阵营 0未建立，1关东，2关西
    [MessageMember(13)]
    public int gainLevel;           //产量等级
    [MessageMember(14)]
    public int vipExp;              //vip经验
    [MessageMember(15)]
    public int gain;                //符
    [MessageMember(16)]
    public int food;                //食物
    [MessageMember(17)]
    public int marble;              //白银
    [MessageMember(18)]
    public int ironOre;             //大理石
    [MessageMember(20)]
    public String param;            //请求参数
    [MessageMember(21)]
    public int grain_capacity;      //符容量
    [MessageMember(22)]
    public int silver_capacity;     //食物容量
    [MessageMember(23)]
    public int marble_capacity;     //白银容量
    [MessageMember(26)]
    public int manorCityId;         //主城 当前城市
    [MessageMember(27)]
    public DateTime feoffeeTime;    //领地时间
    [MessageMember(28)]
    public int officialPosition;    //当前官职
    [MessageMember(29)]
    public int fame;                //声望
    [MessageMember(30)]
    public DateTime createTime;     //创角时间
    [MessageMember(31)]
    public int anger;               //怒气
    [MessageMember(32)]
    public DateTime angerRecoverTimer;      //怒气恢复时间
    [MessageMember(33)]
    public DateTime beforeRefreshGoveAffTime;       //批量武将政略影响登录之前离上次刷新的时间
    [MessageMember(34)]
    public int state;                       //状态
    [MessageMember(35)]
    public DateTime militaryTime;           //到募兵的时间
    [MessageMember(36)]
    public int vipLevel;                    //VIP等级
    [MessageMember(37)]
    public int lastUnlockMainTaskId;        //最后解锁的主线任务ID
    [MessageMember(38)]
    public int technologyPoint;             //科技点数
    [MessageMember(39)]
    public int step;                        //角色当前引导的进度 0和具体值或者部分功能不会影响协议传输
    [MessageMember(40)]
    public int amount;                      //体力
    [MessageMember(41)]
    public int strategicsFlagLevel;         //谋略旗帜等级
    [MessageMember(42)]
    public int worldLevel;                  //世界等级
    [MessageMember(43)]
    public DateTime freeSupplementStartTime;    //免费恢复开始时间
    [MessageMember(44)]
    public int armyFlagId;                      //士旗id
    [MessageMember(45)]
    public int rcvOblast;                       //当前接收频道
    [MessageMember(46)]
    public int achievePoint;                    //成就总点数 
    [MessageMember(47)]
    public int expTotalRate;                     //竞技场经验加成

    //计算后有用的数据
    public int maxBuildCount;
    /// <summary>
    /// 竞技场胜利时经验的加成系数
    /// </summary>
    public float expRate;


    public RoleMessageVo()
    {

    }

    /// <summary>
    /// Recomputes both derived fields, so it needs calling again after level, VIP level or the
    /// unlocked main task change.
    /// </summary>
    public void UpdateInfo()
    {
        UpdateMaxBuildCount();
        UpdateExpRate();
    }

    /// <summary>
    /// Starts from the configured base and adds one for reaching the player-level threshold and one
    /// for the VIP threshold, both inclusive. With a base of 2 and both thresholds met, the result
    /// is 4.
    /// </summary>
    private void UpdateMaxBuildCount()
    {
        maxBuildCount = Singleton<CurConfigManager>.Ins.InitBuildCount;
        if (level >= Singleton<CurConfigManager>.Ins.AddBuildCountPlayerLevel)
        {
            maxBuildCount++;
        }
        if (vipLevel >= Singleton<CurConfigManager>.Ins.AddBuildCountVipLevel)
        {
            maxBuildCount++;
        }
    }


    /// <summary>
    /// Takes the configured arena base level, replaced by the expup of the last unlocked main task
    /// when that task's config exists, and subtracts the role's level.
    /// </summary>
    public void UpdateExpRate()
    {
        expRate = 1.0f;
        int baseLevel = Singleton<CurConfigManager>.Ins.InitArenaExpLevel;
        InstanceMainTaskConfigVo instanceTaskVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(lastUnlockMainTaskId);
        if (instanceTaskVo != null)
        {
            baseLevel = instanceTaskVo.expup;
        }
        int levelDif = baseLevel - level;
        // The difference is clamped to the range -7 to 2 before the table lookup. A base of 10 at
        // level 20 gives -10, looked up as -7; a base of 25 at level 20 gives 5, looked up as 2.
        if (levelDif < -7)
        {
            levelDif = -7;
        }
        if (levelDif > 2)
        {
            levelDif = 2;
        }
        if (Singleton<CurConfigManager>.Ins.DicLevelDifArenaExpRate.ContainsKey(levelDif))
        {
            expRate = Singleton<CurConfigManager>.Ins.DicLevelDifArenaExpRate[levelDif];
        }
        else
        {
            // A missing key is only logged; nothing is thrown.
            LogUtil.LogError_sys("找不到经验加成系数：" + levelDif, false);
        }
        //科技加成
        expRate += BuildingTechnologyData.Ins.ArenaExpAddRate;
        FlagVo vo = FlagData.Ins.GetFlagVo(702);
        // The bonus from flag 702 applies only when its message and config exist, it is open, and
        // i_skill_id splits on '|' into exactly two parts. The second part is read as a
        // percentage, so "x|25" adds 0.25.
        if (vo != null && vo.messageVo != null && vo.configVo != null)
        {
            if (vo.messageVo.isOpen)
            {
                if (vo.configVo.i_skill_id.Split('|').Length == 2)
                {
                    int attrVal = GameUtil.IntParse(vo.configVo.i_skill_id.Split('|')[1]);
                    float expRateVal = attrVal / 100.0f;
                    expRate += expRateVal;
                }
            }
        }
        expRate = expTotalRate / 100.0f;
    }
}
