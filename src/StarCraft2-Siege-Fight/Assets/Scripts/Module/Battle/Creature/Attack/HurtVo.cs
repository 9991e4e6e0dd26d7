/*
 * Carries one target's hurt: target uid, amount, type, hit count and direct-hurt flag. It also
 * holds a cached target creature, which is found differently in simulation and outside it.
 */
using UnityEngine;

public class HurtVo
{
    //目标战场Uid
    public long targetUid;

    //伤血量
    public int damage;

    //伤血类型
    public EHurtType eHurtType;

    //几次打击
    public int hurtNum;

    //是否忽略技能延时直接伤害
    public bool isDirectHurt;

    //目标
    Creature cTar;
    public Creature GetCreatureTar
    {
        get
        {
            // In simulation only a creature set through SetCreatureTar is returned, and no uid
            // lookup happens.
            if (Game.Ins.isSim)
            {
                return cTar;
            }
            // Outside simulation a failed lookup leaves the cache null, so later calls try the
            // lookup again.
            if (cTar == null)
            {
                cTar = Battlefield.Ins.GetCreatureByUid(targetUid);
                if(cTar==null)
                    LogUtil.LogError_sys("非致命错误:GetCreatureTar null id"+ targetUid);
            }
            return cTar;
        }
    }

    public Creature SetCreatureTar
    {
        set
        {
            this.cTar = value;
        }
    }

    public int HurtNum
    {
        // Counts below 1 read as one hit, so 0 and -2 both give 1.
        get { return hurtNum < 1 ? 1 : hurtNum; }
    }

    public override string ToString()
    {
        return "HurtVo : targetBid = " + targetUid + " ,damage = " + damage + " ,eHurtType = " + eHurtType + " ,HurtNum = " + HurtNum + "\n";
    }
}
