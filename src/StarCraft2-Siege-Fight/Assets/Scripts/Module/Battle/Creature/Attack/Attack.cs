/*
 * Holds one skill use: the firer, the skill config and a list of HurtVo entries, one per target.
 * In simulation, SetListTargetSim builds bare entries from chosen creatures and CalcHurtSim fills
 * in each damage. Otherwise entries come from SkillHurtMessageVo messages through SetListHurtVo.
 * Missiles then read and consume the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Attack
{
    //方向
    Vector3 direction = Vector3.forward;

    /// <summary>
    /// Cached first target, which CreatureTarMust fills from the first HurtVo when it is null.
    /// </summary>
    Creature cTarMust;

    Creature cFire;

    public SkillConfigVo skillConfigVo;

    Vector3 position;


    public List<HurtVo> listHurtVo = new List<HurtVo>();

    public long lid;

    public Creature SetCreatureFire
    {
        set
        {
            cFire = value;
        }
    }
    public Creature CreatureFire
    {
        get
        {
            return cFire;
        }
    }

    public Creature CreatureTarMust
    {
        get
        {
            if (cTarMust == null)
            {
                // Needs at least one HurtVo whenever nothing is cached. If the lookup returns
                // null, the cache stays empty and the next call looks up again.
                cTarMust = Battlefield.Ins.GetCreatureByUid(listHurtVo[0].targetUid);
            }
            return cTarMust;
        }
    }

    public Creature SetCreatureTarMustSim { set { cTarMust = value; } }

    public Creature CreatureTarMustSim
    {
        get { return cTarMust; }
    }

    public Vector3 Position
    {
        get { return position; }
    }

    public Vector3 Direction
    {
        get { return direction; }
    }

    ///<summary>CreatureTarMust目标是这个AOE之类的。 会重复Add HurtVo(以目标创建)到 listHurtVo </summary>
    public void SetListTargetSim(List<Creature> list)
    {
        // Clearing first replaces any earlier targets. New entries carry only the creature
        // reference, and targetUid, damage and hurtNum keep their defaults until CalcHurtSim sets
        // damage.
        listHurtVo.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            HurtVo vo = new HurtVo();
            vo.SetCreatureTar = list[i];
            listHurtVo.Add(vo);
        }
    }
    ///<summary>由服务器回包的hurt结构转换 </summary>
    public void SetListHurtVo(List<SkillHurtMessageVo> skillHurtList)
    {
        // Unlike SetListTargetSim, this appends without clearing.
        foreach (var item in skillHurtList)
        {
            listHurtVo.Add(SkillFactory.Ins.CreateHurtVo(item, false));
        }
    }

    public void UpdateListHurtVo(List<HurtVo> newListHurtVo)
    {
        // Entries are matched by index, so an update with a different count is ignored entirely.
        // Only targetUid, damage, eHurtType and hurtNum are copied, not isDirectHurt or the cached
        // creature.
        if (listHurtVo.Count != newListHurtVo.Count)
            return;
        for (int i = 0; i < newListHurtVo.Count; i++)
        {
            HurtVo item = listHurtVo[i];
            HurtVo newItem = newListHurtVo[i];
            item.targetUid = newItem.targetUid;
            item.damage = newItem.damage;
            item.eHurtType = newItem.eHurtType;
            item.hurtNum = newItem.hurtNum;
        }

    }

    public string GetLogListHurtVo(List<HurtVo> list) // 测试用
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            HurtVo vo = list[i];
            str += vo;
        }
        return str;
    }

    public void CalcAllDamageSim()
    {
        for (int i = 0; i < listHurtVo.Count; i++)
        {
            HurtVo vo = listHurtVo[i];
            CalcHurtSim(vo);
        }
    }

    /// <summary>
    /// 计算单个目标伤害
    /// </summary>
    /// <param name="vo"></param>
    public void CalcHurtSim(HurtVo vo)
    {
        Creature ctar = vo.GetCreatureTar;
        if (ctar == null)
        {
            LogUtil.LogError_sys("CalcHurtSim cTar null");
            return;
        }

        //同阵营目标，伤害转为恢复
        if (BattleMgr.Ins.IsSameBattleCamp(cFire, ctar))
        {
            // A target in the firer's battle camp is marked as recovery, and the amount is still
            // worked out below in the same way.
            vo.eHurtType = EHurtType.recover;
        }

        //伤害value公式，技能一圈造成的伤害也放一起，一个技能算下来的伤害，然后均摊给技能打到的一坨目标
        //创建一个attack的时候，就顺便算伤害了
        int damage = cFire.attributeGroup.GetAttribute(ECreatureAttributeType.ATK);
        // The cast truncates toward zero: ATK 100 at rate 1.5 gives 150, and a skill with no
        // config gets rate 0 and so damage 0.
        damage = (int)(damage * SkillData.Ins.GetDamageRate(skillConfigVo.id));

        BuffConfigVo buf = ConfigManager.Ins.Get<BuffConfigVo>(skillConfigVo.buff);
        if (buf != null)
        {
            int hp = 0;
            float rate = SkillUtil.Ins.GetBuffRate(skillConfigVo.id);
            if (buf.eBuffType == EBuffType.MaxHpDamage)
            {
                hp = ctar.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH).Max;
                // Example: a base of 150 with buff rate 0.1 against a target with maximum health
                // 2000 adds 200, for 350. The current-health type uses the target's remaining
                // health instead.
                damage += (int)(hp * rate);
            }
            else if (buf.eBuffType == EBuffType.CurrentHpDamage)
            {
                hp = ctar.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
                damage += (int)(hp * rate);
            }
        }
        vo.damage = damage;
    }

    internal void Init(Creature creatureFire, SkillConfigVo skillConfigVo)
    {
        this.cFire = creatureFire;
        this.skillConfigVo = skillConfigVo;
    }
}
